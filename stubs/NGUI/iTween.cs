// Stand-in for iTween's iTween (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void ValueTo(GameObject target, Hashtable args) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }

    public enum EaseType
    {
        easeInQuart,
    }
}
