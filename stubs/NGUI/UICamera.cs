// Stand-in for NGUI's UICamera (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static bool IsShowTooltip { get; set; }
    public static Camera mainCamera { get; set; }
}
