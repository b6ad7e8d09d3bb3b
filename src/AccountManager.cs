using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AccountManager : MonoSingleInstance<AccountManager>
{
    /// <summary>
    /// The logged-in player; null before the first login and after a log out.
    /// </summary>
    public User Player { get; set; }

    /// <summary>
    /// Logs in with the platform's id. On success the player comes from the reply, the login type
    /// is kept for the next run and the lobby shows; an error reply runs failCallback.
    /// </summary>
    public void RequestLogin(string id, GameManager.ENUM_LOGIN_PLATFORM loginType, Action failCallback)
    {
        Dictionary<string, string> body = new Dictionary<string, string>();
        body.Add("user_key", id);
        body.Add("user_type", ((int)loginType).ToString());

        SingleInstance<NetworkManager>.Instance.requestApi("game_user/user_login.php", body, (JSONNode data) =>
        {
            if (data["error"] != null)
            {
                if (failCallback != null)
                    failCallback();
                return;
            }

            Player = new User();
            Player.setJsonData(data);
            SingleInstance<PLServiceManager>.Instance.setXimpayCbParamList(data);
            SingleInstance<GameManager>.Instance.LoginType = loginType;
            Scene.ShowScene("LobbyScene");
        });
    }
}
