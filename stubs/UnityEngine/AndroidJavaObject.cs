// Stand-in for the Unity engine's AndroidJavaObject (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) { throw new System.NotImplementedException("engine stand-in"); }
        public void CallStatic(string methodName, params object[] args) { throw new System.NotImplementedException("engine stand-in"); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw new System.NotImplementedException("engine stand-in"); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw new System.NotImplementedException("engine stand-in"); }
    }
}
