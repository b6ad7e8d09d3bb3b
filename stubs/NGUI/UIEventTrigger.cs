// Stand-in for NGUI's UIEventTrigger (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick;
    public List<EventDelegate> onPress;
    public List<EventDelegate> onRelease;
}
