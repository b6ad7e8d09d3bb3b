using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// An item built from its entry in the client data's item list ("no", "name", "type", "rarity",
/// "image", "buy", "price", "pay_key", "sell"), with the amount owned or given.
/// </summary>
public class Item : CommonObj, ProductInterface
{
    public enum ENUM_ITEM_BUY_TYPE
    {
        CASH,
        GOLD,
        GARNET,
        STAMINA,
        MONEY,
    }

    public enum ENUM_ITEM_TYPE
    {
        MATERIAL,
        CREATURE_PULL,
        EQUIP_PULL,
        EQUIP_EXTEND,
        CREATURE_EXTEND,
        ETC,
    }

    public class ItemInfoData
    {
        public int ItemNo { get; set; }
        public int ItemPayKey { get; set; }
    }

    protected JSONNode _Data;

    public Item(JSONNode data)
    {
        _Type = ENUM_COMMON_TYPE.ITEM;
        _Data = data;
        ItemAmount = 1;
    }

    public static Item.ENUM_ITEM_BUY_TYPE getItemBuyType(string typeString)
    {
        return (ENUM_ITEM_BUY_TYPE)Enum.Parse(typeof(ENUM_ITEM_BUY_TYPE), typeString);
    }

    public int ItemAmount { get; set; }
    public string ItemName { get { return _Data["name"].Value; } }
    public int ItemRarity { get { return _Data["rarity"].AsInt; } }
    internal string ItemImage { get { return _Data["image"].Value; } }
    public string ItemTypeString { get { return _Data["type"].Value; } }

    /// <summary>
    /// Type strings that name no item type (GARNET, CREATURE_EXP, EQUIP, ...) are ETC.
    /// </summary>
    public Item.ENUM_ITEM_TYPE ItemType
    {
        get
        {
            if (Enum.IsDefined(typeof(ENUM_ITEM_TYPE), ItemTypeString))
                return (ENUM_ITEM_TYPE)Enum.Parse(typeof(ENUM_ITEM_TYPE), ItemTypeString);
            return ENUM_ITEM_TYPE.ETC;
        }
    }

    /// <summary>
    /// The currencies (gold, cash, garnet, stamina) are resources.
    /// </summary>
    public bool IsResource
    {
        get { return ItemTypeString != "MONEY" && Enum.IsDefined(typeof(ENUM_ITEM_BUY_TYPE), ItemTypeString); }
    }

    public override string ObjectShortName
    {
        get { return ItemAmount > 1 ? CommonNew.StrBuilder.AppendFormat("{0} x{1}", ItemName, ItemAmount).ToString() : ItemName; }
    }

    public Item.ENUM_ITEM_BUY_TYPE ProductBuyType { get { return getItemBuyType(_Data["buy"].Value); } }
    public int ProductPayKey { get { return _Data["pay_key"].AsInt; } }
    public int ProductSellPrice { get { return _Data["sell"].AsInt; } }
    public string ProductTypeString { get { return ItemTypeString; } }

    /// <summary>
    /// The number the server knows the product by: the item number.
    /// </summary>
    public int ProductTag(ENUM_PRODUCT_ACTION_TYPE actionType)
    {
        return _Data["no"].AsInt;
    }
}
