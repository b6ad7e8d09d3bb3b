// Stand-in for the Unity engine's HideInInspector (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class HideInInspector : System.Attribute
    {
    }
}
