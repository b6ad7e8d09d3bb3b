/*
 * An NGUI list cell that shows one piece of equipment for the sell screen, with a check box
 * marking whether it is picked for sale. Setting UserEquip redraws the icon, rarity frame, name,
 * creature-type icon, upgrade text and rarity stars. Setting IsSell only swaps the check box
 * sprite. NGUI's tooltip event on the cell opens or hides an equip tooltip placed at the cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cell_EquipSell : Common_Init
{
    public UIButton button;
    public UISprite EquipBg;    //-- 장비 테두리
    public UISprite EquipIconSprite;    //-- 장비 아이콘
    public UISprite CheckBoxSprite; //-- 체크 박스

    public UILabel EquipNameLabel;  //-- 장비 이름
    public UISprite EquipTypeIcon;  //-- 장비 타입 아이콘 
    public UILabel EquipUpgradeLabel;   //-- 장비 강화 수치
    public UIGrid GradeGrid;    //-- 장비 별급

    /// <summary>
    /// Built once, the first time a non-null equip is assigned, and reused for every later equip
    /// shown in this cell.
    /// </summary>
    List<UISprite> GradeStars;

    static string CheckOnString = "btn_check_on"; //-- 체크 표시
    static string CheckOffString = "btn_check_off";   //-- 체크 비표시

    //---------------------------------------------------------------
    bool _IsSell;
    Equip _UserEquip;

    public bool IsSell
    {
        get { return _IsSell; }
        set
        {
            _IsSell = value;
            // Only the sprite changes here; the owning popup keeps its own selection list in step
            // with this flag.
            CheckBoxSprite.spriteName = IsSell == false ? CheckOffString : CheckOnString;
        }
    }

    public Equip UserEquip
    {
        get { return _UserEquip; }
        set
        {
            _UserEquip = value;

            // With a null equip nothing is redrawn, so the widgets keep showing the previous
            // equip.
            if (UserEquip != null)
            {
                SingleInstance<GameManager>.Instance.setItemImage(EquipIconSprite, UserEquip, false);
                SingleInstance<GameManager>.Instance.setRarityBox(EquipBg, UserEquip);

                EquipNameLabel.text = UserEquip.ItemName;
                if (Creature.IsEqualType(UserEquip.EquipEnableCreatureType) == true)
                {
                    EquipTypeIcon.cachedGameObject.SetActive(true);
                    // Only the first allowed creature type picks the icon.
                    EquipTypeIcon.spriteName = Creature.getTypeSpriteNameWithType(UserEquip.EquipEnableCreatureType[0]);
                }

                else
                    EquipTypeIcon.cachedGameObject.SetActive(false);

                if (UserEquip.Upgrade > 0)
                {
                    EquipUpgradeLabel.cachedGameObject.SetActive(true);
                    EquipUpgradeLabel.text = CommonNew.StrBuilder.AppendFormat("{0} {1}",
                    SingleInstance<StringManager>.Instance.getString("Upgrade"), UserEquip.Upgrade).ToString();
                }

                else
                    EquipUpgradeLabel.cachedGameObject.SetActive(false);

                if (GradeStars == null)
                {
                    // Stars are drawn 20 above the depth of the nearest parent widget, so that
                    // with a parent at depth 5 they sit at 25, over the cell's own sprites.
                    UIWidget CellReference = NGUITools.FindInParents<UIWidget>(GradeGrid.cachedGameObject);
                    GradeStars = SingleInstance<GameManager>.Instance.InitRarityGrid(GradeGrid, 1.0f);
                    for (int i = 0; i < GradeStars.Count; ++i)
                    {
                        GradeStars[i].depth = CellReference.depth + 20;
                    }
                }

                for (int i = 0; i < GradeStars.Count; ++i)
                {
                    // Star i is lit while the rarity is above i, so rarity 3 lights stars 0 to 2
                    // and hides the rest.
                    if (UserEquip.ItemRarity > i)
                    {
                        GradeStars[i].cachedGameObject.SetActive(true);
                        SingleInstance<GameManager>.Instance.ChangeStar(GradeStars[i], UserEquip.ItemRarity);
                    }

                    else
                        GradeStars[i].cachedGameObject.SetActive(false);
                }

                // Re-lays out the grid after stars were switched on or off.
                GradeGrid.Reposition();
            }
        }
    }

    //------------------------------------------------
    void OnTooltip(bool show)
    {
        if (UserEquip == null)
            return;

        UICamera.IsShowTooltip = show;

        if (show == true)
        {
            // The cell's world position is turned into the UI camera's local space; the tooltip's
            // PopupPos setter then offsets it beside the cell.
            Vector3 PopupPos = UICamera.mainCamera.transform.InverseTransformPoint(cachedTransform.position);

            Popup_EquipToolTip popup = PopupInstance<Popup_EquipToolTip>.Show();
            // The equip is set before the position so the tooltip's background height is final
            // when its position is clamped.
            popup.TargetEquip = UserEquip;
            popup.PopupPos = PopupPos;
        }

        else
            PopupInstance<Popup_EquipToolTip>.Hide();
    }
}
