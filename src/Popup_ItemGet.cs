using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_ItemGet : PopupInstance<Popup_ItemGet>
{
    public void setGetList(List<CommonObj> getList) { throw new System.NotImplementedException("billing"); }
    public void ShowReward(string title, bool flag) { throw new System.NotImplementedException("billing"); }
}
