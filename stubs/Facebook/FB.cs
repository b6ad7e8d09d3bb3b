// Stand-in for the Facebook SDK for Unity's FB (outside code, a sign-in service that cannot run here): keeps state, calls back, logs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Facebook.Unity
{
    public sealed class FB
    {
        // Stand-in only: the Facebook user who signs in when asked; null or empty = none, so login is cancelled.
        public static string StandInUser { get; set; } = Environment.GetEnvironmentVariable("STANDIN_FACEBOOK_USER");

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        // Stand-in only: how the SDK's start goes, from STANDIN_FACEBOOK_INIT: a number of seconds before it
        // answers (none: at once), or "fail" for a start that fails.
        public static bool StandInInitFails { get; set; } = Environment.GetEnvironmentVariable("STANDIN_FACEBOOK_INIT") == "fail";
        public static float StandInInitSeconds { get; set; } = Seconds(Environment.GetEnvironmentVariable("STANDIN_FACEBOOK_INIT"));

        // Each call starts the SDK again. No Facebook dialog covers the game here, so onHideUnity is never called.
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = false;
            Debug.Log("[Facebook] Init" + (StandInInitSeconds > 0 ? ", answers in " + StandInInitSeconds + " s" : ""));
            if (StandInInitSeconds > 0)
                new GameObject("UnityFacebookSDKPlugin").AddComponent<InitAnswer>().StartCoroutine(InitLater(StandInInitSeconds, onInitComplete));
            else
                InitDone(onInitComplete);
        }

        static IEnumerator InitLater(float seconds, InitDelegate onInitComplete)
        {
            yield return new WaitForSeconds(seconds);
            InitDone(onInitComplete);
        }

        static void InitDone(InitDelegate onInitComplete)
        {
            IsInitialized = !StandInInitFails;
            Debug.Log("[Facebook] Init " + (IsInitialized ? "done" : "failed"));
            if (onInitComplete != null) onInitComplete();
        }

        static float Seconds(string text)
        {
            float seconds;
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0f;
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

        // The SDK's own object in the scene, that runs its start.
        private sealed class InitAnswer : MonoBehaviour { }
    }
}
