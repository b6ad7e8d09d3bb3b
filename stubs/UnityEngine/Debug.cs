// Stand-in for the Unity engine's Debug (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message) { throw new System.NotImplementedException("engine stand-in"); }
        public static void LogError(object message) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
