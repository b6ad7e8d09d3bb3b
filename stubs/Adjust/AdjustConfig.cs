// Stand-in for the Adjust Unity SDK's AdjustConfig (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public class AdjustConfig
    {
        public AdjustConfig(string appToken, AdjustEnvironment environment) { }
        public void setLogLevel(AdjustLogLevel logLevel) { throw new System.NotImplementedException("login and platforms"); }
    }
}
