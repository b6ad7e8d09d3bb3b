// Stand-in for NGUI's UIGrid (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public GameObject cachedGameObject { get; set; }
    public int maxPerLine;
    public void Reposition() { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
}
