// Stand-in for the Adjust Unity SDK's AdjustEvent (outside code, a plain stand-in): keeps its values.
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        internal readonly string EventToken;
        internal double? Revenue;
        internal string Currency;
        internal readonly List<string> PartnerParameters = new List<string>(), CallbackParameters = new List<string>();

        public AdjustEvent(string eventToken) { EventToken = eventToken; }
        public void addCallbackParameter(string key, string value) { CallbackParameters.Add(key + "=" + value); }
        public void addPartnerParameter(string key, string value) { PartnerParameters.Add(key + "=" + value); }
        public void setRevenue(double amount, string currency) { Revenue = amount; Currency = currency; }
    }
}
