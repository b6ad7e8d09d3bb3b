using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The making page of Popup_Equip: what can be made of makeType, from the client data's EquipMake
/// lists ({"WEAPON": [item no, ...], ...}), one row each with the item's icon and name.
/// </summary>
public class Cell_EquipMake : Common_Init
{
    [SerializeField]
    UIGrid MakeGrid;

    List<GameObject> Rows = new List<GameObject>();

    public Equip.ENUM_EQUIP_TYPE makeType { get; set; }

    public void onUpdateView()
    {
        JSONNode list = JSON.Parse(SingleInstance<ClientDataManager>.Instance.getClientData("EquipMake"))[makeType.ToString()];
        GameObject prefab = Resources.Load("Prefabs/UI/Popup/Popup_Equip/Cell_EquipMakeItem") as GameObject;

        // Rows are made as needed and kept; those past the list hide.
        for (int i = Rows.Count; i < list.Count; ++i)
        {
            Rows.Add(NGUITools.AddChild(MakeGrid.cachedGameObject, prefab));
            Rows[i].name = prefab.name + i;
        }

        for (int i = 0; i < Rows.Count; ++i)
        {
            Rows[i].SetActive(i < list.Count);
            if (i < list.Count)
            {
                Item item = SingleInstance<GameManager>.Instance.makeItem(list[i].AsInt);
                Rows[i].GetComponent<Cell_ItemDefaultInfo>().SetMaterialItemUserObj(item);
                Rows[i].GetComponent<UILabel>().text = item.ItemName;
            }
        }

        MakeGrid.Reposition();
    }
}
