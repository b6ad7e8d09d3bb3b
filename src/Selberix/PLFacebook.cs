/*
 * Provides Facebook login: starts the Facebook SDK in Awake, then signs in with read permissions
 * for profile, email and friends. The result is reported through one pair of success and failure
 * callbacks. signIn stores the callbacks; if the SDK is not ready, a coroutine polls until init
 * succeeds or InitCallback flags failure. Every path that reports a result clears both callbacks,
 * so each pair runs at most once.
 */
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Selberix
{
    public class PLFacebook : MonoBehaviour, PLLoginPlatform
    {
        private System.Action _OnSignInCompleted;
        private System.Action _OnSignInFailed;

        /// <summary>
        /// Set by InitCallback when SDK init fails; it ends the polling in loginProcess with a
        /// failure.
        /// </summary>
        private bool alreadyInitFailed;

        public void init(bool debugEnable)
        {
    
        }

        /// <summary>
        /// UserId and Token return an empty string, never null, when no user is logged in or there
        /// is no current access token.
        /// </summary>
        public String UserId
        {
            get
            {
                if (IsLoggedIn && AccessToken.CurrentAccessToken != null)
                {
                    return AccessToken.CurrentAccessToken.UserId;
                }

                return String.Empty;
            }
        }

        public String Token
        {
            get
            {
                if (IsLoggedIn && AccessToken.CurrentAccessToken != null)
                {
                    return AccessToken.CurrentAccessToken.TokenString;
                }
                return String.Empty;
            }
        }

        public bool IsLoggedIn
        {
            get
            {
                return FB.IsLoggedIn;
            }
        }

        void Awake()
        {
            alreadyInitFailed = false;
            if (!FB.IsInitialized) {
                // Initialize the Facebook SDK
                FB.Init(InitCallback, OnHideUnity, null);
            } else {
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
            }
        }

        /// <summary>
        /// A second call before the first finishes replaces the stored callbacks, so only the
        /// latest pair is told the outcome.
        /// </summary>
        public void signIn(System.Action OnSignInCompleted, System.Action OnSignInFailed)
        {
            _OnSignInCompleted = OnSignInCompleted;
            _OnSignInFailed = OnSignInFailed;

            if (FB.IsInitialized)
            {
                login();
            }
            else
            {
                StartCoroutine(loginProcess());
            }
        }

        void login()
        {
            // An existing session counts as success without showing the login dialog.
            if (FB.IsLoggedIn)
            {
                if (_OnSignInCompleted != null)
                {
                    _OnSignInCompleted();
                }
                _OnSignInCompleted = null;
                _OnSignInFailed = null;
            }
            else
            {
                    var perms = new List<string>() { 
                        "public_profile",
                        "email",
                        "user_friends"
                    };
                FB.LogInWithReadPermissions(perms, AuthCallback);
            }
        }

        IEnumerator loginProcess()
        {
            while (true)
            {
                // Checks every 0.1 seconds with no time limit, so it keeps waiting while init is
                // neither done nor failed.
                yield return new WaitForSeconds(0.1f);
                if (FB.IsInitialized || alreadyInitFailed)
                    break;
            }

            if (FB.IsInitialized)
            {
                login();
            }
            else
            {
                if (_OnSignInFailed != null)
                {
                    _OnSignInFailed();
                }
                _OnSignInCompleted = null;
                _OnSignInFailed = null;
            }
        }

        private void AuthCallback(ILoginResult result)
        {
            // Success is judged by FB.IsLoggedIn rather than by the result object, so a cancel, an
            // error or any other outcome without a login goes to the failure callback.
            if (FB.IsLoggedIn) {
                if (_OnSignInCompleted != null)
                {
                    _OnSignInCompleted();
                }
            } else {
                Debug.Log("User cancelled login");

                if (_OnSignInFailed != null)
                {
                    _OnSignInFailed();
                }
            }

            _OnSignInCompleted = null;
            _OnSignInFailed = null;
        }

        /// <summary>
        /// The callback runs immediately after FB.LogOut returns.
        /// </summary>
        public void signOut(System.Action callback = null)
        {
            FB.LogOut();
            if (callback != null)
            {
                callback();
            }
        }

        public void LoginToken(System.Action<String> Callback)
        {

        }

        private void InitCallback() {
            if (FB.IsInitialized) {
                // Signal an app activation App Event
                FB.ActivateApp();
            } else {
                Debug.Log("Failed to Initialize the Facebook SDK");
                alreadyInitFailed = true;
            }
        }

        /// <summary>
        /// Freezes game time while Facebook's UI covers the game, and restores normal speed when
        /// the game is shown again.
        /// </summary>
        private void OnHideUnity(bool isGameShown) {
            if (!isGameShown) {
                // Pause the game - we will need to hide
                Time.timeScale = 0;
            } else {
                // Resume the game - we're getting focus again
                Time.timeScale = 1;
            }
        }


    }
}
