using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class NGUIManager
{
    public static void WidgetsSort(GameObject parent, float gap, UIWidget.Pivot pivot = UIWidget.Pivot.Center, UIWidget[] widgets = null) { throw new System.NotImplementedException("NGUI/Spine/SimpleJSON stand-ins"); }
}
