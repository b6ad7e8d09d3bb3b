// Stand-in for the Facebook SDK for Unity's FB (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public sealed class FB
    {
        public static void ActivateApp() { throw new System.NotImplementedException("login and platforms"); }
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) { throw new System.NotImplementedException("login and platforms"); }
        public static bool IsInitialized { get; set; }
        public static bool IsLoggedIn { get; set; }
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) { throw new System.NotImplementedException("login and platforms"); }
        public static void LogOut() { throw new System.NotImplementedException("login and platforms"); }
    }
}
