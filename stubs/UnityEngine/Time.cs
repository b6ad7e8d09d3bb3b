// Stand-in for the Unity engine's Time (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get; set; }
        public static float realtimeSinceStartup { get; set; }
        public static float timeScale { get; set; }
    }
}
