using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PopupManager : SingleInstance<PopupManager>
{
    public Popup_Confirm ConfirmPopup { get; set; }
    public bool ExitFocusPopup() { throw new System.NotImplementedException("popup framework"); }
    public Vector2 ScreenSize { get; set; }
}
