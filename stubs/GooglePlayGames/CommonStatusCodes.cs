// Stand-in for the Google Play Games plugin's CommonStatusCodes (outside code, a plain stand-in).
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        SuccessCached,
        Success,
        // Stand-in's failure status: the call needs a signed-in user.
        SignInRequired,
    }
}
