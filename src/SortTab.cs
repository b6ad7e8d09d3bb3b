using System;
using UnityEngine;

/// <summary>
/// A sort selector: a button with the chosen sort's name that opens the list of sorts; choosing one
/// (and giving the sorts, for the one already chosen) closes the list and runs its callback. The list shows ViewCellCount sorts per column.
/// </summary>
public class SortTab : Common_Cached
{
    public UIButton SelectBtn;
    public UILabel SelectLabel;
    public GameObject ListObj;
    public float CellWidth = 200f;
    public float CellHeight = 60f;

    public class SortData
    {
        public readonly string Name;
        public readonly Action Callback;

        public SortData(string name, Action callback)
        {
            Name = name;
            Callback = callback;
        }
    }

    SortData[] Datas;
    int _SelectedIndex;

    public int SelectedIndex
    {
        get { return _SelectedIndex; }
    }

    int _ViewCellCount = 5;

    public int ViewCellCount
    {
        get { return _ViewCellCount; }
        set { _ViewCellCount = value; }
    }

    void Awake()
    {
        SelectBtn.onClick.Add(new EventDelegate(this, "onClickSelect"));
        Hide();
    }

    public void AddSortData(SortData[] datas)
    {
        Datas = datas;
        for (int i = 0; i < datas.Length; ++i)
        {
            GameObject go = new GameObject("Sort" + i);
            go.transform.parent = ListObj.transform;
            go.transform.localPosition = new Vector3(CellWidth * (i / ViewCellCount), -CellHeight * (i % ViewCellCount), 0f);
            go.AddComponent<UILabel>().text = datas[i].Name;
            EventDelegate ed = new EventDelegate(this, "onClickSort");
            ed.parameters[0].value = i;
            go.AddComponent<UIButton>().onClick.Add(ed);
        }
        // The chosen sort applies to what is shown from now on.
        onClickSort(_SelectedIndex);
    }

    public void Hide()
    {
        ListObj.SetActive(false);
    }

    void onClickSelect()
    {
        ListObj.SetActive(!ListObj.activeSelf);
    }

    void onClickSort(int index)
    {
        _SelectedIndex = index;
        SelectLabel.text = Datas[index].Name;
        Hide();
        if (Datas[index].Callback != null)
            Datas[index].Callback();
    }
}
