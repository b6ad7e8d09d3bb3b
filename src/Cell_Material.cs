/*
 * Shows one sellable material in a list and lets the player pick how many to sell with four arrow
 * buttons, then shows the gold total. The chosen count lives on the bound list entry
 * (SelectedCnt), not in the cell, so it stays with that entry when the cell is rebound to another
 * one. Pressing an arrow applies one step at once, and Update keeps repeating that step while the
 * arrow stays pressed; a release or a new SetCell stops the repeat. UpdatedPrice must follow every
 * count change so the label and the price agree with SelectedCnt.
 */
using UnityEngine;

public class Cell_Material : CellBase<MaterialListCtrl.Item_Material>
{
    public enum E_ARROWDIR
    {
        LEFT,
        DLEFT,
        RIGHT,
        DRIGHT,
        END
    }


    private Cell_ItemDefaultInfo EquipInfo;

    public UILabel L_itemName;

    public UILabel L_haveCntStr;
    public UILabel L_haveCntNum;
    public UILabel L_MaterialSelectNum;
    
    public UILabel L_SellPrice_Material;
    public UILabel L_SellPrice_Gold;

    public UIButton btnSell;

    #region COMMON_PRICE
    public CommonPrice MaterialPrice;
    #endregion

    public UIEventTrigger[] btnSellAdd;

    public MaterialListCtrl.Item_Material celltem;

    /// <summary>
    /// END means no arrow is held; Update repeats a step only while this holds another value.
    /// </summary>
    private E_ARROWDIR E_CurrentArrowDirPressed = E_ARROWDIR.END;
    public float fTimeBtnExcuteWait = 0.2f;
    
    
    /// <summary>
    /// Keeps the " :" suffix from being appended again each time a reused cell is bound.
    /// </summary>
    private bool bMakedStr = false;

    private float fAccTime = 0.0f;

    /// <summary>
    /// 아이템 현재 판매 가격
    /// </summary>
    private int iPrice;

    protected override void onInit()
    {
        base.onInit();

        UnityEngine.GameObject prefab = Resources.Load("Prefabs/UI/Common/Cell_ItemDefault") as UnityEngine.GameObject;
        EquipInfo = NGUITools.AddChild(cachedGameObject, prefab).GetComponent<Cell_ItemDefaultInfo>();

        EquipInfo.cachedTransform.localPosition = new UnityEngine.Vector3(-550f, 0, 0);

        L_MaterialSelectNum.text = "0";

        // Index i follows the enum order, so btnSellAdd must hold the LEFT, DLEFT, RIGHT and
        // DRIGHT buttons in that order in its first four slots; the press delegate passes the
        // direction as BtnArrowClicked's only argument, and every release goes to btnRelease.
        for (int i = (int)E_ARROWDIR.LEFT; i < (int)E_ARROWDIR.END; ++i)
        {
            var eventDel = new EventDelegate();
            eventDel.Set(this, "BtnArrowClicked");
            eventDel.parameters[0].value = (E_ARROWDIR)i;

            btnSellAdd[i].onPress.Add(eventDel);

            eventDel = new EventDelegate();
            eventDel.Set(this, "btnRelease");
            
            btnSellAdd[i].onRelease.Add(eventDel);
        }

        MaterialPrice.setPrice(0, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);
        MaterialPrice.SetIconSize(30,30);
    }

    public override void SetCell(MaterialListCtrl.Item_Material _item)
    {
        // Stops any repeat still running from the previous binding so it cannot change the new
        // entry's count.
        btnRelease();
        
        celltem = _item;

        if (!bMakedStr)
        {
            bMakedStr = true;
            L_haveCntStr.text = CommonNew.StrBuilder.AppendFormat("{0} :", L_haveCntStr.text).ToString();
            L_haveCntStr.color = new Color(0.5f, 1.0f, 0);
        }
       

        EquipInfo.SetMaterialItemUserObj(_item.item);
        L_itemName.text = _item.item.ItemName;
        L_haveCntNum.text = CommonNew.StrBuilder.AppendFormat(SingleInstance<StringManager>.Instance.getString("ItemCountValue"), _item.item.ItemAmount).ToString();

        // The unit price is cached here; UpdatedPrice and GetAllPrice multiply it by the current
        // count.
        iPrice = _item.item.ProductSellPrice;

        UpdatedPrice();
    }

    private void UpdatedPrice()
    {
        L_MaterialSelectNum.text = celltem.SelectedCnt.ToString();
        
        MaterialPrice.setPrice(iPrice * celltem.SelectedCnt, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);
    }

    public void BtnArrowClicked(E_ARROWDIR eArrowDir)
    {
        this.E_CurrentArrowDirPressed = eArrowDir;

        switch (eArrowDir)
        {
            case E_ARROWDIR.LEFT:
                {
                    OverLeftCheck(1);
                }
                break;
            case E_ARROWDIR.DLEFT:
                {
                    OverLeftCheck(10);
                }
                break;
            case E_ARROWDIR.RIGHT:
                {
                    OverRightCheck(1);
                }
                break;
            case E_ARROWDIR.DRIGHT:
                {
                    OverRightCheck(10);
                }
                break;
        }

        UpdatedPrice();
    }

    /// <summary>
    /// Left steps wrap: at 0 the count jumps to the full held amount, otherwise it drops by iNum
    /// and stops at 0, e.g. 5 held and count 3, DLEFT gives 0, and another DLEFT gives 5.
    /// </summary>
    private void OverLeftCheck(int iNum)
    {
        if (celltem.SelectedCnt == 0)
        {
            celltem.SelectedCnt = celltem.item.ItemAmount;
        }
        else
        {
            celltem.SelectedCnt -= iNum;
            if (0 > celltem.SelectedCnt)
            {
                celltem.SelectedCnt = 0;
            }
        }
    }

    /// <summary>
    /// Right steps mirror the left: at the full amount the count wraps to 0, otherwise it rises by
    /// iNum and is capped, e.g. 25 held and count 18, DRIGHT gives 25, and the next DRIGHT gives 0.
    /// </summary>
    private void OverRightCheck(int iNum)
    {
        if (celltem.SelectedCnt == celltem.item.ItemAmount)
        {
            celltem.SelectedCnt = 0;
        }
        else
        {
            celltem.SelectedCnt += iNum;
            if (celltem.item.ItemAmount < celltem.SelectedCnt)
            {
                celltem.SelectedCnt = celltem.item.ItemAmount;
            }
        }
    }

    /// <summary>
    /// mouse버튼이 눌렸을 때 일정시간이후에 버튼이벤트가 연속작동함
    /// </summary>
    void Update()
    {
        if (this.E_CurrentArrowDirPressed != E_ARROWDIR.END)
        {
            fAccTime += Time.deltaTime;

            // With the default 0.2 wait, a held arrow steps about five times a second after the
            // first press step, since fAccTime restarts from 0 after each repeat.
            if (fAccTime > fTimeBtnExcuteWait)
            {
                BtnArrowClicked(this.E_CurrentArrowDirPressed);
                fAccTime = 0;
            }
        }
    }
    private void btnRelease()
    {
        fAccTime = 0;
        this.E_CurrentArrowDirPressed = E_ARROWDIR.END;
    }

    /// <summary>
    /// 해당 재료가 다 팔렸는가? 
    /// </summary>
    public bool IsSelledItemAll()
    {
        // Clears the selection and refreshes the display before reporting, so callers get a reset
        // cell whatever the result.
        celltem.SelectedCnt = 0;
        UpdatedPrice();

        if (this.Item.ItemAmount == 0)
        {
            return true;
        }

        return false;
    }

    public int GetAllPrice()
    {
        return iPrice * celltem.SelectedCnt;
    }

    public Item Item
    {
        get
        {
            return celltem.item;
        }
    }
}
