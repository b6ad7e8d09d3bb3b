// Stand-in for the Unity engine's Coroutine (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public class Coroutine : YieldInstruction
    {
    }
}
