// Stand-in for the Facebook SDK for Unity's ILoginResult (outside code, a plain stand-in): no members are read.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
    }
}
