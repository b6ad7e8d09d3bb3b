// Stand-in for NGUI's UIBasicSprite (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; }
}
