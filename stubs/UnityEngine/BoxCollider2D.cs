// Stand-in for the Unity engine's BoxCollider2D (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public sealed class BoxCollider2D : Behaviour
    {
        public Vector2 size { get; set; }
    }
}
