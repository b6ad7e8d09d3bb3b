// Stand-in for the Adjust Unity SDK's Adjust (outside code, an analytics service that cannot run here): logs what it would send.
using System;
using System.Globalization;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        private static AdjustConfig config;

        public static void start(AdjustConfig adjustConfig)
        {
            config = adjustConfig;
            Debug.Log("[Adjust] start " + config.AppToken + " " + config.Environment + (config.LogLevel.HasValue ? " log level " + config.LogLevel.Value : ""));
        }

        public static void trackEvent(AdjustEvent e)
        {
            string line = "[Adjust] trackEvent " + e.EventToken;
            if (config == null) line += " dropped: Adjust not started";
            else
            {
                if (e.Revenue.HasValue) line += " revenue " + e.Revenue.Value.ToString(CultureInfo.InvariantCulture) + " " + e.Currency;
                if (e.PartnerParameters.Count > 0) line += " partner {" + string.Join(", ", e.PartnerParameters) + "}";
                if (e.CallbackParameters.Count > 0) line += " callback {" + string.Join(", ", e.CallbackParameters) + "}";
            }
            Debug.Log(line);
        }

        // No device here, hence no Google advertising id: the callback gets "".
        public static void getGoogleAdId(Action<string> onDeviceIdsRead)
        {
            Debug.Log("[Adjust] getGoogleAdId: none on this host");
            if (onDeviceIdsRead != null) onDeviceIdsRead("");
        }
    }
}
