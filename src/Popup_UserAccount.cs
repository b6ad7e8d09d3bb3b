using System;

/// <summary>
/// The part Popup_UserCheck and Popup_UserLink share: a message about a game account, with a confirm
/// and a cancel that close the popup and then run their callbacks.
/// </summary>
public class Popup_UserAccount<T> : PopupInstance<T> where T : Popup_UserAccount<T>
{
    public UILabel MessageLabel;
    public UIButton OkBtn;
    public UIButton CancelBtn;

    Action _ConfirmCallback;
    Action _CancelCallback;

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickOk"));
        CancelBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    protected void setAccount(string message, Action confirmCallback, Action cancelCallback)
    {
        MessageLabel.text = message;
        _ConfirmCallback = confirmCallback;
        _CancelCallback = cancelCallback;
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
        base.onClickExit();
        if (callback != null)
            callback();
    }
}
