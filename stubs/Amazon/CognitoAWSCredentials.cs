// Stand-in for the AWS Mobile SDK for Unity's CognitoAWSCredentials (outside code, a plain stand-in): keeps its values.
namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials
    {
        internal readonly string IdentityPoolId;
        internal readonly RegionEndpoint Region;

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { IdentityPoolId = identityPoolId; Region = region; }
    }
}
