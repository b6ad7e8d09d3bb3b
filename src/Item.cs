using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Item : CommonObj, ProductInterface
{
    public static Item.ENUM_ITEM_BUY_TYPE getItemBuyType(string typeString) { throw new System.NotImplementedException("game data and server"); }
    public bool IsResource { get; set; }
    public int ItemAmount { get; set; }
    public string ItemName { get; set; }
    public int ItemRarity { get; set; }
    public Item.ENUM_ITEM_TYPE ItemType { get; set; }
    public string ItemTypeString { get; set; }
    public int ProductSellPrice { get; set; }
    public Item.ENUM_ITEM_BUY_TYPE ProductBuyType { get; set; }
    public int ProductPayKey { get; set; }
    public int ProductTag(ENUM_PRODUCT_ACTION_TYPE actionType) { throw new System.NotImplementedException("game data and server"); }
    public string ProductTypeString { get; set; }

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
    }

    public class ItemInfoData
    {
        public int ItemNo { get; set; }
        public int ItemPayKey { get; set; }
    }
}
