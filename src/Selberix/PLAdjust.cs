/*
 * Sends game events and purchase revenue to the Adjust SDK. start must run first: it fills the map
 * from TrackingEventType to Adjust event token, then starts the SDK in production mode with
 * verbose logging. Each track method builds one AdjustEvent from a token plus optional revenue,
 * partner or callback parameters. Each one returns without sending when a required argument is
 * null, empty or zero. The enum and stage overloads translate game events into tokens and then
 * call trackEvent.
 */
using com.adjust.sdk;
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Selberix
{

    public class PLAdjust : IEventTracking, IRevenueTracking
    {
        /// <summary>
        /// This map is null until start runs, so trackEvent(TrackingEventType) sends nothing before
        /// then; event types with no entry are also ignored.
        /// </summary>
        Dictionary<TrackingEventType, string> eventTokenDic;

        public PLAdjust()
        {
        }

        public void start()
        {
            string appToken = "YOUR_ADJUST_APP_TOKEN";

            eventTokenDic = new Dictionary<TrackingEventType, string>();
            eventTokenDic.Add(TrackingEventType.Token_First_Team_setting, "5tabt9");
            eventTokenDic.Add(TrackingEventType.First_Stage_Clear_1_1, "w1xlfs");
            eventTokenDic.Add(TrackingEventType.First_Weapon_Equip, "bvwqq4");
            eventTokenDic.Add(TrackingEventType.First_Login_Bonus, "748xc8");
            eventTokenDic.Add(TrackingEventType.First_Stage_Clear_1_2, "46tnqn");
            eventTokenDic.Add(TrackingEventType.Resource_Download_Complete, "km921h");
            eventTokenDic.Add(TrackingEventType.Creature_New_User, "nhm3su");
            eventTokenDic.Add(TrackingEventType.Intro_Scenario_Play, "jpwo0x");

            AdjustEnvironment environment = AdjustEnvironment.Production;

            AdjustConfig config = new AdjustConfig(appToken, environment);
            config.setLogLevel(AdjustLogLevel.Verbose);
            Adjust.start(config);
        }

        /// <summary>
        /// The Google advertising id arrives asynchronously and is handed to callback unchanged.
        /// </summary>
        public void getADId(System.Action<string> callback)
        {
            Adjust.getGoogleAdId((googleAdId) =>
            {
                callback.Invoke(googleAdId);
            });
        }

        public void trackRevenueEvent(string eventToken, double amount, string currency)
        {
            Debug.LogError("track event = " + eventToken + " " + amount + " " + currency);
            // A zero amount is treated like missing input, so no event is sent for a free item.
            if (eventToken == null || eventToken.Length == 0 || amount == 0 || currency == null || currency.Length == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            adjustEvent.setRevenue(amount, currency);
            Adjust.trackEvent(adjustEvent);
        }

        public void trackPartnerEvent(string eventToken, string key, string value)
        {
            if (eventToken == null || eventToken.Length == 0 || key == null || value == null || key.Length == 0 || value.Length == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            adjustEvent.addPartnerParameter(key, value);
            Adjust.trackEvent(adjustEvent);
        }

        /// <summary>
        /// All pairs go on a single event; an empty dictionary sends nothing rather than an event
        /// without parameters.
        /// </summary>
        public void trackPartnerEvent(string eventToken, Dictionary<string, string> param)
        {
            if (eventToken == null || eventToken.Length == 0 || param == null || param.Count == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            foreach (var pair in param)
            {
                adjustEvent.addPartnerParameter(pair.Key, pair.Value);
            }
            Adjust.trackEvent(adjustEvent);
        }

        /// <summary>
        /// Uses the same checks as the partner version, but the pair is attached as a callback
        /// parameter instead.
        /// </summary>
        public void trackCallbackEvent(string eventToken, string key, string value)
        {
            if (eventToken == null || eventToken.Length == 0 || key == null || value == null || key.Length == 0 || value.Length == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            adjustEvent.addCallbackParameter(key, value);
            Adjust.trackEvent(adjustEvent);
        }

        public void trackCallbackEvent(string eventToken, Dictionary<string, string> param)
        {
            if (eventToken == null || eventToken.Length == 0 || param == null || param.Count == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            foreach (var pair in param)
            {
                adjustEvent.addCallbackParameter(pair.Key, pair.Value);
            }
            Adjust.trackEvent(adjustEvent);
        }

        public void trackEvent(string eventToken)
        {
            if (eventToken == null || eventToken.Length == 0)
                return;
            AdjustEvent adjustEvent = new AdjustEvent(eventToken);
            Adjust.trackEvent(adjustEvent);
        }

        public void trackEvent(TrackingEventType eventType)
        {
            if (eventTokenDic != null && eventTokenDic.ContainsKey(eventType))
            {
                trackEvent(eventTokenDic[eventType]);
            }
        }

        /// <summary>
        /// Only stages 1-5, 1-10 and 1-15 of main stage 1 have tokens. The level argument is not
        /// used, and every other stage sends nothing.
        /// </summary>
        public void trackStageClearEvent(int MainNo, int SubNo, int level)
        {
            if (MainNo == 1)
            {
                switch (SubNo)
                {
                    case 5:
                        trackEvent("pazucf");
                        break;
                    case 10:
                        trackEvent("nyzj64");
                        break;
                    case 15:
                        trackEvent("xxjpmr");
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The token is JpManager's billing token for the key, and the price and currency come from
        /// ClientDataManager. The overload above then applies its empty and zero checks.
        /// </summary>
        public void trackRevenueEvent(string PayKey)
        {
            trackRevenueEvent(
                SingleInstance<JpManager>.Instance.getBillingToken(PayKey),
                SingleInstance<ClientDataManager>.Instance.getPaymentPrice(PayKey),
                SingleInstance<ClientDataManager>.Instance.getPaymentCurrency(PayKey));
        }
    }

}
