// Stand-in for NGUI's NGUIText (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
    public static string EncodeColor24(Color c) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
}
