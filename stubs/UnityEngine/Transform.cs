// Stand-in for the Unity engine's Transform (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 InverseTransformPoint(Vector3 position) { throw new System.NotImplementedException("engine stand-in"); }
        public Vector3 localPosition { get; set; }
        public Vector3 position { get; set; }
    }
}
