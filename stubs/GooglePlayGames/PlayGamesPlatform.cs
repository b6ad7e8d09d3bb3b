// Stand-in for the Google Play Games plugin's PlayGamesPlatform (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Activate() { throw new System.NotImplementedException("login and platforms"); }
        public static bool DebugLogEnabled { get; set; }
        public void GetServerAuthCode(Action<CommonStatusCodes, string> callback) { throw new System.NotImplementedException("login and platforms"); }
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { throw new System.NotImplementedException("login and platforms"); }
        public static PlayGamesPlatform Instance { get; set; }
        public void SignOut() { throw new System.NotImplementedException("login and platforms"); }
    }
}
