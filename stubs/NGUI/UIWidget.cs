// Stand-in for NGUI's UIWidget (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public float alpha { get; set; }
    public Color color { get; set; }
    public int depth { get; set; }
    public int height { get; set; }
    public void SetDirty() { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
    public int width { get; set; }

    public enum Pivot
    {
        Center,
    }
}
