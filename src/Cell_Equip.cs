using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "my equipment" page of Popup_Equip: the bag's equipment, lowest rarity first, in rows of
/// Cell_EquipSell (hovering one shows its options). The sell button opens Popup_EquipSell.
/// </summary>
public class Cell_Equip : Common_Init
{
    [SerializeField]
    UltimateScroll EquipScroll;
    [SerializeField]
    UIButton SellButton;

    List<Equip> EquipList;
    List<Cell_EquipSell> CellList;

    protected override void onInit()
    {
        base.onInit();
        SellButton.onClick.Add(new EventDelegate(this, "onClickSell"));
    }

    public void onUpdateView()
    {
        EquipList = new List<Equip>(MonoSingleInstance<AccountManager>.Instance.Player.Bag.EquipList);
        UserBag.EquipSort(UserBag.ENUM_EQUIP_SORT_TYPE.RARITY_LOW, EquipList);

        if (!EquipScroll.IsInit)
        {
            GameObject cellprefab = Resources.Load("Prefabs/UI/Popup/Popup_EquipSell/Cell_EquipSell") as GameObject;
            CellList = EquipScroll.setUltimateScroll<Cell_EquipSell>(cellprefab, getListCount, setListCell);
            // Nothing is sold from this page.
            for (int i = 0; i < CellList.Count; ++i)
                CellList[i].CheckBoxSprite.cachedGameObject.SetActive(false);
        }

        EquipScroll.ResetPosition();
        EquipScroll.CallNotiAllCell();
    }

    /// <summary>
    /// Drops the list: every row hides, and so does a tooltip still shown.
    /// </summary>
    public void ClearView()
    {
        EquipList = null;
        if (EquipScroll.IsInit)
            EquipScroll.CallNotiAllCell();
        PopupInstance<Popup_EquipToolTip>.Hide();
    }

    int getListCount()
    {
        return EquipList != null ? EquipList.Count : 0;
    }

    void setListCell(int CellIndex, int index)
    {
        CellList[CellIndex].UserEquip = EquipList[index];
    }

    void onClickSell()
    {
        PopupInstance<Popup_EquipSell>.Show();
    }
}
