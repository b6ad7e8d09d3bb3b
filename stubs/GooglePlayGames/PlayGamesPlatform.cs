// Stand-in for the Google Play Games plugin's PlayGamesPlatform (outside code, a sign-in service that cannot run here): keeps state, calls back, logs.
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        // Stand-in only: the Google user who signs in when asked; null or empty = none, so sign-in fails.
        public static string StandInUser { get; set; } = Environment.GetEnvironmentVariable("STANDIN_GOOGLE_USER");

        private static PlayGamesPlatform instance;
        private readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

        private PlayGamesPlatform() { }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Debug.Log("[PlayGames] InitializeInstance scopes " + string.Join(",", configuration.Scopes));
        }

        public static PlayGamesPlatform Activate()
        {
            Social.localUser = Instance.localUser;
            Debug.Log("[PlayGames] Activate: Play Games is the social platform");
            return Instance;
        }

        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback)
        {
            bool ok = localUser.authenticated;
            Debug.Log("[PlayGames] GetServerAuthCode " + (ok ? "for " + localUser.id : "failed: not signed in"));
            if (callback != null) callback(ok ? CommonStatusCodes.Success : CommonStatusCodes.SignInRequired, ok ? "gpg-code-" + localUser.id : null);
        }

        public void SignOut()
        {
            Debug.Log("[PlayGames] SignOut " + localUser.id);
            localUser.authenticated = false;
            localUser.id = string.Empty;
        }
    }
}
