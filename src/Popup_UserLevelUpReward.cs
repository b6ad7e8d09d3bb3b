/*
 * Shows every level-up reward in a scroll list that a sort tab can filter by reward kind. onInit
 * connects the close button and creates the sort tab under the background sprite. onStart makes
 * one tab per reward type name and stores the highest reward level. UIUpdate shows the player's
 * mascot, name, level and experience, then applies the selected tab. Each tab click reloads the
 * full reward list, filters it, picks a starting row and refreshes the scroll. Scroll row 0 is the
 * description row, and row n shows list entry n-1.
 */
#region Header

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

/// ======================================================
/// <summary>
/// 유저 레벨업 리워드 Popup
/// </summary> 
public class Popup_UserLevelUpReward : PopupInstance<Popup_UserLevelUpReward>
{
    #region Instance Methods

    /// <summary>
    /// Declaration order matters: the tab index is cast to this enum, and the member names build
    /// the tab label keys.
    /// </summary>
    enum ENUN_REWARD_TYPE
    {
        ALL = 0,
        GARNET,
        EXP_TICKET,
        BAG,
        SUMMON_TICKET,
        EXP_CREATURE,
        STAMINA,
        RESOURCES,
        EVOLUTION_STONE,
        GIANT_STONE,
    }

    static Popup_UserLevelUpReward()
    {
        _PopupName = "Prefabs/UI/Popup/Popup_UserLevelUpReward/Popup_UserLevelUpReward";
        _IsBg = true;
        _IsBgExit = false;
        _IsPreventTouch = true;
    }

    #endregion

    #region Members

    SortTab SortTabObj = null;
    public UIButton CloseBtn;
    public Cell_ItemDefaultInfo MascotCell;
    public UILabel UserNameLabel;
    public UILabel UserLevelLabel;
    public UISprite ExpSprite;


    public UltimateScroll Scroll;

    UISprite BgSprite;

    List<Cell_UserLevelUpReward> CellList = null;

    List<KeyValuePair<int, List<CommonObj>>> UserLevelUpRewardList = null;
    ENUN_REWARD_TYPE SelectSortType = ENUN_REWARD_TYPE.ALL;

    int MaxLevel = 0;

    #endregion

    #region Main Methods

    protected override void onInit()
    {
        base.onInit();
        BgSprite = GetComponent<UISprite>();

        EventDelegate _delegate = new EventDelegate();
        _delegate.Set(this, "onClickExit");
        CloseBtn.onClick.Add(_delegate);

        // The tab prefab is loaded from Resources, placed under the background at a fixed
        // position, and shows 5 cells.
        GameObject SortObj = Resources.Load("Prefabs/UI/Popup/Common/SortTab") as GameObject;
        SortTabObj = NGUITools.AddChild(BgSprite.cachedGameObject, SortObj).GetComponent<SortTab>();
        SortTabObj.cachedTransform.localPosition = new Vector3(523f, 178f, 0f);
        SortTabObj.ViewCellCount = 5;
    }

    protected override void onStart()
    {
        base.onStart();
        // Each enum name builds a key of the form "<localized UserLevelUpRewardSort>_<NAME>", and
        // that key is looked up again as the tab label.
        string[] RewardTypeNameArray = System.Enum.GetNames(typeof(ENUN_REWARD_TYPE));

        List<KeyValuePair<int, List<CommonObj>>> RewardList = SingleInstance<ClientDataManager>.Instance.getUserLevelUpAllReward();
        // The highest level is taken from the last entry, so the list must be non-empty and
        // ordered by ascending level.
        MaxLevel = RewardList[RewardList.Count - 1].Key;

        string _Format = string.Empty;
        SortTab.SortData[] SortDatas = new SortTab.SortData[RewardTypeNameArray.Length];
        for (int i = 0; i < SortDatas.Length; i++)
        {
            _Format = CommonNew.StrBuilder.AppendFormat("{0}_{1}", SingleInstance<StringManager>.Instance.getString("UserLevelUpRewardSort"), RewardTypeNameArray[i]).ToString();
            SortDatas[i] = new SortTab.SortData(SingleInstance<StringManager>.Instance.getString(_Format), onClickSquadSortTab);
        }
        SortTabObj.AddSortData(SortDatas);
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();

        MascotCell.UserObj = MonoSingleInstance<AccountManager>.Instance.Player.MascotCreature;
        UserNameLabel.text = MonoSingleInstance<AccountManager>.Instance.Player.NickName;
        UserLevelLabel.text = CommonNew.StrBuilder.AppendFormat("Lv {0}",MonoSingleInstance<AccountManager>.Instance.Player.Level.Value).ToString();
        // Fill is current experience divided by needed experience, for example 30 / 120 = 0.25.
        // The float casts avoid integer division, which would give 0.
        ExpSprite.fillAmount = (float)MonoSingleInstance<AccountManager>.Instance.Player.Exp.Value / (float)MonoSingleInstance<AccountManager>.Instance.Player.NeedExp;
        // Every update closes the tab list and reapplies the selected filter, which rebuilds the
        // scroll.
        SortTabObj.Hide();
        onClickSquadSortTab();
    }

    /// <summary>
    /// The first call creates the cells with count and fill callbacks; later calls reuse them. Each
    /// call then jumps to the Index row and refreshes every cell.
    /// </summary>
    void setScroll(int Index)
    {
        if(!Scroll.IsInit)
        {
            GameObject CellObj = Resources.Load("Prefabs/UI/Popup/Popup_UserLevelUpReward/Cell_UserLevelUpReward") as GameObject;
            CellList = Scroll.setUltimateScroll<Cell_UserLevelUpReward>(CellObj, getScrollCount, setScrollCell);
        }

        Scroll.ResetPosition(Index);
        Scroll.CallNotiAllCell();
    }

    int getScrollCount()
    {
        // Adds one extra row for the description row at index 0.
        return UserLevelUpRewardList.Count + 1;
    }

    void setScrollCell(int CellIndex, int index)
    {       
        // Index 0 is the description row with level 0 and no rewards; index 3, for example, shows
        // the third list entry.
        bool IsRewardActive = index > 0;
        CellList[CellIndex].setData(IsRewardActive, MaxLevel, IsRewardActive ? UserLevelUpRewardList[index - 1].Key : 0, IsRewardActive ? UserLevelUpRewardList[index - 1].Value : null);
    }

    void onClickSquadSortTab()
    {
        // Tab i is read as enum value i.
        SelectSortType = (ENUN_REWARD_TYPE)SortTabObj.SelectedIndex;
        // The full list is reloaded on every click so filters never stack.
        UserLevelUpRewardList = SingleInstance<ClientDataManager>.Instance.getUserLevelUpAllReward();
        int FirstIndex = 0;
        switch (SelectSortType)
        {
            case ENUN_REWARD_TYPE.GARNET:
                string GarnetType = "GARNET";
                // A level is kept when any one of its rewards matches. GARNET, CREATURE_EXP and
                // STAMINA types need an exact type string match, while EVO_STONE_ and GIANT_PIECE
                // match as substrings.
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null && reward.AsItem.ItemTypeString.CompareTo(GarnetType) == 0) != null);
                break;

            case ENUN_REWARD_TYPE.EXP_TICKET:
                string ExpType = "CREATURE_EXP";
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null && reward.AsItem.ItemTypeString.CompareTo(ExpType) == 0) != null);
                break;

            case ENUN_REWARD_TYPE.BAG:
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null &&
                                                                                (reward.AsItem.ItemType == Item.ENUM_ITEM_TYPE.EQUIP_EXTEND || reward.AsItem.ItemType == Item.ENUM_ITEM_TYPE.CREATURE_EXTEND)) != null);
                break;

            case ENUN_REWARD_TYPE.SUMMON_TICKET:
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null &&
                                                                              (reward.AsItem.ItemType == Item.ENUM_ITEM_TYPE.CREATURE_PULL ||
                                                                               reward.AsItem.ItemType == Item.ENUM_ITEM_TYPE.EQUIP_PULL)) != null);
                break;

            case ENUN_REWARD_TYPE.EXP_CREATURE:
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsCreature != null &&
                                                                      reward.AsCreature.mInfo.CharType == ENUM_CREATURE_TYPE.EXP_BONUS) != null);
                break;

            case ENUN_REWARD_TYPE.STAMINA:
                string StaminaType = "STAMINA";
                string StaminaExtendType = "STAMINA_EXTEND";
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null &&
                                               (reward.AsItem.ItemTypeString.CompareTo(StaminaType) == 0 || reward.AsItem.ItemTypeString.CompareTo(StaminaExtendType) == 0)) != null);
                break;

            case ENUN_REWARD_TYPE.RESOURCES:
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null && reward.AsItem.IsResource) != null);
                break;

            case ENUN_REWARD_TYPE.EVOLUTION_STONE:
                string EvolutionType = "EVO_STONE_";
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null && reward.AsItem.ItemTypeString.Contains(EvolutionType)) != null);
                break;

            case ENUN_REWARD_TYPE.GIANT_STONE:
                string GiantStoneType = "GIANT_PIECE";
                UserLevelUpRewardList = UserLevelUpRewardList.FindAll(target => target.Value.Find(reward => reward.AsItem != null && reward.AsItem.ItemTypeString.Contains(GiantStoneType)) != null);
                break;

            // The unfiltered list starts at the player's current level: a match at list index 4
            // starts at row 5 because row 0 is the description. With no reward at the current
            // level, or on any filtered tab, the list starts at row 0.
            case ENUN_REWARD_TYPE.ALL:
                int index = UserLevelUpRewardList.FindIndex(target => target.Key == MonoSingleInstance<AccountManager>.Instance.Player.Level.Value);
                if (index >= 0)
                    FirstIndex = index + 1;
                break;
            default:
                break;
        }

        setScroll(FirstIndex);
    }

    #endregion
}
