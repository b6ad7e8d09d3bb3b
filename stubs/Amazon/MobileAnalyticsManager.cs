// Stand-in for the AWS Mobile SDK for Unity's MobileAnalyticsManager (outside code, an analytics service that cannot run here): one per process, logs what it would send.
using System.Globalization;
using UnityEngine;
using Amazon.CognitoIdentity;

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
    public class MobileAnalyticsManager
    {
        private static MobileAnalyticsManager instance;
        private string appID;

        private MobileAnalyticsManager() { }

        public static MobileAnalyticsManager GetOrCreateInstance(string appID, CognitoAWSCredentials credentials, RegionEndpoint regionEndpoint)
        {
            if (instance != null) return instance;
            Debug.Log("[AWS] MobileAnalytics session for " + appID + " (pool " + credentials.IdentityPoolId + ", " + regionEndpoint.SystemName + ")");
            return instance = new MobileAnalyticsManager { appID = appID };
        }

        /// <summary>
        /// In this stub it only writes a log line, unlike the AWS SDK, which records the event for
        /// later delivery to the Mobile Analytics service.
        /// </summary>
        public void RecordEvent(MonetizationEvent e)
        {
            string price = e.ItemPrice.HasValue ? e.ItemPrice.Value.ToString(CultureInfo.InvariantCulture) : "";
            Debug.Log("[AWS] RecordEvent monetization " + e.ProductId + " x" + e.Quantity + " price " + price + " " + e.Currency
                + " (" + e.ItemPriceFormatted + ") store " + e.Store + " transaction " + e.TransactionId);
        }

        public void PauseSession() { Debug.Log("[AWS] PauseSession " + appID); }
        public void ResumeSession() { Debug.Log("[AWS] ResumeSession " + appID); }
    }
}
