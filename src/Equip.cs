using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Equip : Item
{
    public List<ENUM_CREATURE_TYPE> EquipEnableCreatureType { get; set; }
    public int EquipTag { get; set; }
    public bool IsMainOption { get; set; }
    public List<EquipOption> OptionList { get; set; }
    public int Upgrade { get; set; }

    public enum ENUM_EQUIP_TYPE
    {
        WEAPON,
        ARMOR,
        ACC,
        END,
    }
}
