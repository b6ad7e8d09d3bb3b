using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_Equip : Common_Init
{
    public void ClearView() { throw new System.NotImplementedException("equipment"); }
    public void onUpdateView() { throw new System.NotImplementedException("equipment"); }
}
