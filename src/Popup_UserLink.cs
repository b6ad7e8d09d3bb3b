using System;
using SimpleJSON;

/// <summary>
/// In the settings: the platform account to link already has a game account (its nick name and level,
/// by position in userInfo); confirm goes on to switch to it.
/// </summary>
public class Popup_UserLink : PopupInstance<Popup_UserLink>
{
    public UILabel MessageLabel;
    public UIButton OkBtn;
    public UIButton CancelBtn;

    Action _ConfirmCallback;
    Action _CancelCallback;

    static Popup_UserLink()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_UserLink";
    }

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickOk"));
        CancelBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    public void setUserLink(JSONNode userInfo, Action confirmCallback, Action cancelCallback)
    {
        MessageLabel.text = string.Format(SingleInstance<StringManager>.Instance.getString("UserLinkMessage"), userInfo[0].Value, userInfo[1].AsInt);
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
