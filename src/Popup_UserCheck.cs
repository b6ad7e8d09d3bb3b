using System;
using SimpleJSON;

/// <summary>
/// At login: the game account found for the platform account (its nick name and level, by position in
/// userInfo), to go on with it or cancel.
/// </summary>
public class Popup_UserCheck : Popup_UserAccount<Popup_UserCheck>
{
    public UILabel TitleLabel;

    static Popup_UserCheck()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Scene/IntroScene/Popup_UserCheck";
    }

    public void setUserCheck(JSONNode userInfo, Action confirmCallback, Action cancelCallback)
    {
        // A platform account without a game yet gets a new one when it logs in.
        StringManager strings = SingleInstance<StringManager>.Instance;
        TitleLabel.text = strings.getString("UserCheckTitle");
        setAccount(userInfo == null ? strings.getString("UserCheckNewMessage")
            : string.Format(strings.getString("UserCheckMessage"), userInfo[0].Value, userInfo[1].AsInt), confirmCallback, cancelCallback);
    }
}
