/*
 * Handles signing the player in through the platform stored in GameManager.LoginType: it gets an
 * account id from a saved guest key, from Facebook, or from a token issued by the device game
 * platform, and then passes that id on. PlatformLogin is the direct path, and it hands the id
 * straight to AccountManager.RequestLogin. PlatformSwitch first asks for confirmation and lets the
 * user pick a platform, then runs PlatformLogin with IsDirect false; in that case the id is
 * checked by the server and shown in a confirmation popup before any login happens. Results arrive
 * through callbacks, so the fail callback and the IsDirect flag are kept in fields between the
 * steps. A failure shows a message, signs out and resets LoginType to NONE, and the stored
 * callback runs once that message closes.
 */
#region Header
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using SimpleJSON;
#endregion

/// ======================================================
/// <summary>
/// Cell_PlatformLogin
/// 각종 플랫폼 로그인 공통 클래스
/// </summary>
/// ======================================================
public class Cell_PlatformLogin : MonoBehaviour
{

    #region Private Methods
    /// <summary>
    /// Fail callback stored by PlatformSwitch or PlatformLogin so the later sign-in, token and
    /// user-check callbacks can still report failure; ResponseLoginFail runs it only when it is not
    /// null.
    /// </summary>
    System.Action _FailCallback = null;
    /// <summary>
    /// True sends the id straight to AccountManager; false routes it through the server user check
    /// first. Switch sets it false, and ConfirmCheck sets it back to true before logging in.
    /// </summary>
    bool _IsDirect = false;

    /// <summary>
    /// Id sent by the most recent RequestUserCheck.
    /// </summary>
    string _Id = string.Empty;
    #endregion

    #region Members
    /// <summary>
    /// Client data key under which a guest id is saved; the ALPHA develop type uses one key and
    /// every other type uses the other.
    /// </summary>
    static public string GuestKey
    {
        get
        {
            if (SingleInstance<GameManager>.Instance.DevelopType == GameManager.ENUM_DEVELOP_TYPE.ALPHA)
                return "GUEST_KEY";
            else
                return "DEV_GUEST_KEY";
        }
    }
    #endregion

    #region Global Methods
    /// <summary>
    /// Stores the fail callback, then asks the user to confirm; confirming opens the platform
    /// selector.
    /// </summary>
    public void PlatformSwitch(System.Action FailCallback)
    {
        _FailCallback = FailCallback;
        PopupInstance<Popup_Message>.Show().setPopupConfirm(SingleInstance<StringManager>.Instance.getString("UserPlatformMessage"), ()=> {
            selectLoginPlatform();
        }, 
            null, null, null, SingleInstance<StringManager>.Instance.getString("UserPlatformTitle"));
    }
    void selectLoginPlatform()
    {
        // The selector reports the chosen row index, and Switch maps that index to a platform.
        PopupInstance<Popup_SelectLoginPlatform>.Show().setData((int index) => { Switch(index); });
    }
    /// <summary>
    /// Index 0 selects ANDROID and 1 selects FACEBOOK; any other index leaves LoginType as it was.
    /// Every path then logs in with IsDirect false and the callback stored by PlatformSwitch, so
    /// the id goes through the server user check.
    /// </summary>
    void Switch(int index)
    {
        switch (index)
        {
            case 0:
                SingleInstance<GameManager>.Instance.LoginType = GameManager.ENUM_LOGIN_PLATFORM.ANDROID;
                break;
            case 1:
                SingleInstance<GameManager>.Instance.LoginType = GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK;
                break;
        }
        PlatformLogin(_FailCallback, false);
    }
    /// <summary>
    /// NONE fails at once, GUEST reads the saved id, FACEBOOK signs in and uses the Facebook user
    /// id, and every other type signs in to the game platform and then requests a token.
    /// Popup_Prevent blocks input while waiting; a success path or FailLogin hides it.
    /// </summary>
    public void PlatformLogin(System.Action FailCallback, bool IsDirect = true)
    {
        _IsDirect = IsDirect;
        _FailCallback = FailCallback;
        switch (SingleInstance<GameManager>.Instance.LoginType)
        {
            case GameManager.ENUM_LOGIN_PLATFORM.NONE:
                {
                    ResponseLoginFail();
                }
                break;
            case GameManager.ENUM_LOGIN_PLATFORM.GUEST:
                {
                    // A missing or empty saved guest id calls the fail callback directly, without
                    // the failure message.
                    string Id = SingleInstance<ClientDataManager>.Instance.getUserClientData(GuestKey);
                    if (string.IsNullOrEmpty(Id))
                        ResponseLoginFail();
                    else
                        ResponseLogin(Id);
                }
                break;
            case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
                {
                    PopupInstance<Popup_Prevent>.Show();
                    PLServiceManager.Facebook.signIn(
                        () => {
                            PopupInstance<Popup_Prevent>.Hide();
                            ResponseLogin(PLServiceManager.Facebook.UserId);
                        }, () => { FailLogin(); });
                }
                break;
            default:
                {
                    PopupInstance<Popup_Prevent>.Show();
                    // Sign-in success leads to a token request, and a null or empty token is
                    // treated as a failure just like a failed sign-in.
                    PLServiceManager.GamePlatformInstance.signIn(
                        () => {
                            PLServiceManager.GamePlatformInstance.LoginToken((Token) => {
                                if (!string.IsNullOrEmpty(Token))
                                {
                                    PopupInstance<Popup_Prevent>.Hide();
                                    // Only IOS and ANDROID forward the token. For other types the
                                    // popup is hidden and the token is dropped, with neither
                                    // success nor failure reported.
                                    switch (SingleInstance<GameManager>.Instance.LoginType)
                                    {
                                        case GameManager.ENUM_LOGIN_PLATFORM.IOS:
                                        case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
                                            ResponseLogin(Token);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                    FailLogin();
                            });
                        }, () => { FailLogin(); });
                }
                break;
        }
    }
    /// <summary>
    /// The direct path logs in with the id and the current LoginType, and a login failure comes
    /// back through FailLogin; otherwise the id goes to the server user check.
    /// </summary>
    void ResponseLogin(string Id)
    {
        if (_IsDirect)
            MonoSingleInstance<AccountManager>.Instance.RequestLogin(Id, SingleInstance<GameManager>.Instance.LoginType, ()=> { FailLogin(); });
        else
            RequestUserCheck(Id);
    }
    /// <summary>
    /// The fail callback is deferred until the message popup exits. The sign-out and the reset of
    /// LoginType to NONE happen at once, so calling PlatformLogin again before a new platform is
    /// chosen fails immediately.
    /// </summary>
    void FailLogin()
    {
        PopupInstance<Popup_Prevent>.Hide();
        Popup_Message Popup = PopupInstance<Popup_Message>.Show();
        Popup.setMessage(SingleInstance<StringManager>.Instance.getString("UserPlatformFailMessage"), SingleInstance<StringManager>.Instance.getString("UserPlatformFailTitle"));
        Popup.exitCallback = () => { ResponseLoginFail(); };
        CancelUserCheck();
    }
    void ResponseLoginFail()
    {
        if (_FailCallback != null)
            _FailCallback();
    }
    /// <summary>
    /// Posts the id and the login type to the user check endpoint; the reply arrives in
    /// ResponseUserCheck.
    /// </summary>
    void RequestUserCheck(string id)
    {
        _Id = id;
        Dictionary<string, string> body = new Dictionary<string, string>();
        body.Add("user_key", id);
        // The login type is sent as the enum's integer value, not as its name.
        body.Add("user_type", ((int)SingleInstance<GameManager>.Instance.LoginType).ToString());
        SingleInstance<NetworkManager>.Instance.requestApi("game_user/user_check_id.php", body, ResponseUserCheck, Popup_Loading.LoadingType.Basic, WWWEx.ENUM_PROGRESS_TYPE.API);
    }
    void ResponseUserCheck(JSONNode data)
    {
        // A reply with no error key shows user_info in Popup_UserCheck, where confirm leads to
        // ConfirmCheck and cancel to CancelUserCheck. Any error goes to FailLogin.
        if (data["error"] == null)
        {
            JSONNode userInfo = data["user_info"];
            PopupInstance<Popup_UserCheck>.Show()
                .setUserCheck(userInfo, ()=> { ConfirmCheck(); }, ()=> { CancelUserCheck(); });
        }
        else
        {
            FailLogin();
        }
    }
    /// <summary>
    /// Signs out of the service matching LoginType, passing no callback, and then sets LoginType to
    /// NONE. When reached from the user check popup's cancel, the fail callback is not called.
    /// </summary>
    void CancelUserCheck()
    {
        switch (SingleInstance<GameManager>.Instance.LoginType)
        {
            case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
                PLServiceManager.Facebook.signOut(null);
                break;
            case GameManager.ENUM_LOGIN_PLATFORM.IOS:
            case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
                PLServiceManager.GamePlatformInstance.signOut(null);
                break;
            default:
                break;
        }
        SingleInstance<GameManager>.Instance.LoginType = GameManager.ENUM_LOGIN_PLATFORM.NONE;
    }
    /// <summary>
    /// Runs after the user accepts the checked account. With IsDirect set to true, ResponseLogin
    /// now logs in instead of checking again. Facebook reuses its stored UserId, while IOS and
    /// ANDROID fetch a fresh token, and an empty token fails.
    /// </summary>
    void ConfirmCheck()
    {
        _IsDirect = true;
        PopupInstance<Popup_Prevent>.Show();
        switch (SingleInstance<GameManager>.Instance.LoginType)
        {
            case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
                PopupInstance<Popup_Prevent>.Hide();
                ResponseLogin(PLServiceManager.Facebook.UserId);
                break;
            case GameManager.ENUM_LOGIN_PLATFORM.IOS:
            case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
                PLServiceManager.GamePlatformInstance.LoginToken((Token) => {
                    if (!string.IsNullOrEmpty(Token))
                    {
                        PopupInstance<Popup_Prevent>.Hide();
                        ResponseLogin(Token);
                    }
                    else
                        FailLogin();
                });
                break;
            default:
                break;
        }
    }
    #endregion
}
