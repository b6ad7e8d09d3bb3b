using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CommonObj
{
    public Creature AsCreature { get; set; }
    public Item AsItem { get; set; }
    public string ObjectShortName { get; set; }
    public CommonObj.ENUM_COMMON_TYPE Type { get; set; }

    public enum ENUM_COMMON_TYPE
    {
        ITEM,
    }
}
