using System;
using SimpleJSON;

/// <summary>
/// At login: the game account found for the platform account (its nick name and level, by position in
/// userInfo), to go on with it or cancel.
/// </summary>
public class Popup_UserCheck : PopupInstance<Popup_UserCheck>
{
    public UILabel MessageLabel;
    public UIButton OkBtn;
    public UIButton CancelBtn;

    Action _ConfirmCallback;
    Action _CancelCallback;

    static Popup_UserCheck()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Scene/IntroScene/Popup_UserCheck";
    }

    protected override void onInit()
    {
        base.onInit();
        OkBtn.onClick.Add(new EventDelegate(this, "onClickOk"));
        CancelBtn.onClick.Add(new EventDelegate(this, "onClickExit"));
    }

    public void setUserCheck(JSONNode userInfo, Action confirmCallback, Action cancelCallback)
    {
        // A platform account without a game yet gets a new one when it logs in.
        if (userInfo == null)
            MessageLabel.text = SingleInstance<StringManager>.Instance.getString("UserCheckNewMessage");
        else
            MessageLabel.text = string.Format(SingleInstance<StringManager>.Instance.getString("UserCheckMessage"), userInfo[0].Value, userInfo[1].AsInt);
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
