// Stand-in for SimpleJSON's JSON (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
    }
}
