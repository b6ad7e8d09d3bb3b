// Stand-in for the Unity engine's Application (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class Application
    {
        public static void OpenURL(string url) { throw new System.NotImplementedException("engine stand-in"); }
        public static RuntimePlatform platform { get; set; }
        public static void Quit() { throw new System.NotImplementedException("engine stand-in"); }
    }
}
