/*
 * Provides Google Play Games login. init must run before signIn: it configures Play Games with the
 * profile OAuth scope and makes it the Social platform. signIn authenticates through
 * Social.localUser and reports the result to one of two callbacks. LoginToken asks for a server
 * auth code and signs the user out if none is returned.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

namespace Selberix
{
    public class PLGamePlatform : MonoBehaviour, PLLoginPlatform
    {
        private System.Action OnSignInCompleted;
        private System.Action OnSignInFailed;

        public bool iOSFailLogin = false;
        public bool openGameCenter;

        public void init(bool debugEnable = true)
        {
            // Create client configuration
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
                .Builder()
                .AddOauthScope("profile")
                .Build();
            // Set the default client configuration
            PlayGamesPlatform.InitializeInstance(config);
            // Turn on logging for debug and feedback
            PlayGamesPlatform.DebugLogEnabled = debugEnable;
            // Finally, activate the platform
            PlayGamesPlatform.Activate();
        }

        public void signIn(System.Action _OnSignInCompleted, System.Action _OnSignInFailed)
        {
            OnSignInCompleted = _OnSignInCompleted;
            OnSignInFailed = _OnSignInFailed;

            // The lambda uses this call's parameters, not the stored fields.
            Social.localUser.Authenticate((bool suc) =>
            {
                Debug.LogError("auth = " + suc);
                if (suc)
                {
                    if (_OnSignInCompleted != null)
                    {
                        _OnSignInCompleted();
                    }
                }
                else
                {
                    if (_OnSignInFailed != null)
                    {
                        _OnSignInFailed();
                    }
                }
            });
        }

        public PlayGamesLocalUser user
        {
            get
            {
                // The cast assumes init has activated Play Games; otherwise Social.localUser is
                // another type and the cast throws.
                return (PlayGamesLocalUser)Social.localUser;
            }
        }

        public bool IsLoggedIn
        { 
            get
            { 
                return ((PlayGamesLocalUser)Social.localUser).authenticated; 
            }
        }

        public void signOut(System.Action callback = null)
        {
                // The callback runs right after SignOut returns.
                PlayGamesPlatform.Instance.SignOut();
                if (callback != null)
                {
                    callback();
                }
        }

        public void LoginToken(Action<string> Callback)
        {
            bool IsResult = false;
            string Token = null;

            PlayGamesPlatform.Instance.GetServerAuthCode(
              (CommonStatusCodes status, string authCode) =>
      {
          // Both a fresh and a cached code count as success; any other status signs the user out
          // and passes null to Callback.
          if (status == CommonStatusCodes.Success
              || status == CommonStatusCodes.SuccessCached)
          {
              IsResult = true;
              Token = authCode;
          }

          if (IsResult)
          {
              if (Callback != null)
                  Callback(Token);
          }
          else
          {
              signOut();
              if (Callback != null)
                  Callback(null);
          }
      });
        }
    }
}
