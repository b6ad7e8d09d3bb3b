/*
 * Equipment popup with five top tabs: owned equipment, weapon, armor and accessory crafting, and
 * crafting materials. Tabs are registered in TabList in the same order as ENUM_EQUIP_TAB_TYPE, so
 * the index TabList returns is cast straight to the enum and the enum indexes back into Tabs. Each
 * tab shows exactly one of three views; the three crafting tabs share EquipMakeObj and differ only
 * in makeType. A tab can be preselected through FirstSelectTab; otherwise UIUpdate picks a
 * default, and updatePopup refreshes whichever tab is current.
 */
using UnityEngine;

/// <summary>
/// Popup_equip.
/// </summary>
public class Popup_Equip : Popup_UpDownAnimation<Popup_Equip>
{
    /// <summary>
    /// 상단 탭 리스트 정의
    /// </summary>
	private enum ENUM_EQUIP_TAB_TYPE
	{
		MY_EQUIP,					// 내장비
		MAKE_WEAPON_EQUIP,			// 제작
        MAKE_ARM_EQUIP,             // 제작
        MAKE_ACC_EQUIP,             // 제작
        MAKE_EQUIP_MATERIAL,       // 장비재료
	}

    /// <summary>
    /// Selected tab, read by updatePopup to know which view to refresh.
    /// </summary>
    private ENUM_EQUIP_TAB_TYPE TabType;//현재 랜더링된 탭 타입

    private UIButton _FirstSelectTab;

    public UIButton FirstSelectTab
    {
        get
        {
            return _FirstSelectTab;
        }
        // Setting a non-null tab switches to it at once and stops UIUpdate from choosing a
        // default; null only clears it, as onClickExit does.
        set
        {
            _FirstSelectTab = value;

            if (FirstSelectTab != null)
            {
                onClickTabTypeTab(FirstSelectTab);
            }
        }
    }

    #region DALVETEC Code EquipTab

    public UIButton EquipWeaponMakeTab;
    public UIButton EquipArmMakeTab;
    public UIButton EquipAccMakeTab;
    public UIButton EquipMakeMaterialTab;
    public UIButton MyEquipTab;

    public Cell_EquipMake EquipMakeObj;
    public Cell_Equip MyEquipObj;
    public Cell_PopupEquipMaterial MaterialListView;
    public EquipNewIcon[] m_EquipNewIcon;

    private TabList EquipTabTypeTab;

    #endregion

    /// <summary>
    /// Static popup options and prefab path, set once before the type is first used.
    /// </summary>
    static Popup_Equip()
    {
        _IsPreventTouch = true;
        _IsBg = false;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Equip/Popup_Equip";
    }

    protected override void onInit()
    {
		base.onInit ();
        // AddTab order must match ENUM_EQUIP_TAB_TYPE, since onClickTabTypeTab casts the returned
        // index to that enum and UIUpdate indexes Tabs by it.
        EquipTabTypeTab = new TabList();
        EquipTabTypeTab.AddTab(MyEquipTab);
        EquipTabTypeTab.AddTab(EquipWeaponMakeTab);
        EquipTabTypeTab.AddTab(EquipArmMakeTab);
        EquipTabTypeTab.AddTab(EquipAccMakeTab);
        EquipTabTypeTab.AddTab(EquipMakeMaterialTab);

        // Each tab passes itself as the argument, so one handler serves all five.
        EventDelegate clickDel = new EventDelegate();
        clickDel.Set(this, "onClickTabTypeTab");
        clickDel.parameters[0].value = MyEquipTab;
        MyEquipTab.onClick.Add(clickDel);

        clickDel = new EventDelegate();
        clickDel.Set(this, "onClickTabTypeTab");
        clickDel.parameters[0].value = EquipWeaponMakeTab;
        EquipWeaponMakeTab.onClick.Add(clickDel);

        clickDel = new EventDelegate();
        clickDel.Set(this, "onClickTabTypeTab");
        clickDel.parameters[0].value = EquipArmMakeTab;
        EquipArmMakeTab.onClick.Add(clickDel);

        clickDel = new EventDelegate();
        clickDel.Set(this, "onClickTabTypeTab");
        clickDel.parameters[0].value = EquipAccMakeTab;
        EquipAccMakeTab.onClick.Add(clickDel);

        clickDel = new EventDelegate();
        clickDel.Set(this, "onClickTabTypeTab");
        clickDel.parameters[0].value = EquipMakeMaterialTab;
        EquipMakeMaterialTab.onClick.Add(clickDel);

        // The delay argument is 60 * 60 * 6 = 21600; the crafting tabs below use 60 * 60 * 3 =
        // 10800.
        NewIcon.setNewListDelay("EquipPopupNewIcon", 60 * 60 * 6);
        
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();
        popupScript.AddGlobalNavi(SingleInstance<StringManager>.Instance.getString("ITEM"), GlobalNavigation.ENUM_NAVI_TYPE.TEXT, true,
            Item.ENUM_ITEM_BUY_TYPE.GOLD, Item.ENUM_ITEM_BUY_TYPE.CASH, Item.ENUM_ITEM_BUY_TYPE.GARNET, Item.ENUM_ITEM_BUY_TYPE.STAMINA);

        // With no preselected tab, a running tutorial 5 opens the armor crafting tab; otherwise
        // the owned equipment tab opens.
        if (FirstSelectTab == null)
        {
            TabType = SingleInstance<TutorialManager>.Instance.IsRunningTutorial(5) ? ENUM_EQUIP_TAB_TYPE.MAKE_ARM_EQUIP :
            ENUM_EQUIP_TAB_TYPE.MY_EQUIP;
            onClickTabTypeTab(EquipTabTypeTab.Tabs[(int)TabType]);
        }

        setBackGround();
    }

    protected override void PlayPopupSound()
    {
        SingleInstance<SoundManager>.Instance.playEffect("Sound_Common", "effect_popup_in", false, 1.0f);
    }

	protected override void FinishMoveOn()
	{
		base.FinishMoveOn ();
		HideUI ();
        // The beginner quest check runs only when CheckTutorial returns false.
        if (SingleInstance<TutorialManager>.Instance.CheckTutorial(string.Empty, TutorialManager.TutorialStartTrigger.Doing, true)==false)
        {
            MonoSingleInstance<QuestBeginerManager>.Instance.CheckForQuestBeginer();            
        }
	
	}

    void SetSelectTypeToNewIcons ( Equip.ENUM_EQUIP_TYPE _type )
    {
        for ( int i=0; i < m_EquipNewIcon.Length; i++ )
        {
            m_EquipNewIcon[i].SelectType = _type;
        }
    }
    ///<summary>
    ///탭리스트 클릭시 탭 타입에따라 해당 컨텐츠를 설정하여 화면에 출력한다.
    ///</summary>
    void onClickTabTypeTab(UIButton button)
    {
        TabType = (ENUM_EQUIP_TAB_TYPE)this.EquipTabTypeTab.onClickEvent(button);
        // Resets every new icon to END first, so only the three crafting tabs below set a specific
        // equipment type.
        SetSelectTypeToNewIcons( Equip.ENUM_EQUIP_TYPE.END );
        switch (TabType)
        {
            case ENUM_EQUIP_TAB_TYPE.MY_EQUIP:
                MaterialListView.cachedGameObject.SetActive ( false );
                EquipMakeObj.cachedGameObject.SetActive ( false );
                MyEquipObj.cachedGameObject.SetActive ( true );
                MyEquipObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_WEAPON_EQUIP:
                SetSelectTypeToNewIcons(  Equip.ENUM_EQUIP_TYPE.WEAPON );
                NewIcon.setNewListDelay("EquipMakeTabNewWeaponIcon", 60 * 60 * 3);
                EquipMakeObj.cachedGameObject.SetActive ( true );
                MyEquipObj.cachedGameObject.SetActive ( false );
                MaterialListView.cachedGameObject.SetActive ( false );
                
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.WEAPON;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_ARM_EQUIP:
                SetSelectTypeToNewIcons(  Equip.ENUM_EQUIP_TYPE.ARMOR );
                NewIcon.setNewListDelay("EquipMakeTabArmNewIcon", 60 * 60 * 3);
                EquipMakeObj.cachedGameObject.SetActive ( true );
                MyEquipObj.cachedGameObject.SetActive ( false );
                MaterialListView.cachedGameObject.SetActive ( false );
                
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.ARMOR;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_ACC_EQUIP:
                SetSelectTypeToNewIcons(  Equip.ENUM_EQUIP_TYPE.ACC );
                NewIcon.setNewListDelay("EquipMakeTabAccNewIcon", 60 * 60 * 3);
                EquipMakeObj.cachedGameObject.SetActive ( true );
                MyEquipObj.cachedGameObject.SetActive ( false );
                MaterialListView.cachedGameObject.SetActive ( false );
                
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.ACC;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_EQUIP_MATERIAL:
                NewIcon.setNewListDelay("EquipMakeTabMaterialNewIcon", 60 * 60 * 3);
                EquipMakeObj.cachedGameObject.SetActive(false);
                MyEquipObj.cachedGameObject.SetActive(false);
                MaterialListView.cachedGameObject.SetActive(true);
                // The no-argument call refreshes with refreshNew true, so switching to this tab
                // clears all chosen sell counts.
                MaterialListView.onUpdateView();
                
                setQuestBeginer();//퀘스트 작동 시 화살표 비/활성화
				break;
        }
    }

    /// <summary>
    /// Re-renders the current tab's content without changing the selected tab; makeType is set
    /// again because the crafting tabs share one view.
    /// </summary>
    protected override void updatePopup()
    {
        base.updatePopup();
        switch ( TabType )
        {
            case ENUM_EQUIP_TAB_TYPE.MY_EQUIP:
                MyEquipObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_WEAPON_EQUIP:
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.WEAPON;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_ARM_EQUIP:
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.ARMOR;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_ACC_EQUIP:
                EquipMakeObj.makeType = Equip.ENUM_EQUIP_TYPE.ACC;
                EquipMakeObj.onUpdateView ();
                break;
            case ENUM_EQUIP_TAB_TYPE.MAKE_EQUIP_MATERIAL:
                // Passing true discards the sell counts the player had chosen.
                MaterialListView.onUpdateView ( true );
                break;
        }
    }

    protected override void onClickExit()
    {
        base.onClickExit();
        MyEquipObj.ClearView();
        // Cleared so the next opening falls back to the default tab chosen in UIUpdate.
        FirstSelectTab = null;
    }

    ///<summary>
    ///잠구기용도
    ///탭들을 일괄 비/활성화
    ///</summary>
    public void setViewTab(bool active)
    {
        // Shows or hides all five tab buttons together; the visible content view is left as it is.
        MyEquipTab.cachedGameObject.SetActive(active);
        EquipWeaponMakeTab.cachedGameObject.SetActive(active);
        EquipArmMakeTab.cachedGameObject.SetActive(active);
        EquipAccMakeTab.cachedGameObject.SetActive(active);
        EquipMakeMaterialTab.cachedGameObject.SetActive(active);
    }
}
