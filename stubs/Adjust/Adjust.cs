// Stand-in for the Adjust Unity SDK's Adjust (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public class Adjust : MonoBehaviour
    {
        public static void getGoogleAdId(Action<string> onDeviceIdsRead) { throw new System.NotImplementedException("login and platforms"); }
        public static void start(AdjustConfig adjustConfig) { throw new System.NotImplementedException("login and platforms"); }
        public static void trackEvent(AdjustEvent adjustEvent) { throw new System.NotImplementedException("login and platforms"); }
    }
}
