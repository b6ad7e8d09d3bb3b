using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A confirmation with a title, a message, a confirm button and a cancel button; it may show a price,
/// or a product to buy or sell. Confirm closes the popup, then runs the callback.
/// </summary>
public class Popup_Confirm : PopupInstance<Popup_Confirm>
{
    public UILabel TitleLabel;
    public UILabel MessageLabel;
    public UIButton ConfirmBtn;
    public UILabel ConfirmLabel;
    public UIButton CancelBtn;
    public CommonPrice Price;
    public Cell_ItemDefaultInfo ProductInfo;

    Action _Callback;

    static Popup_Confirm()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Confirm";
    }

    protected override void onInit()
    {
        base.onInit();
        ConfirmBtn.onClick.Add(new EventDelegate(this, "onClickConfirm"));
        CancelBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    public void setPopupConfirm(string title, Color titleColor, string message, string buttonText, Action callback)
    {
        TitleLabel.text = title;
        TitleLabel.color = titleColor;
        MessageLabel.text = message;
        ConfirmLabel.text = buttonText;
        _Callback = callback;
        Price.gameObject.SetActive(false);
        ProductInfo.gameObject.SetActive(false);
    }

    public void setPopupConfirmPrice(string title, Color titleColor, string message, string buttonText, Action callback, Item.ENUM_ITEM_BUY_TYPE priceType, int price)
    {
        setPopupConfirm(title, titleColor, message, buttonText, callback);
        Price.gameObject.SetActive(true);
        Price.setPrice(price, priceType, false);
    }

    /// <summary>
    /// Asks to buy or sell count of the product. On confirm the request goes to the server and its reply
    /// to the callback; a product paid with real money goes to the callback at once, which runs the
    /// store payment.
    /// </summary>
    public void setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE type, ProductInterface product, int count, Action<JSONNode> callback, bool flag = false, int number = 0)
    {
        bool IsSell = type == ENUM_POPUPCONFIRM_TYPE.SELL;
        Item item = product as Item;
        string action = SingleInstance<StringManager>.Instance.getString(IsSell ? "Sell" : "Buy");
        string message = string.Format(SingleInstance<StringManager>.Instance.getString(IsSell ? "ConfirmSellItem" : "ConfirmBuyItem"),
            item != null ? item.ItemName : product.ProductTypeString, count);
        setPopupConfirm(action, Color.white, message, action, () => RequestProduct(IsSell, product, count, callback));
        ProductInfo.gameObject.SetActive(item != null);
        if (item != null)
            ProductInfo.UserObj = item;
        // The sell price is known here; a buy shows only the currency it is paid with.
        Price.gameObject.SetActive(true);
        if (IsSell)
            Price.setPrice(item.ProductSellPrice * count, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);
        else
            Price.setPrice(0, product.ProductBuyType, true);
    }

    void RequestProduct(bool IsSell, ProductInterface product, int count, Action<JSONNode> callback)
    {
        if (!IsSell && product.ProductBuyType == Item.ENUM_ITEM_BUY_TYPE.MONEY)
        {
            callback(null);
            return;
        }
        Dictionary<string, string> fields = new Dictionary<string, string>();
        string tag = product.ProductTag(IsSell ? ENUM_PRODUCT_ACTION_TYPE.SELL : ENUM_PRODUCT_ACTION_TYPE.BUY).ToString();
        if (IsSell)
        {
            // A sale takes the sell popups' fields: the tags, the amount of each and the type.
            JSONArray tags = new JSONArray();
            tags.Add(tag);
            JSONClass counts = new JSONClass();
            counts.Add(tag, count.ToString());
            fields.Add("item_no", tags.ToString());
            fields.Add("item_multi_sell", counts.ToString());
            fields.Add("item_type", product.ProductTypeString);
        }
        else
        {
            fields.Add("item_no", tag);
            fields.Add("item_count", count.ToString());
        }
        SingleInstance<NetworkManager>.Instance.requestApi(IsSell ? "game_shop/item_sell_shop.php" : "game_shop/item_buy_shop.php", fields, callback);
    }

    void onClickConfirm()
    {
        Action callback = _Callback;
        _Callback = null;
        onClickExit();
        if (callback != null)
            callback();
    }

    public enum ENUM_POPUPCONFIRM_TYPE
    {
        BUY,
        SELL,
    }
}
