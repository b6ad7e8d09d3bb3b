// Stand-in for the Unity engine's GameObject (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public GameObject(string name) { }
        public bool activeInHierarchy { get; set; }
        public bool activeSelf { get; set; }
        public T AddComponent<T>() where T : Component { throw new System.NotImplementedException("engine stand-in"); }
        public static GameObject Find(string name) { throw new System.NotImplementedException("engine stand-in"); }
        public T GetComponent<T>() { throw new System.NotImplementedException("engine stand-in"); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { throw new System.NotImplementedException("engine stand-in"); }
        public void SetActive(bool value) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
