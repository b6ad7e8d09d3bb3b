// Stand-in for the Unity engine's SystemInfo (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static string deviceModel { get; set; }
        public static string operatingSystem { get; set; }
    }
}
