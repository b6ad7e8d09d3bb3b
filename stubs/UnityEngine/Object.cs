// Stand-in for the Unity engine's Object (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target) { throw new System.NotImplementedException("engine stand-in"); }
        public static Object Instantiate(Object original) { throw new System.NotImplementedException("engine stand-in"); }
        public string name { get; set; }
    }
}
