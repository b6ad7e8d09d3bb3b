using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PopupScript
{
    public void AddGlobalNavi(string title, GlobalNavigation.ENUM_NAVI_TYPE naviType, bool flag, params Item.ENUM_ITEM_BUY_TYPE[] showTypes) { throw new System.NotImplementedException("popup framework"); }
}
