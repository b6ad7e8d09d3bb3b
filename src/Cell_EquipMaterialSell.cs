using UnityEngine;

/// <summary>
/// List cell for one material of Popup_EquipMaterialSell: its icon with the amount owned, its name
/// and a sell check box.
/// </summary>
public class Cell_EquipMaterialSell : Common_Init
{
    public UIButton button;
    [SerializeField]
    Cell_ItemDefaultInfo ItemInfo;
    [SerializeField]
    UILabel NameLabel;
    [SerializeField]
    UISprite CheckBoxSprite;

    bool _IsSell;
    Item _Material;

    public bool IsSell
    {
        get { return _IsSell; }
        set
        {
            _IsSell = value;
            CheckBoxSprite.spriteName = value ? "btn_check_on" : "btn_check_off";
        }
    }

    public Item Material
    {
        get { return _Material; }
        set
        {
            _Material = value;
            ItemInfo.UserObj = value;
            NameLabel.text = value.ItemName;
        }
    }
}
