using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_CreatureSellRarity : Common_Init
{
    public UIButton Button { get; set; }
    public bool IsSelect { get; set; }
    public int Rarity { get; set; }
}
