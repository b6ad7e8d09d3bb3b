// Stand-in for the Google Play Games plugin's PlayGamesLocalUser (outside code, a sign-in service that cannot run here): signs in the stand-in user.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        internal PlayGamesLocalUser() { id = string.Empty; }

        public bool authenticated { get; internal set; }
        public string id { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            string user = PlayGamesPlatform.StandInUser;
            authenticated = !string.IsNullOrEmpty(user);
            id = authenticated ? user : string.Empty;
            Debug.Log("[PlayGames] Authenticate " + (authenticated ? "signed in as " + user : "failed (no user)"));
            if (callback != null) callback(authenticated);
        }
    }
}
