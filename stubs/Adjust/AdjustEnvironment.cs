// Stand-in for the Adjust Unity SDK's AdjustEnvironment (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Production,
    }
}
