// Stand-in for the Spine runtime's Event (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Event
    {
    }
}
