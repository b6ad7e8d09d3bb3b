using UnityEngine;

/// <summary>
/// One reward of the level just reached in Popup_UserLevelUp: its icon and its name.
/// </summary>
public class Cell_UserLevelReward : Common_Init
{
    public Cell_ItemDefaultInfo ItemInfo;
    public UILabel NameLabel;

    CommonObj _UserObj;

    public CommonObj UserObj
    {
        get { return _UserObj; }
        set
        {
            _UserObj = value;
            ItemInfo.UserObj = value;
            NameLabel.text = value.ObjectShortName;
        }
    }
}
