using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_UserLink : PopupInstance<Popup_UserLink>
{
    public void setUserLink(JSONNode userInfo, Action confirmCallback, Action cancelCallback) { throw new System.NotImplementedException("popup framework"); }
}
