using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class UserBag
{
    public List<Equip> EquipList { get; set; }
    public static void EquipSort(UserBag.ENUM_EQUIP_SORT_TYPE sortType, List<Equip> list) { throw new System.NotImplementedException("game data and server"); }
    public List<CommonObj> MailEtcObjs { get; set; }
    public List<CommonObj> MailGetObjs { get; set; }
    public List<Item> MaterialList { get; set; }

    public enum ENUM_EQUIP_SORT_TYPE
    {
        RARITY_LOW,
    }
}
