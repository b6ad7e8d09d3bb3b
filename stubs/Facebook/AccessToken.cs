// Stand-in for the Facebook SDK for Unity's AccessToken (outside code, a plain stand-in): the signed-in user's token.
namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(string userId, string tokenString) { UserId = userId; TokenString = tokenString; }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }
}
