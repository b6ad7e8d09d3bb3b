using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A coming level in Popup_UserLevelUp: the level and the icons of its rewards; slots past the
/// rewards are hidden.
/// </summary>
public class Cell_UserLevelUpNext : Common_Init
{
    public UILabel LevelLabel;
    public Cell_ItemDefaultInfo[] Rewards;

    public void setReward(int level, List<CommonObj> rewards)
    {
        LevelLabel.text = CommonNew.StrBuilder.AppendFormat("Lv {0}", level).ToString();
        for (int i = 0; i < Rewards.Length; i++)
        {
            Rewards[i].cachedGameObject.SetActive(rewards.Count > i);
            if (rewards.Count > i)
                Rewards[i].UserObj = rewards[i];
        }
    }
}
