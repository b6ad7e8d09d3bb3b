// Stand-in for NGUI's UILabel (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public UILabel.Effect effectStyle { get; set; }
    public string text { get; set; }

    public enum Effect
    {
        None,
        Outline,
    }
}
