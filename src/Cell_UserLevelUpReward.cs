/*
 * Fills one row of the level-up reward list. The row shows either one level's rewards or, when it
 * holds no rewards, a description built from the highest reward level. When rewards are shown, the
 * background marks the player's current level (bg_03), levels with a creature or equipment pull
 * ticket (bg_02, plus highlight sprites and a gold outlined label), and all other levels (bg_01).
 * Reward items and their short names then fill the slots in list order.
 */
#region Header

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

/// ======================================================
/// <summary>
/// 유저 레벨업 리워드 Cell
/// </summary>
public class Cell_UserLevelUpReward : Common_Init
{
	#region Members

    /// <summary>
    /// Background of the reward layout; its visibility also switches the row between reward mode
    /// and description mode.
    /// </summary>
    public UISprite RewardBgObj;
    public UILabel DescriptionLabel;
    public Cell_ItemDefaultInfo[] Rewards;
    public UILabel[] RewardLabels;
    public UILabel TargetLevelLabel;
    public UISprite[] SpecialEffectSprites;

    #endregion

    #region Main Methods

    /// <summary>
    /// Initializes every reward item cell once, before setData assigns the objects they show.
    /// </summary>
    protected override void onStart()
    {
        base.onStart();
        foreach (Cell_ItemDefaultInfo _Item in Rewards)
            _Item.setItemInfo();
    }

    /// <summary>
    /// With IsRewardActive false, only the description is shown, with MaxLevel formatted into the
    /// localized text; the other arguments are not used.
    /// </summary>
    public void setData(bool IsRewardActive, int MaxLevel, int Level, List<CommonObj> UserLevelRewardList)
    {        
        RewardBgObj.cachedGameObject.SetActive(IsRewardActive);
        DescriptionLabel.cachedGameObject.SetActive(!IsRewardActive);

        if (IsRewardActive)
        {
            bool IsBestReward = false;
            TargetLevelLabel.text = CommonNew.StrBuilder.AppendFormat("Lv {0}",Level).ToString();
            // The current-level check comes first: that row gets bg_03 and IsBestReward stays
            // false, so it has no highlight even if it holds a pull ticket.
            if (Level == MonoSingleInstance<AccountManager>.Instance.Player.Level.Value)
                RewardBgObj.spriteName = "bg_03";
            else
            {
                if(UserLevelRewardList != null)
                {
                    // A level counts as a best reward when at least one of its rewards is an item
                    // of type CREATURE_PULL or EQUIP_PULL.
                    if(UserLevelRewardList.Find(target => target.Type == CommonObj.ENUM_COMMON_TYPE.ITEM && 
                                          (target.AsItem.ItemType == Item.ENUM_ITEM_TYPE.CREATURE_PULL || target.AsItem.ItemType == Item.ENUM_ITEM_TYPE.EQUIP_PULL)) != null)
                    {
                        IsBestReward = true;
                        RewardBgObj.spriteName = "bg_02";
                    }
                    else
                        RewardBgObj.spriteName = "bg_01";
                }
                else
                    RewardBgObj.spriteName = "bg_01";
            }

            for(int i = 0; i < SpecialEffectSprites.Length; i++)
                SpecialEffectSprites[i].cachedGameObject.SetActive(IsBestReward);

            // Best-reward rows get a gold-yellow label with an outline; every other row gets a
            // white label with no effect.
            TargetLevelLabel.color = IsBestReward ? new Color(1f, 0.8156863f, 0f) : Color.white;
            if (IsBestReward)
                TargetLevelLabel.effectStyle = UILabel.Effect.Outline;
            else
                TargetLevelLabel.effectStyle = UILabel.Effect.None;
            
            // Slots fill in list order: with 3 rewards and 4 slots, slots 0 to 2 show rewards and
            // slot 3 is hidden. Rewards beyond the number of slots are not shown.
            for (int i = 0; i < Rewards.Length; i++)
            {
                if (UserLevelRewardList.Count > i)
                {
                    Rewards[i].cachedGameObject.SetActive(true);
                    Rewards[i].UserObj = UserLevelRewardList[i];
                }
                else
                    Rewards[i].cachedGameObject.SetActive(false);
            }

            // Labels use the same indexing, so label i names the reward shown in slot i.
            for (int i = 0; i < RewardLabels.Length; i++)
            {
                if (UserLevelRewardList.Count > i)
                {
                    RewardLabels[i].cachedGameObject.SetActive(true);
                    RewardLabels[i].text = UserLevelRewardList[i].ObjectShortName;
                }
                else
                    RewardLabels[i].cachedGameObject.SetActive(false);
            }
        }

        else
            DescriptionLabel.text = CommonNew.StrBuilder.AppendFormat(SingleInstance<StringManager>.Instance.getString("UserLevelUpRewardDescription"),MaxLevel).ToString();
    }
    #endregion
}
