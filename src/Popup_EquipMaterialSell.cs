/*
 * A popup for selling material items in bulk. UIUpdate calls InitCreatureSell, which takes the
 * bag's MATERIAL items sorted by rising rarity, clears the selection and fills a recycling scroll
 * through the getCreatureCount and setCreatureCell callbacks. Taps on a cell or on a rarity button
 * add or remove items in SellList, and setPriceEquip moves AllPrice with each change. The sell
 * button may first show a warning for rare items, then a price confirm. The confirm sends the tags
 * and amounts to the server, and the response reloads everything.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class Popup_EquipMaterialSell : PopupInstance<Popup_EquipMaterialSell>
{
    public UltimateScroll CreatureScroll;																	// 재료 리스트
    public UIButton SellBtn;																				// 판매 버튼
    public CommonPrice Price;																				// 가격
    public UISprite BgSprite;

    //----------------------------------------------------------------------------------
    List<Item> ItemList;                                                                    // 재료 원본 리스트
    List<Cell_EquipMaterialSell> CellList;                                                    // 재료 셀 리스트
    /// <summary>
    /// Holds the same item objects as ItemList; membership is tested with Contains.
    /// </summary>
    List<Item> SellList;                                                                    // 판매할 재료
    List<Cell_CreatureSellRarity> RarityCheckList;                                          // 레어리티 체크 버튼
    /// <summary>
    /// Running gold total, kept equal to the sum over SellList only because every add or remove
    /// goes through setPriceEquip.
    /// </summary>
    int AllPrice = 0;                                                                       // 총합 
    int RarityPerPrice = 0;                                                                 // 레어리티당 판매가
    //----------------------------------------------------------------------------------
    static Popup_EquipMaterialSell()
    {
        // These static base settings take effect before the first Show loads the prefab at
        // _PopupName.
        _IsBg = false;
        _IsBgExit = false;
        _IsPreventTouch = true;

        _PopupName = "Prefabs/UI/Popup/Popup_EquipMaterialSell/Popup_EquipMaterialSell";
    }
    //----------------------------------------------------------------------------------
    protected override void onInit()
    {
        base.onInit();

        SellList = new List<Item>();
        RarityCheckList = new List<Cell_CreatureSellRarity>();

        EventDelegate SellEvent = new EventDelegate();          // 판매 버튼
        SellEvent.Set(this, "onClickSell");
        SellBtn.onClick.Add(SellEvent);


        GameObject RarityPrefab = Resources.Load("Prefabs/UI/Popup/Popup_CreatureSell/Cell_CreatureSellRarity") as GameObject;
        // Six rarity buttons for rarities 1 to 6, placed at x = -600 + i * 150, so at -600, -450,
        // -300, -150, 0 and 150, all at y 277.
        for (int i = 0; i < 6; ++i)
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
            SingleInstance<StringManager>.Instance.getString("EquipMaterialSellTitle"),                     // 판매
            GlobalNavigation.ENUM_NAVI_TYPE.TEXT, true, new Item.ENUM_ITEM_BUY_TYPE[] { Item.ENUM_ITEM_BUY_TYPE.GOLD, Item.ENUM_ITEM_BUY_TYPE.CASH });       //  골드, 캐시

        setBackGround();

        InitCreatureSell();
        HideUI();
    }
    //----------------------------------------------------------------------------------
    void InitCreatureSell()
    {
        ItemList = MonoSingleInstance<AccountManager>.Instance.Player.Bag.MaterialList.FindAll(target => target.ItemType == Item.ENUM_ITEM_TYPE.MATERIAL);
        // List.Sort is not stable, so items of equal rarity may come out in any order.
        ItemList.Sort((x, y) => x.ItemRarity.CompareTo(y.ItemRarity));

        // The selection is cleared before the list is drawn so every cell draws unchecked.
        SellList.Clear();

        setCreatureList();

        AllPrice = 0;
        Price.setPrice(AllPrice, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);

        for (int i = 0; i < RarityCheckList.Count; ++i)
            RarityCheckList[i].IsSelect = false;
    }
    //------------------------------------------------
    void setCreatureCell(int CellIndex, int index)      // 재료 셀 세팅
    {
        // CellIndex is the recycled cell slot and index is the data position; the check state is
        // taken from SellList on every redraw so a reused cell never keeps a stale check.
        CellList[CellIndex].Material = ItemList[index];
        CellList[CellIndex].IsSell = SellList.Contains(ItemList[index]);
    }
    //------------------------------------------------
    int getCreatureCount()                              // 재료 셀 개수
    {
        if (ItemList != null)
            return ItemList.Count;

        return 0;
    }
    //------------------------------------------------
    void setCreatureList(bool IsReposition = true)      // 재료 리스트 출력
    {
        // Cells are created and their click delegates bound only once. Each delegate passes the
        // cell object itself, so onClickCell reads whatever item the cell shows at the time of the
        // tap.
        if (CreatureScroll.IsInit == false)
        {
            GameObject cellprefab = Resources.Load("Prefabs/UI/Popup/Popup_EquipMaterialSell/Cell_EquipMaterialSell") as GameObject;

            CellList = CreatureScroll.setUltimateScroll<Cell_EquipMaterialSell>(cellprefab, getCreatureCount, setCreatureCell);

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

    void onClickCell(Cell_EquipMaterialSell cell)
    {
        // The flag is flipped first, and its new value decides whether the item joins or leaves
        // the list and the total.
        cell.IsSell = !cell.IsSell;

        if (cell.IsSell == true)
        {
            SellList.Add(cell.Material);
            setPriceEquip(cell.Material, true);
        }

        else
        {
            SellList.Remove(cell.Material);
            setPriceEquip(cell.Material, false);
        }
    }

    // 판매
    void onClickSell()
    {
        // An empty selection does nothing.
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
        // Shows the current total and currency from Price; RequestCreatureSell runs only when the
        // player confirms.
        PopupInstance<Popup_Confirm>.Show().setPopupConfirmPrice(string.Empty, Color.white,
                                                                SingleInstance<StringManager>.Instance.getString("ConfirmSellEquip"),
                                                                SingleInstance<StringManager>.Instance.getString("Sell"),               // 판매하기
                                                                RequestCreatureSell, Price._type, Price._price);
    }

    void RequestCreatureSell()
    {
        JSONArray jsonarr = new JSONArray();

        JSONClass jsonmulticlass = new JSONClass();
        for (int i = 0; i < SellList.Count; ++i)
        {
            // Two payloads are built from the same tags: an array of tags, and an object mapping
            // each tag to its full stack amount, so each whole stack is sold.
            jsonmulticlass.Add(SellList[i].ProductTag(ENUM_PRODUCT_ACTION_TYPE.SELL).ToString(), SellList[i].ItemAmount.ToString());
            jsonarr.Add(SellList[i].ProductTag(ENUM_PRODUCT_ACTION_TYPE.SELL).ToString());
        }

        Dictionary<string, string> param = new Dictionary<string, string>();

        param.Add("item_no", jsonarr.ToString());       // 판매할 재료
        param.Add("item_multi_sell", jsonmulticlass.ToString());       // 판매할 재료별 수량
        // The type comes from the first selected item, which exists because onClickSell only goes
        // on with a non-empty list.
        param.Add("item_type", SellList[0].ProductTypeString);       // 판매할 재료 타입

        SingleInstance<NetworkManager>.Instance.requestApi("game_shop/item_sell_shop.php", param, ResponseCreatureSell);
    }

    void ResponseCreatureSell(JSONNode data)
    {
        SingleInstance<SoundManager>.Instance.playEffect("Sound_Common", "effect_pay_money", false);
        // The response body is not read; reloading from the bag also clears the selection, the
        // total and the rarity buttons.
        InitCreatureSell();
    }

    // 레어리티 버튼을 눌렀을 때
    void onClickRarity(Cell_CreatureSellRarity cell)
    {
        // Selecting a rarity adds every item of it that is not yet chosen. Clearing it removes
        // every chosen item of that rarity, including ones picked by tapping single cells.
        cell.IsSelect = !cell.IsSelect;

        if (cell.IsSelect == true)
        {
            for (int i = 0; i < ItemList.Count; ++i)
            {
                // The Contains check keeps an item already tapped from being added to the total
                // twice.
                if (ItemList[i].ItemRarity == cell.Rarity && SellList.Contains(ItemList[i]) == false)
                {
                    setPriceEquip(ItemList[i], true);
                    SellList.Add(ItemList[i]);
                }
            }
        }

        else
        {
            // The list is walked backwards so removing an entry does not skip the one after it.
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

    void setPriceEquip(Item item, bool IsAdd)
    {
        // Each item adds sell price times amount, so a price of 50 with an amount of 3 moves the
        // total by 150. Removal subtracts the same product.
        if (IsAdd == true)
            AllPrice += item.ProductSellPrice * item.ItemAmount;

        else
            AllPrice -= item.ProductSellPrice * item.ItemAmount;

        Price.setPrice(AllPrice, Item.ENUM_ITEM_BUY_TYPE.GOLD, false);
    }
}
