// Stand-in for the Adjust Unity SDK's AdjustConfig (outside code, a plain stand-in): keeps its values.
namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        internal readonly string AppToken;
        internal readonly AdjustEnvironment Environment;
        internal AdjustLogLevel? LogLevel;

        public AdjustConfig(string appToken, AdjustEnvironment environment) { AppToken = appToken; Environment = environment; }
        public void setLogLevel(AdjustLogLevel logLevel) { LogLevel = logLevel; }
    }
}
