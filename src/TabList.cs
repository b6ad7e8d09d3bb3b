using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class TabList
{
    public TabList() { }
    public void AddTab(UIButton tab) { throw new System.NotImplementedException("popup framework"); }
    public int onClickEvent(UIButton tab) { throw new System.NotImplementedException("popup framework"); }
    public List<UIButton> Tabs { get; set; }
}
