using UnityEngine;

/// <summary>
/// A price: the currency's icon and the amount.
/// </summary>
public class CommonPrice : MonoBehaviour
{
    public UISprite PriceIcon;
    public UILabel PriceLabel;

    public int _price;
    public Item.ENUM_ITEM_BUY_TYPE _type;

    /// <summary>
    /// IsIconOnly shows just the currency's icon, without the amount.
    /// </summary>
    public void setPrice(int price, Item.ENUM_ITEM_BUY_TYPE type, bool IsIconOnly)
    {
        _price = price;
        _type = type;
        PriceIcon.spriteName = "icon_" + type.ToString().ToLower();
        PriceLabel.text = price.ToString("#,0");
        PriceLabel.gameObject.SetActive(!IsIconOnly);
    }

    public void SetIconSize(int width, int height)
    {
        PriceIcon.width = width;
        PriceIcon.height = height;
    }
}
