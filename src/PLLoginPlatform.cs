/*
 * Login contract: init with a debug switch, IsLoggedIn, a token delivered by callback, sign-in
 * with separate success and failure callbacks, and sign-out whose callback may be omitted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Selberix
{
    public interface PLLoginPlatform
    {
        void init(bool debugEnable);
        bool IsLoggedIn { get; }
        void LoginToken(Action<string> callback);
        void signIn(Action onSignInCompleted, Action onSignInFailed);
        void signOut(Action callback = null);
    }
}
