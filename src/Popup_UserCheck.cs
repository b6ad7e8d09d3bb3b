using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_UserCheck : PopupInstance<Popup_UserCheck>
{
    public void setUserCheck(JSONNode userInfo, Action confirmCallback, Action cancelCallback) { throw new System.NotImplementedException("popup framework"); }
}
