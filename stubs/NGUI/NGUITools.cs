// Stand-in for NGUI's NGUITools (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
    public static T FindInParents<T>(GameObject go) where T : Component { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
}
