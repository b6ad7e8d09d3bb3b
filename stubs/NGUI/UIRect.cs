// Stand-in for NGUI's UIRect (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject { get; set; }
    public Transform cachedTransform { get; set; }
}
