// Stand-in for the Unity engine's WWW (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class WWW
    {
        public static string EscapeURL(string s) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
