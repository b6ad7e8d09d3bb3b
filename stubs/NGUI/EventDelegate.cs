// Stand-in for NGUI's EventDelegate (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { }
    public EventDelegate.Parameter[] parameters { get; set; }
    public void Set(MonoBehaviour target, string methodName) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }

    public class Parameter
    {
        public object value { get; set; }
    }
}
