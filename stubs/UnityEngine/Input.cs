// Stand-in for the Unity engine's Input (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class Input
    {
        public static bool GetKey(KeyCode key) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
