using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class SortTab : Common_Cached
{
    public void AddSortData(SortTab.SortData[] datas) { throw new System.NotImplementedException("popup framework"); }
    public void Hide() { throw new System.NotImplementedException("popup framework"); }
    public int SelectedIndex { get; set; }
    public int ViewCellCount { get; set; }

    public class SortData
    {
        public SortData(string name, Action callback) { }
    }
}
