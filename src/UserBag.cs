using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// What the player holds. The reply's "bag" gives "equips" (bag entries of equipment),
/// "materials" (reward nodes) and the mail just received, "mail_get" and "mail_etc" (reward
/// nodes); each list present replaces the one held.
/// </summary>
public class UserBag
{
    public enum ENUM_EQUIP_SORT_TYPE
    {
        RARITY_LOW,
    }

    public UserBag()
    {
        EquipList = new List<Equip>();
        MaterialList = new List<Item>();
        MailGetObjs = new List<CommonObj>();
        MailEtcObjs = new List<CommonObj>();
    }

    public List<Equip> EquipList { get; private set; }
    public List<Item> MaterialList { get; private set; }
    public List<CommonObj> MailGetObjs { get; private set; }
    public List<CommonObj> MailEtcObjs { get; private set; }

    public void setJsonData(JSONNode data)
    {
        if (data["equips"] != null)
        {
            EquipList.Clear();
            for (int i = 0; i < data["equips"].Count; ++i)
                EquipList.Add(new Equip(SingleInstance<ClientDataManager>.Instance.getItemData(data["equips"][i]["no"].AsInt), data["equips"][i]));
        }
        if (data["materials"] != null)
            MaterialList = SingleInstance<ClientJSONManager>.Instance.GetItemList(data["materials"]).ConvertAll(obj => obj.AsItem);
        if (data["mail_get"] != null)
            MailGetObjs = SingleInstance<ClientJSONManager>.Instance.GetItemList(data["mail_get"]);
        if (data["mail_etc"] != null)
            MailEtcObjs = SingleInstance<ClientJSONManager>.Instance.GetItemList(data["mail_etc"]);
    }

    /// <summary>
    /// RARITY_LOW: lowest rarity first, then in bag order (by tag).
    /// </summary>
    public static void EquipSort(UserBag.ENUM_EQUIP_SORT_TYPE sortType, List<Equip> list)
    {
        switch (sortType)
        {
            case ENUM_EQUIP_SORT_TYPE.RARITY_LOW:
                list.Sort((a, b) => a.ItemRarity != b.ItemRarity ? a.ItemRarity.CompareTo(b.ItemRarity) : a.EquipTag.CompareTo(b.EquipTag));
                break;
        }
    }
}
