using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_EquipMake : Common_Init
{
    public Equip.ENUM_EQUIP_TYPE makeType { get; set; }
    public void onUpdateView() { throw new System.NotImplementedException("equipment"); }
}
