// Stand-in for the Adjust Unity SDK's AdjustLogLevel (outside code, a plain stand-in).
namespace com.adjust.sdk
{
    public enum AdjustLogLevel
    {
        Verbose,
    }
}
