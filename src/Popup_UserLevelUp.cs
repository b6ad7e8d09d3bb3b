/*
 * Shows the level-up popup: the previous and current level, the rewards for the current level and
 * the reward levels that follow, then a two-step intro animation. UIUpdate fills the labels and
 * reward cells, sets both widgets to transparent, moves MoveTrans down, and shows Popup_Prevent to
 * block input. StartEvent waits five frames, plays a sound and starts an iTween fade of
 * AlphaWidget. When that fade completes, a second tween slides MoveTrans up to zero while fading
 * in the next-reward widget. When the slide completes, input is unblocked, and the popup closes
 * itself if a stage repeat is running.
 */
#region Header
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

#endregion

/// ======================================================
/// <summary>
/// 유저 레벨업 이벤트 
/// </summary>
/// ======================================================
public class Popup_UserLevelUp : PopupInstance<Popup_UserLevelUp>
{
	#region Instance Methods
	/// <summary>
	/// Static configuration read by the PopupInstance base: no background, no background exit,
	/// touch prevention on, and the prefab path.
	/// </summary>
	static Popup_UserLevelUp()
	{
		_IsBg = false;
		_IsBgExit = false;
		_IsPreventTouch = true;

		_PopupName = "Prefabs/UI/Popup/Popup_UserLevelUp/Popup_UserLevelUp";
	}
    #endregion

    #region Members

    public UILabel BeforeLevelLabel;
    public UILabel NowLevelLabel;
    public GameObject LevelObj;

    public Transform MoveTrans;
    public UIWidget AlphaWidget;
    public UIWidget NextRewardAlphaWidget;

    public Cell_UserLevelReward[] NowRewards;
    public Cell_UserLevelUpNext[] NextLevels;

    List<Cell_ItemDefaultInfo> RewardItemList = null;

    UltimateScroll RewardScroll = null;
    /// <summary>
    /// Starting Y offset of MoveTrans; the slide tween moves it from here to 0.
    /// </summary>
    float MovePosY = -250.0f;

    #endregion

    #region Main Methods

    protected override void onInit()
    {
        base.onInit();
        RewardScroll = GetComponentInChildren<UltimateScroll>();
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();
        BeforeLevelLabel.text = CommonNew.StrBuilder.AppendFormat("Lv {0}", MonoSingleInstance<AccountManager>.Instance.Player.Level.BeforeValue).ToString();
        NowLevelLabel.text = CommonNew.StrBuilder.AppendFormat("Lv {0}", MonoSingleInstance<AccountManager>.Instance.Player.Level.Value).ToString();
        setRewardList();
        NGUIManager.WidgetsSort(LevelObj, 30.0f);

        // Input stays blocked until onCompleteMove hides this popup.
        PopupInstance<Popup_Prevent>.Show();
        AlphaWidget.alpha = 0.0f;
        NextRewardAlphaWidget.alpha = 0.0f;
        MoveTrans.localPosition = new Vector3(0, MovePosY, 0);

        StartCoroutine(StartEvent());
    }

    /// <summary>
    /// Five frames pass through yield return null before the sound and the first fade start.
    /// </summary>
    IEnumerator StartEvent()
    {
        int Count = 0;
        while (Count < 5)
        {
            Count++;
            yield return null;
        }

        SoundManager.Instance.playEffect("Sound_Effect_SuccessFail", "success", true);
        // iTween calls the update and complete handlers by their string names on cachedGameObject,
        // so renaming those methods also requires changing these strings.
        iTween.ValueTo(cachedGameObject, new Hashtable { { "time", 0.3f }, { "from", 0.0f }, { "to", 1.0f }, { "easetype", iTween.EaseType.easeInQuart }
                                                                , { "onupdate", "onUpdateAlpha" }, { "onupdatetarget", cachedGameObject }, { "oncomplete", "onCompleteAlpha" }, { "oncompletetarget", cachedGameObject } });
    }

    void onUpdateAlpha(float value)
    {
        AlphaWidget.alpha = value;
    }

    void onCompleteAlpha()
    {
        iTween.ValueTo(cachedGameObject, new Hashtable { { "time", 0.5f }, { "from", 0.0f }, { "to", 1.0f }, { "easetype", iTween.EaseType.easeInQuart }
                                                                , { "onupdate", "onUpdateMove" }, { "onupdatetarget", cachedGameObject }, { "oncomplete", "onCompleteMove" }, { "oncompletetarget", cachedGameObject } });
    }

    /// <summary>
    /// For value v from 0 to 1, Y equals MovePosY times (1 minus v): -250 at 0, -125 at 0.5 and 0
    /// at 1.
    /// </summary>
    void onUpdateMove(float value)
    {
        NextRewardAlphaWidget.alpha = value;
        MoveTrans.localPosition = new Vector3(0f, MovePosY - (MovePosY * value), 0f);
    }

    void onCompleteMove()
    {
        PopupInstance<Popup_Prevent>.Hide();

        // When StageRepeatData is set, the popup exits by itself once the animation ends.
        if (PlayGameManager.Instance.StageRepeatData != null)
            onClickExit();
    }

    /// <summary>
    /// The current-level slots are filled only when that level has a reward list; otherwise they
    /// keep their earlier state. Next cell i shows level Level+i+1, so at level 10 three cells
    /// check levels 11, 12 and 13. A level without rewards hides its cell instead of skipping ahead
    /// to the next level that has rewards.
    /// </summary>
    void setRewardList()
    {
        int Level = MonoSingleInstance<AccountManager>.Instance.Player.Level.Value;
        if (SingleInstance<ClientDataManager>.Instance.getUserLevelUpReward(Level) != null)
        {
            List<CommonObj> RewardList = SingleInstance<ClientDataManager>.Instance.getUserLevelUpReward(Level);
            for (int i = 0; i < NowRewards.Length; i++)
            {
                if (RewardList.Count > i)
                {
                    NowRewards[i].cachedGameObject.SetActive(true);
                    NowRewards[i].UserObj = RewardList[i];
                }
                else
                    NowRewards[i].cachedGameObject.SetActive(false);
            }
        }
        
        for (int i = 0; i < NextLevels.Length; i++)
        {
            int NextLevel = Level + i + 1;

            if (SingleInstance<ClientDataManager>.Instance.getUserLevelUpReward(NextLevel) != null)
            {
                NextLevels[i].cachedGameObject.SetActive(true);
                NextLevels[i].setReward(NextLevel, SingleInstance<ClientDataManager>.Instance.getUserLevelUpReward(NextLevel));
            }
            else
                NextLevels[i].cachedGameObject.SetActive(false);
        }
    }

    #endregion
}
