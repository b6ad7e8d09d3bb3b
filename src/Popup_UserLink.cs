using System;
using SimpleJSON;

/// <summary>
/// In the settings: the platform account to link already has a game account (its nick name and level,
/// by position in userInfo); confirm goes on to switch to it.
/// </summary>
public class Popup_UserLink : Popup_UserAccount<Popup_UserLink>
{
    static Popup_UserLink()
    {
        _IsPreventTouch = true;
        _IsBg = true;
        _IsBgExit = false;
        _PopupName = "Prefabs/UI/Popup/Popup_UserLink";
    }

    public void setUserLink(JSONNode userInfo, Action confirmCallback, Action cancelCallback)
    {
        setAccount(string.Format(SingleInstance<StringManager>.Instance.getString("UserLinkMessage"), userInfo[0].Value, userInfo[1].AsInt),
            confirmCallback, cancelCallback);
    }
}
