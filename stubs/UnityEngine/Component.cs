// Stand-in for the Unity engine's Component (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; set; }
        public T GetComponent<T>() { throw new System.NotImplementedException("engine stand-in"); }
        public T GetComponentInChildren<T>() { throw new System.NotImplementedException("engine stand-in"); }
        public T GetComponentInChildren<T>(bool includeInactive) { throw new System.NotImplementedException("engine stand-in"); }
        public T GetComponentInParent<T>() { throw new System.NotImplementedException("engine stand-in"); }
        public Transform transform { get; set; }
    }
}
