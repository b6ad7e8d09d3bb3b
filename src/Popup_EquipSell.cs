/*
 * A popup for selling equipment in bulk. UIUpdate calls InitCreatureSell, which takes the bag's
 * equip list sorted by rising rarity, clears the selection and fills a recycling scroll of
 * Cell_EquipSell through the getCreatureCount and setCreatureCell callbacks. Taps on cells or on
 * rarity buttons add or remove equips in SellList and move AllPrice by rarity times a per-rarity
 * price read from client data. Selling passes an optional rarity warning and a price confirm, then
 * sends the equip tags to the server. The response reloads the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class Popup_EquipSell : PopupInstance<Popup_EquipSell>
{
    public UltimateScroll CreatureScroll;																	// 장비 리스트
    public UIButton SellBtn;																				// 판매 버튼
    public CommonPrice Price;																				// 가격
    public UISprite BgSprite;

    //----------------------------------------------------------------------------------
    List<Equip> EquipList;                                                                    // 장비 원본 리스트
    List<Cell_EquipSell> CellList;                                                          // 장비 셀 리스트
    /// <summary>
    /// Holds the same equip objects as EquipList; membership is tested with Contains.
    /// </summary>
    List<Equip> SellList;                                                                     // 판매할 장비
    List<Cell_CreatureSellRarity> RarityCheckList;                                          // 레어리티 체크 버튼
    /// <summary>
    /// Running gold total, kept equal to the sum over SellList only because every add or remove
    /// goes through setPriceEquip.
    /// </summary>
    int AllPrice = 0;                                                                       // 총합 
    /// <summary>
    /// Gold paid per rarity step; multiplied by rarity in setPriceEquip.
    /// </summary>
    int RarityPerPrice = 0;                                                                 // 레어리티당 판매가
    //----------------------------------------------------------------------------------
    static Popup_EquipSell()
    {
        _IsBg = false;
        _IsBgExit = false;
        _IsPreventTouch = true;

        _PopupName = "Prefabs/UI/Popup/Popup_EquipSell/Popup_EquipSell";
    }
    //----------------------------------------------------------------------------------
    protected override void onInit()
    {
        base.onInit();

        SellList = new List<Equip>();
        RarityCheckList = new List<Cell_CreatureSellRarity>();

        EventDelegate SellEvent = new EventDelegate();          // 판매 버튼
        SellEvent.Set(this, "onClickSell");
        SellBtn.onClick.Add(SellEvent);


        GameObject RarityPrefab = Resources.Load("Prefabs/UI/Popup/Popup_CreatureSell/Cell_CreatureSellRarity") as GameObject;
        // Five rarity buttons for rarities 1 to 5, at x = -600, -450, -300, -150 and 0, all at y
        // 277.
        for (int i = 0; i < 5; ++i)
        {
            Cell_CreatureSellRarity RarityCheck = NGUITools.AddChild(BgSprite.cachedGameObject, RarityPrefab).GetComponent<Cell_CreatureSellRarity>();
            RarityCheck.cachedTransform.localPosition = new Vector3(-600 + i * 150, 277, 0);
            RarityCheck.Rarity = i + 1;
            RarityCheckList.Add(RarityCheck);
        }

        // int.Parse throws if this client data value is not a whole number.
        RarityPerPrice = int.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("RaritySellPrice"));
    }
    //----------------------------------------------------------------------------------
    protected override void onStart()
    {
        base.onStart();

        // 레어리티 체크 이벤트
        for (int i = 0; i < RarityCheckList.Count; ++i)
        {
            EventDelegate RarityEvent = new EventDelegate();
            RarityEvent.Set(this, "onClickRarity");
            // Each delegate is bound to its own button, so onClickRarity receives the pressed
            // rarity cell.
            RarityEvent.parameters[0].value = RarityCheckList[i];
            RarityCheckList[i].Button.onClick.Add(RarityEvent);
        }
    }
    //----------------------------------------------------------------------------------
    protected override void UIUpdate()
    {
        base.UIUpdate();

        popupScript.AddGlobalNavi(
            SingleInstance<StringManager>.Instance.getString("EquipSellTitle"),                     // 판매
            GlobalNavigation.ENUM_NAVI_TYPE.TEXT, true, new Item.ENUM_ITEM_BUY_TYPE[] { Item.ENUM_ITEM_BUY_TYPE.GOLD, Item.ENUM_ITEM_BUY_TYPE.CASH });       //  골드, 캐시

        setBackGround();

        InitCreatureSell();
        HideUI();
    }
    //----------------------------------------------------------------------------------
    void InitCreatureSell()
    {
        // This is a reference to the bag's own list, not a copy.
        EquipList = MonoSingleInstance<AccountManager>.Instance.Player.Bag.EquipList;

        UserBag.EquipSort(UserBag.ENUM_EQUIP_SORT_TYPE.RARITY_LOW, EquipList);  // 낮은 레어리티 순

        // The selection is cleared before the list is drawn so every cell draws unchecked.
        SellList.Clear();

        setCreatureList();

        AllPrice = 0;
        Price.setPrice(AllPrice, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);

        for (int i = 0; i < RarityCheckList.Count; ++i)
            RarityCheckList[i].IsSelect = false;
    }
    //------------------------------------------------
    void setCreatureCell(int CellIndex, int index)      // 장비 셀 세팅
    {
        // CellIndex is the recycled cell slot and index is the data position; the check state
        // comes from SellList on every redraw so reused cells stay correct.
        CellList[CellIndex].UserEquip = EquipList[index];
        CellList[CellIndex].IsSell = SellList.Contains(EquipList[index]);
    }
    //------------------------------------------------
    int getCreatureCount()                              // 장비 셀 개수
    {
        if (EquipList != null)
            return EquipList.Count;

        return 0;
    }
    //------------------------------------------------
    void setCreatureList(bool IsReposition = true)      // 장비 리스트 출력
    {
        // Cells and their click delegates are set up only once. Each delegate passes the cell
        // object, so onClickCell reads the equip the cell shows when tapped.
        if (CreatureScroll.IsInit == false)
        {
            GameObject cellprefab = Resources.Load("Prefabs/UI/Popup/Popup_EquipSell/Cell_EquipSell") as GameObject;

            CellList = CreatureScroll.setUltimateScroll<Cell_EquipSell>(cellprefab, getCreatureCount, setCreatureCell);

            for (int i = 0; i < CellList.Count; ++i)
            {
                EventDelegate CreatureClickCell = new EventDelegate();		// 셀 선택
                CreatureClickCell.Set(this, "onClickCell");
                CreatureClickCell.parameters[0].value = CellList[i];
                CellList[i].button.onClick.Add(CreatureClickCell);
            }
        }

        // Rarity toggles pass false so the scroll keeps its place.
        if (IsReposition == true)
            CreatureScroll.ResetPosition();


        // Redraws every cell so check boxes follow SellList.
        CreatureScroll.CallNotiAllCell();
    }

    void onClickCell(Cell_EquipSell cell)
    {
        // The flag is flipped first, and its new value decides whether the equip joins or leaves
        // the list and the total.
        cell.IsSell = !cell.IsSell;

        if (cell.IsSell == true)
        {
            SellList.Add(cell.UserEquip);
            setPriceEquip(cell.UserEquip, true);
        }

        else
        {
            SellList.Remove(cell.UserEquip);
            setPriceEquip(cell.UserEquip, false);
        }
    }

    // 판매
    void onClickSell()
    {
        if (SellList.Count > 0)
        {
            int WarningRarity = 4;
            // 만약 판매 경고 레어리티 제작물 판매시 판매 경고
            if (SellList.Find(target => target.ItemRarity >= WarningRarity) != null)
            {
                PopupInstance<Popup_Message>.Show().setPopupConfirm(
                                            CommonNew.StrBuilder.AppendFormat(
                                            SingleInstance<StringManager>.Instance.getString("ConfirmSellWarningEquip"), WarningRarity).ToString(),
                                            ConfirmSell);
            }

            else
                ConfirmSell();
        }
    }

    void ConfirmSell()
    {
        // Shows the current total and currency from Price; RequestCreatureSell runs only on
        // confirm.
        PopupInstance<Popup_Confirm>.Show().setPopupConfirmPrice(string.Empty, Color.white, 
                                                                SingleInstance<StringManager>.Instance.getString("ConfirmSellEquip"),
                                                                SingleInstance<StringManager>.Instance.getString("Sell"),               // 판매하기
                                                                RequestCreatureSell, Price._type, Price._price);
    }

    void RequestCreatureSell()
    {
        JSONArray jsonarr = new JSONArray();

        for (int i = 0; i < SellList.Count; ++i)
        {
            // Equips go as a bare array of tags with no amounts.
            jsonarr.Add(new JSONData(SellList[i].EquipTag));
        }

        Dictionary<string, string> param = new Dictionary<string, string>();

        param.Add("item_no", jsonarr.ToString());       // 판매할 장비
        // The type comes from the first selected equip, which exists because onClickSell only goes
        // on with a non-empty list.
        param.Add("item_type", SellList[0].ProductTypeString);       // 판매할 장비 타입

        SingleInstance<NetworkManager>.Instance.requestApi("game_shop/item_sell_shop.php", param, ResponseCreatureSell);
    }

    void ResponseCreatureSell(JSONNode data)
    {
        SingleInstance<SoundManager>.Instance.playEffect("Sound_Common", "effect_pay_money", false);
        // The response body is not read; reloading clears the selection, the total and the rarity
        // buttons.
        InitCreatureSell();
    }

    // 레어리티 버튼을 눌렀을 때
    void onClickRarity(Cell_CreatureSellRarity cell)
    {
        // Selecting a rarity adds every unselected equip of it. Clearing it removes every chosen
        // equip of that rarity, including ones tapped one by one.
        cell.IsSelect = !cell.IsSelect;

        if (cell.IsSelect == true)
        {
            for (int i = 0; i < EquipList.Count; ++i)
            {
                // The Contains check keeps an equip already tapped from being counted twice.
                if (EquipList[i].ItemRarity == cell.Rarity && SellList.Contains(EquipList[i]) == false)
                {
                    setPriceEquip(EquipList[i], true);
                    SellList.Add(EquipList[i]);
                }
            }
        }

        else
        {
            // The list is walked backwards so removals do not skip entries.
            for (int i = SellList.Count - 1; i >= 0; --i)
            {
                if (SellList[i].ItemRarity == cell.Rarity)
                {
                    setPriceEquip(SellList[i], false);
                    SellList.Remove(SellList[i]);
                }
            }
        }

        setCreatureList(false);
    }

    void setPriceEquip(Equip equip, bool IsAdd)
    {
        // The price is rarity times RarityPerPrice. With 100 per rarity, a rarity 3 equip adds 300
        // and removing it subtracts 300.
        if (IsAdd == true)
            AllPrice += equip.ItemRarity * RarityPerPrice;

        else
            AllPrice -= equip.ItemRarity * RarityPerPrice;

        Price.setPrice(AllPrice, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);
    }
}
