using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_Message : PopupInstance<Popup_Message>
{
    public void setMessage(string message, string title = null) { throw new System.NotImplementedException("popup framework"); }
    public void setPopupCancel(string message, Action confirmCallback, object arg2, object arg3) { throw new System.NotImplementedException("popup framework"); }
    public void setPopupConfirm(string message, Action confirmCallback, Action cancelCallback = null, object arg3 = null, object arg4 = null, string title = null) { throw new System.NotImplementedException("popup framework"); }
    public void setTitle(string title) { throw new System.NotImplementedException("popup framework"); }
}
