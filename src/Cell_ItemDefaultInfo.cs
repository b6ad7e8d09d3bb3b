using UnityEngine;

/// <summary>
/// The icon of an item or creature: picture, rarity frame and, for an item, its amount.
/// </summary>
public class Cell_ItemDefaultInfo : Common_Init
{
    public UISprite IconSprite;
    public UISprite RarityBoxSprite;
    public UILabel AmountLabel;

    CommonObj _UserObj;
    bool IsShowAmount;

    public CommonObj UserObj
    {
        get { return _UserObj; }
        set
        {
            _UserObj = value;
            IsShowAmount = true;
            setItemInfo();
        }
    }

    /// <summary>
    /// A material row shows the owned count itself, so the icon leaves the amount out.
    /// </summary>
    public void SetMaterialItemUserObj(Item item)
    {
        _UserObj = item;
        IsShowAmount = false;
        setItemInfo();
    }

    /// <summary>
    /// Draws UserObj; with none, the cell is blank.
    /// </summary>
    public void setItemInfo()
    {
        Item item = _UserObj as Item;
        IconSprite.gameObject.SetActive(_UserObj != null);
        RarityBoxSprite.gameObject.SetActive(item != null);
        AmountLabel.gameObject.SetActive(item != null && IsShowAmount);
        if (_UserObj is Creature)
            IconSprite.spriteName = Creature.getTypeSpriteNameWithType(((Creature)_UserObj).mInfo.CharType);
        if (item == null)
            return;
        SingleInstance<GameManager>.Instance.setItemImage(IconSprite, item, false);
        SingleInstance<GameManager>.Instance.setRarityBox(RarityBoxSprite, item);
        AmountLabel.text = "x" + item.ItemAmount.ToString("#,0");
    }
}
