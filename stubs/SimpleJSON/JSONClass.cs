// Stand-in for SimpleJSON's JSONClass (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        public JSONClass() { }
    }
}
