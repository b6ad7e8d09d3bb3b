using System;
using UnityEngine;

/// <summary>
/// A message with a title: with one OK button (setMessage), or OK and cancel with their callbacks.
/// Each button closes the popup before its callback runs, so a callback may show a new message.
/// </summary>
public class Popup_Message : PopupInstance<Popup_Message>
{
    public UILabel TitleLabel;
    public UILabel MessageLabel;
    public UIButton OkBtn;
    public UILabel OkLabel;
    public UIButton CancelBtn;
    public UILabel CancelLabel;

    Action _ConfirmCallback;
    Action _CancelCallback;

    static Popup_Message()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_Message";
    }

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickOk"));
        CancelBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    // A caller may scale the message (Area_Tip); the next one starts at full size again.
    protected override void UIUpdate()
    {
        base.UIUpdate();
        SetLocalScale(1f, 1f, 1f);
    }

    public void setMessage(string message, string title = null)
    {
        setPopup(message, title, null, null, null, null, false);
    }

    public void setTitle(string title)
    {
        TitleLabel.text = title;
    }

    /// <summary>
    /// OK and cancel, with their callbacks; null button texts keep the usual ones.
    /// </summary>
    public void setPopupConfirm(string message, Action confirmCallback, Action cancelCallback = null, string confirmText = null, string cancelText = null, string title = null)
    {
        setPopup(message, title, confirmCallback, cancelCallback, confirmText, cancelText, true);
    }

    /// <summary>
    /// One button, and the callback runs however the popup is closed.
    /// </summary>
    public void setPopupCancel(string message, Action cancelCallback, string buttonText, string title)
    {
        setPopup(message, title, cancelCallback, cancelCallback, buttonText, null, false);
    }

    void setPopup(string message, string title, Action confirmCallback, Action cancelCallback, string confirmText, string cancelText, bool IsCancel)
    {
        MessageLabel.text = message;
        TitleLabel.text = string.IsNullOrEmpty(title) ? SingleInstance<StringManager>.Instance.getString("Notice") : title;
        OkLabel.text = confirmText ?? SingleInstance<StringManager>.Instance.getString("Confirm");
        CancelLabel.text = cancelText ?? SingleInstance<StringManager>.Instance.getString("Cancel");
        _ConfirmCallback = confirmCallback;
        _CancelCallback = cancelCallback;
        CancelBtn.gameObject.SetActive(IsCancel);
        OkBtn.transform.localPosition = new Vector3(IsCancel ? 130f : 0f, OkBtn.transform.localPosition.y, 0f);
    }

    void onClickOk()
    {
        Close(_ConfirmCallback);
    }

    protected override void onClickExit()
    {
        Close(_CancelCallback);
    }

    void Close(Action callback)
    {
        _ConfirmCallback = _CancelCallback = null;
        base.onClickExit();
        if (callback != null)
            callback();
    }
}
