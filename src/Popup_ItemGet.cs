/*
 * Lays the received items out in a grid of reused cells: setGetList grows the cell list to fit and
 * then shows one cell per item and hides the rest, and ShowReward sets the title. The static
 * constructor sets this popup type's PopupInstance flags and prefab path, and onInit wires the OK
 * button to onClickExit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items received, five to a row under a title. Closing it runs exitCallback.
/// </summary>
public class Popup_ItemGet : PopupInstance<Popup_ItemGet>
{
    public UILabel TitleLabel;
    public GameObject ItemGrid;
    public UIButton OkBtn;

    List<Cell_ItemDefaultInfo> Cells = new List<Cell_ItemDefaultInfo>();

    static Popup_ItemGet()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_ItemGet";
    }

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    public void setGetList(List<CommonObj> getList)
    {
        GameObject prefab = Resources.Load("Prefabs/UI/Common/Cell_ItemDefault") as GameObject;
        while (Cells.Count < getList.Count)
        {
            GameObject go = (GameObject)Instantiate(prefab);
            go.transform.parent = ItemGrid.transform;
            // Cell n goes to column n % 5 and row n / 5, with columns centred on zero: cell 7
            // lands at x = 120 * (2 - 2) = 0 and y = -120.
            go.transform.localPosition = new Vector3(120f * (Cells.Count % 5 - 2), -120f * (Cells.Count / 5), 0f);
            Cells.Add(go.GetComponent<Cell_ItemDefaultInfo>());
        }
        for (int i = 0; i < Cells.Count; ++i)
        {
            Cells[i].cachedGameObject.SetActive(i < getList.Count);
            if (i < getList.Count)
                Cells[i].UserObj = getList[i];
        }
    }

    public void ShowReward(string title, bool flag)
    {
        TitleLabel.text = title;
    }
}
