using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CommonPrice : MonoBehaviour
{
    public int _price;
    public Item.ENUM_ITEM_BUY_TYPE _type;
    public void SetIconSize(int width, int height) { throw new System.NotImplementedException("popup framework"); }
    public void setPrice(int price, Item.ENUM_ITEM_BUY_TYPE type, bool flag) { throw new System.NotImplementedException("popup framework"); }
}
