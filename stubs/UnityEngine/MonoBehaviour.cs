// Stand-in for the Unity engine's MonoBehaviour (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { throw new System.NotImplementedException("engine stand-in"); }
        public Coroutine StartCoroutine(string methodName) { throw new System.NotImplementedException("engine stand-in"); }
        public void StopCoroutine(string methodName) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
