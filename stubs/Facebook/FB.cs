// Stand-in for the Facebook SDK for Unity's FB (outside code, a sign-in service that cannot run here): keeps state, calls back, logs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public sealed class FB
    {
        // Stand-in only: the Facebook user who signs in when asked; null or empty = none, so login is cancelled.
        public static string StandInUser { get; set; } = Environment.GetEnvironmentVariable("STANDIN_FACEBOOK_USER");

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        // No Facebook dialog covers the game here, so onHideUnity is never called.
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Debug.Log("[Facebook] Init");
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp() { Debug.Log("[Facebook] ActivateApp"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string user = StandInUser;
            bool ok = !string.IsNullOrEmpty(user);
            AccessToken.CurrentAccessToken = ok ? new AccessToken(user, "fb-token-" + user) : null;
            Debug.Log("[Facebook] LogInWithReadPermissions " + (permissions == null ? "" : string.Join(",", permissions))
                + (ok ? ": signed in as " + user : ": cancelled (no user)"));
            if (callback != null) callback(new LoginResult());
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("[Facebook] LogOut");
        }

        // ILoginResult lists no members: the outcome is read from IsLoggedIn and AccessToken.CurrentAccessToken.
        private sealed class LoginResult : ILoginResult { }
    }
}
