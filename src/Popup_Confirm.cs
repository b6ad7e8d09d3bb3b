using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_Confirm : PopupInstance<Popup_Confirm>
{
    public void setPopupConfirm(string title, Color titleColor, string message, string buttonText, Action callback) { throw new System.NotImplementedException("popup framework"); }
    public void setPopupConfirmPrice(string title, Color titleColor, string message, string buttonText, Action callback, Item.ENUM_ITEM_BUY_TYPE priceType, int price) { throw new System.NotImplementedException("popup framework"); }
    public void setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE type, ProductInterface product, int count, Action<JSONNode> callback, bool flag = false, int number = 0) { throw new System.NotImplementedException("popup framework"); }

    public enum ENUM_POPUPCONFIRM_TYPE
    {
        BUY,
        SELL,
    }
}
