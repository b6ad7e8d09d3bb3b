// Stand-in for SimpleJSON's JSONNode (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleJSON
{
    public class JSONNode
    {
        public virtual void Add(JSONNode aItem) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public virtual void Add(string aKey, JSONNode aItem) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public virtual double AsDouble { get; set; }
        public virtual int AsInt { get; set; }
        public virtual int Count { get; set; }
        public virtual string Key { get; set; }
        public static bool operator ==(JSONNode a, object b) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public static implicit operator JSONNode(string s) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public static implicit operator string(JSONNode d) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public static bool operator !=(JSONNode a, object b) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public virtual JSONNode this[int aIndex] { get { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); } set { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); } }
        public virtual JSONNode this[string aKey] { get { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); } set { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); } }
        public override string ToString() { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
        public virtual string Value { get; set; }
    }
}
