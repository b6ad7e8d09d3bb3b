// Stand-in for the Adjust Unity SDK's AdjustEnvironment (outside code, a plain stand-in).
namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Production,
    }
}
