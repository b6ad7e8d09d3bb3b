// Stand-in for the AWS Mobile SDK for Unity's MobileAnalyticsManager (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Amazon.CognitoIdentity;

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
    public class MobileAnalyticsManager
    {
        public static MobileAnalyticsManager GetOrCreateInstance(string appID, CognitoAWSCredentials credentials, RegionEndpoint regionEndpoint) { throw new System.NotImplementedException("login and platforms"); }
        public void PauseSession() { throw new System.NotImplementedException("login and platforms"); }
        public void RecordEvent(MonetizationEvent theEvent) { throw new System.NotImplementedException("login and platforms"); }
        public void ResumeSession() { throw new System.NotImplementedException("login and platforms"); }
    }
}
