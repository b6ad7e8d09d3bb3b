using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PopupInstance<T> : Common_Init
{
    protected static bool _IsBg;
    protected static bool _IsBgExit;
    protected static bool _IsPreventTouch;
    protected static string _PopupName;
    public Action exitCallback;
    public static void Hide() { throw new System.NotImplementedException("popup framework"); }
    protected void HideUI() { throw new System.NotImplementedException("popup framework"); }
    public static bool IsActive { get; set; }
    protected virtual void onClickExit() { }
    protected virtual void PlayPopupSound() { }
    public virtual Vector3 PopupPos { get; set; }
    protected PopupScript popupScript { get; set; }
    protected void setBackGround() { throw new System.NotImplementedException("popup framework"); }
    protected void setQuestBeginer() { throw new System.NotImplementedException("popup framework"); }
    public static T Show() { throw new System.NotImplementedException("popup framework"); }
    protected virtual void UIUpdate() { }
    protected virtual void updatePopup() { }
}
