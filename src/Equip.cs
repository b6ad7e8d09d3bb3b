using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A piece of equipment in the bag: its item data plus the bag entry ("tag", "upgrade",
/// "main_option", "options" as [name, value text] pairs). The item data's "creature_types" names
/// the creature types that can wear it.
/// </summary>
public class Equip : Item
{
    public enum ENUM_EQUIP_TYPE
    {
        WEAPON,
        ARMOR,
        ACC,
        END,
    }

    List<ENUM_CREATURE_TYPE> _EquipEnableCreatureType = new List<ENUM_CREATURE_TYPE>();
    List<EquipOption> _OptionList = new List<EquipOption>();

    public Equip(JSONNode itemData, JSONNode bagData)
        : base(itemData)
    {
        for (int i = 0; i < itemData["creature_types"].Count; ++i)
            _EquipEnableCreatureType.Add((ENUM_CREATURE_TYPE)Enum.Parse(typeof(ENUM_CREATURE_TYPE), itemData["creature_types"][i].Value));
        for (int i = 0; i < bagData["options"].Count; ++i)
            _OptionList.Add(new EquipOption(bagData["options"][i][0].Value, bagData["options"][i][1].Value));
        EquipTag = bagData["tag"].AsInt;
        Upgrade = bagData["upgrade"].AsInt;
        IsMainOption = bagData["main_option"].AsInt == 1;
    }

    public List<ENUM_CREATURE_TYPE> EquipEnableCreatureType { get { return _EquipEnableCreatureType; } }
    public int EquipTag { get; private set; }
    public bool IsMainOption { get; private set; }
    public List<EquipOption> OptionList { get { return _OptionList; } }
    public int Upgrade { get; private set; }
}
