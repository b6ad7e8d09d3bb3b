// Stand-in for the Adjust Unity SDK's AdjustEvent (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken) { }
        public void addCallbackParameter(string key, string value) { throw new System.NotImplementedException("login and platforms"); }
        public void addPartnerParameter(string key, string value) { throw new System.NotImplementedException("login and platforms"); }
        public void setRevenue(double amount, string currency) { throw new System.NotImplementedException("login and platforms"); }
    }
}
