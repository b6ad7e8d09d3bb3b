// Stand-in for SimpleJSON's JSONData (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        public JSONData(int aData) { }
    }
}
