using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AccountManager : MonoSingleInstance<AccountManager>
{
    public User Player { get; set; }
    public void RequestLogin(string id, GameManager.ENUM_LOGIN_PLATFORM loginType, Action failCallback) { throw new System.NotImplementedException("game data and server"); }
}
