/*
 * Lists the player's material items in a reusable scroll and lets the player choose a sell count
 * per item, then sell one item through a confirm popup or open a separate sell-all popup. The view
 * owns one dictionary from item to chosen count and hands the same instance to every row, so a
 * row's edits write straight back into it and survive when rows are reused while scrolling. Each
 * refresh either starts the dictionary fresh, clearing all counts, or keeps counts only for items
 * still in the bag. The scroll pulls the list size through getListCount and binds rows through
 * setListCell.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Cell_PopupEquipMaterial : Common_Init
{
    public UltimateScroll ultimateScroll;
    [SerializeField]
    private UIButton allSellButton;
    private List<Item> materialList;
    private List<Cell_PopupEquipMaterialInfo> cellList;
    /// <summary>
    /// When true, the next setScrollList discards saved counts; it is set back to false after every
    /// rebuild.
    /// </summary>
    private bool _refreshNew = false;
    private Dictionary<Item, int> savedCountData;

    protected override void onInit()
    {
        base.onInit();

        EventDelegate allSellButtonDele = new EventDelegate(this, "onClickAllSellButton");
        allSellButton.onClick.Add(allSellButtonDele);
    }

    public void onUpdateView(bool refreshNew = true)
    {
        _refreshNew = refreshNew;
        setScrollList(true); 
    }

    private void setScrollList(bool isReposition = true)
    {
        // Rebuilt on every refresh from the bag, keeping only entries whose type is MATERIAL.
        materialList = MonoSingleInstance<AccountManager>.Instance.Player.Bag.MaterialList.FindAll(target => target.ItemType == Item.ENUM_ITEM_TYPE.MATERIAL);

        if(_refreshNew == true)
        {
            savedCountData = new Dictionary<Item, int>();
        }
        else
        {
            // Carries over counts of items still present, adds new items at 0, and drops entries
            // for items no longer in the list; this branch reads the savedCountData built by an
            // earlier rebuild.
            Dictionary<Item, int> tempDic = new Dictionary<Item, int>();
            for(int i = 0; i < materialList.Count; i++)
            {
                Item item = materialList [i];
                if(savedCountData.ContainsKey(item))
                    tempDic.Add(item, savedCountData [item]);
                else
                    tempDic.Add(item, 0);
            }
            savedCountData.Clear ();
            savedCountData = tempDic;
        }

        // Rows are created only on the first rebuild; each gets sellItem as its sell callback, so
        // selling reads this view's dictionary.
        if(!ultimateScroll.IsInit)
        {
            GameObject cellObj = Resources.Load("Prefabs/UI/Popup/Popup_Equip/Cell_PopupEquipMaterialInfo") as GameObject;
            cellList = ultimateScroll.setUltimateScroll<Cell_PopupEquipMaterialInfo>(cellObj, new UltimateScroll.OnListCount(getListCount), new UltimateScroll.OnListNotification(setListCell));
            for(int i = 0; i < cellList.Count; i++)
            {
                cellList [i].sellCallback = new Action<Item>(sellItem);
            }
        }

        if(isReposition)
            ultimateScroll.ResetPosition(0);
        
        ultimateScroll.CallNotiAllCell();
        _refreshNew = false;
    }

    private int getListCount()
    {
        if(materialList != null)
            return materialList.Count;
        else
            return 0;
    }

    /// <summary>
    /// CellIndex picks the on-screen row and index picks the data entry. The dictionary must be
    /// handed over before userItem is set, because the userItem setter reads the saved count for
    /// that item.
    /// </summary>
    private void setListCell(int CellIndex, int index)
    {
        Item item = materialList [index];
        if(!savedCountData.ContainsKey(item))
            savedCountData.Add(item, 0);

        cellList [CellIndex].setSavedSellCount(savedCountData);
        cellList [CellIndex].userItem = materialList [index];
    }

    private void sellItem(Item item)
    {
        // A zero count shows a warning instead of the confirm popup.
        int sellCount = savedCountData [item];
        if(sellCount == 0)
            PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("EquipMakeMaterialSellWarning1"), null);
        else
            PopupInstance<Popup_Confirm>.Show().setPopupType(Popup_Confirm.ENUM_POPUPCONFIRM_TYPE.SELL, item, savedCountData [item], new Action<SimpleJSON.JSONNode>(responseSell), false, 1000);
    }

    private void responseSell(SimpleJSON.JSONNode json)
    {
        SingleInstance<SoundManager>.Instance.playEffect("Sound_Common", "effect_pay_money", false, 1.0f);
    }

    private void onClickAllSellButton()
    {
        PopupInstance<Popup_EquipMaterialSell>.Show();
    }
}

/// <summary>
/// One row: shows an item's name, held amount and the gold value of its chosen sell count, with
/// four buttons that step the count by -10, -1, +1 or +10.
/// </summary>
public class Cell_PopupEquipMaterialInfo : Common_Init
{
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel totalCountLabel;
    [SerializeField]
    private CommonPrice goldPrice;
    [SerializeField]
    private UILabel sellCountLabel;
    [SerializeField]
    private UIEventTrigger leftAddBtn10;
    [SerializeField]
    private UIEventTrigger leftAddBtn;
    [SerializeField]
    private UIEventTrigger rightAddBtn;
    [SerializeField]
    private UIEventTrigger rightAddBtn10;
    public UIButton sellButton;
    private Cell_ItemDefaultInfo itemInfo;
    private Item _userItem;
    public Action<Item> sellCallback;
    private int _thisIndex;
    /// <summary>
    /// Current chosen count, kept between 0 and maxCount and mirrored into the shared dictionary by
    /// setCountLabel.
    /// </summary>
    private int sellCount;
    /// <summary>
    /// Step applied by the next setCountLabel; 0 means redraw only.
    /// </summary>
    private int addCount;
    private int maxCount;
    private Dictionary<Item, int> _savedCountData;

    public Item userItem
    {
        set
        {
            _userItem = value;
            if(_userItem != null)
            {
                itemInfo.UserObj = _userItem;
                maxCount = _userItem.ItemAmount;
                nameLabel.text = _userItem.ItemName;
                totalCountLabel.text = CommonNew.StrBuilder.AppendFormat("[EEC944]{0} : [-]{1:#,0}", SingleInstance<StringManager>.Instance.getString("HaveCount"), _userItem.ItemAmount).ToString();
                // Restores the saved count for this item; addCount is cleared so setCountLabel
                // only redraws without stepping.
                sellCount = _savedCountData [_userItem];
                addCount = 0;
                setCountLabel();
            }
        }
    }

    public void setSavedSellCount(Dictionary<Item, int> countData)
    {
        _savedCountData = countData;
    }

    protected override void onInit()
    {
        base.onInit();

        GameObject prefab = Resources.Load("Prefabs/UI/Common/Cell_ItemDefault") as GameObject;
        itemInfo = NGUITools.AddChild(cachedGameObject, prefab).GetComponent<Cell_ItemDefaultInfo>();
        itemInfo.cachedTransform.localPosition = new Vector3(-576f, 0, 0);

        EventDelegate sellDel = new EventDelegate(this, "onClickSell");

        sellButton.onClick.Add(sellDel);

        // Each button gets three delegates: click applies one step, press starts the repeating
        // coroutine with the same step, and release stops it and clears the step.
        EventDelegate clickLeft = new EventDelegate();

        clickLeft.Set(this, "onClickAddCount");
        clickLeft.parameters [0].value = -1;
        leftAddBtn.onClick.Add(clickLeft);

        EventDelegate clickRight = new EventDelegate();
        clickRight.Set(this, "onClickAddCount");
        clickRight.parameters [0].value = 1;
        rightAddBtn.onClick.Add(clickRight);

        EventDelegate clickLeft10 = new EventDelegate();
        clickLeft10.Set(this, "onClickAddCount");
        clickLeft10.parameters [0].value = -10;
        leftAddBtn10.onClick.Add(clickLeft10);

        EventDelegate clickRight10 = new EventDelegate();
        clickRight10.Set(this, "onClickAddCount");
        clickRight10.parameters [0].value = 10;
        rightAddBtn10.onClick.Add(clickRight10);

        EventDelegate pressLeft = new EventDelegate();
        pressLeft.Set(this, "onPressAddCount");
        pressLeft.parameters [0].value = -1;
        leftAddBtn.onPress.Add(pressLeft);

        EventDelegate pressRight = new EventDelegate();
        pressRight.Set(this, "onPressAddCount");
        pressRight.parameters [0].value = 1;
        rightAddBtn.onPress.Add(pressRight);

        EventDelegate pressLeft10 = new EventDelegate();
        pressLeft10.Set(this, "onPressAddCount");
        pressLeft10.parameters [0].value = -10;
        leftAddBtn10.onPress.Add(pressLeft10);

        EventDelegate pressRight10 = new EventDelegate();
        pressRight10.Set(this, "onPressAddCount");
        pressRight10.parameters [0].value = 10;
        rightAddBtn10.onPress.Add(pressRight10);

        EventDelegate releaseLeft = new EventDelegate();
        releaseLeft.Set(this, "onReleaseAddCount");
        leftAddBtn.onRelease.Add(releaseLeft);

        EventDelegate releaseRight = new EventDelegate();
        releaseRight.Set(this, "onReleaseAddCount");
        rightAddBtn.onRelease.Add(releaseRight);

        EventDelegate releaseLeft10 = new EventDelegate();
        releaseLeft10.Set(this, "onReleaseAddCount");
        leftAddBtn10.onRelease.Add(releaseLeft10);

        EventDelegate releaseRight10 = new EventDelegate();
        releaseRight10.Set(this, "onReleaseAddCount");
        rightAddBtn10.onRelease.Add(releaseRight10);
    }

    private void onClickSell()
    {
        if(sellCallback != null)
            sellCallback(_userItem);
    }

    private void onClickAddCount(int value)
    {
        addCount = value;
        setCountLabel();
    }

    private void onPressAddCount(int value)
    {
        addCount = value;
        // Started by name so that StopCoroutine with the same name in onReleaseAddCount can stop
        // it; Unity stops a coroutine by name only when it was started by name.
        StartCoroutine("addCountProcess");
    }

    private void onReleaseAddCount()
    {
        StopCoroutine("addCountProcess");
        addCount = 0;
    }

    IEnumerator addCountProcess()
    {
        // Repeat waits shrink by 0.2 s each time down to a 0.1 s floor: 0.6, 0.4, about 0.2, then
        // 0.1 s for as long as the button is held.
        float delay = 3.0f / 5.0f;

        while(true)
        {
            yield return new WaitForSeconds(delay);
            delay = delay - (2.0f / 10.0f) > 0.1f ? delay - (2.0f / 10.0f) : 0.1f;
            setCountLabel();
        }
    }

    private void setCountLabel()
    {
        // Positive steps cap at the held amount and negative steps floor at 0, e.g. 7 held and
        // count 3, +10 gives 7 and -10 then gives 0.
        if(addCount > 0)
            sellCount = Mathf.Min(sellCount + addCount, maxCount);
        else if(addCount < 0)
            sellCount = Math.Max(sellCount + addCount, 0);
        
        // The "#,#" format prints nothing for zero, so zero uses plain ToString; 1234 prints as
        // 1,234.
        sellCountLabel.text = sellCount != 0 ? sellCount.ToString("#,#") : sellCount.ToString();
        goldPrice.setPrice(_userItem.ProductSellPrice * sellCount, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);

        // Writes back into the dictionary shared with the parent view, which sellItem reads as the
        // amount to sell.
        _savedCountData [_userItem] = sellCount;
    }
}
