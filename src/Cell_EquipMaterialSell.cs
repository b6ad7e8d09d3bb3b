using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_EquipMaterialSell : Common_Init
{
    public UIButton button;
    public bool IsSell { get; set; }
    public Item Material { get; set; }
}
