/*
 * Provides Google sign-in through an Android Java bridge class. signIn and signOut call static
 * bridge methods, passing this GameObject's name and the name of a reply method. The Java side
 * answers by sending a string back to onSignInResult or onSignOutResult on this object. Those
 * handlers update the cached profile and the login flag, then run and clear the stored callback.
 */
using System;
using UnityEngine;
using SimpleJSON;

namespace Selberix
{
    public class PLGoogleService : MonoBehaviour, PLLoginPlatform
    {

        // PUBLIC
        public bool IsLoggedIn
        {
            get { return isLoggedIn; }
        }

        public String ID
        {
            get { return _id; }
        }

        public String UserName
        {
            get { return _name; }
        }

        public String PhotoUrl
        {
            get { return _photoUrl; }
        }

        public String Email
        {
            get { return _email; }
        }

        public String IdToken
        {
            get { return _token; }
        }

        // PRIVATE

        private Action _sucCallback;
        private Action _failCallback;

        /// <summary>
        /// Captured in Start and given to the bridge so it can find this object when it replies.
        /// </summary>
        private String _gameObjectName;

        private String _id = String.Empty;
        private String _name = String.Empty;
        private String _photoUrl = String.Empty;
        private String _email = String.Empty;
        private String _token = String.Empty;

        private bool isLoggedIn { get; set; }

        private AndroidJavaClass bridgeClass;

        public void init(bool debugEnable = true)
        {
            
        }

        void Start()
        {
            // Kept across scene loads so the bridge's reply still finds this object.
            DontDestroyOnLoad(this.gameObject);
            _gameObjectName = this.gameObject.name;
            createBridge();
        }

        private void createBridge()
        {
            bridgeClass = new AndroidJavaClass("com.selberix.googlesignin.Bridge");
        }

        /// <summary>
        /// An existing login succeeds at once without contacting the bridge; the bridge is created
        /// here if Start has not run yet.
        /// </summary>
        public void signIn(System.Action sucCallback, System.Action failCallback)
        {
            if (isLoggedIn)
            {
                if (sucCallback != null)
                {
                    sucCallback();
                }
                return;
            }

            _sucCallback = sucCallback;
            _failCallback = failCallback;

            if (bridgeClass == null)
            {
                createBridge();
            }
            bridgeClass.CallStatic("startActivity", _gameObjectName, "onSignInResult");
        }

        public void signOut(System.Action callback)
        {
            if (!isLoggedIn)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Sign-out reuses the success callback slot, and onSignOutResult runs it whatever the
            // result.
            _sucCallback = callback;

            if (bridgeClass == null)
            {
                createBridge();
            }
            bridgeClass.CallStatic("signOut", _gameObjectName, "onSignOutResult");
        }

        public void onSignOutResult(string result)
        {
            // Only a reply of "1" clears the cached profile; any other reply keeps the user logged
            // in but still runs the callback.
            if (result.CompareTo("1") == 0)
            {
                isLoggedIn = false;
                _id = String.Empty;
                _name = String.Empty;
                _token = String.Empty;
                _email = String.Empty;
                _photoUrl = String.Empty;
            }
            if (_sucCallback != null)
            {
                _sucCallback();
            }
            _sucCallback = null;
        }

        public void onSignInResult(string result)
        {
            // An empty reply means failure. Any other reply is parsed as JSON, and fields missing
            // from it keep their previous values.
            if (result.CompareTo(String.Empty) == 0)
            {
                if (_failCallback != null)
                {
                    _failCallback();
                }
            }
            else
            {
                isLoggedIn = true;

                JSONNode data = JSON.Parse(result);
                if (data["id"] != null) { _id = data["id"].Value; }
                if (data["name"] != null) { _name = data["name"].Value; }
                if (data["token"] != null) { _token = data["token"].Value; }
                if (data["email"] != null) { _email = data["email"].Value; }
                if (data["photoUrl"] != null) { _photoUrl = data["photoUrl"].Value; }

                if (_sucCallback != null)
                {
                    _sucCallback();
                }
            }
            _sucCallback = null;
            _failCallback = null;
        }

        /// <summary>
        /// Passes the cached account id, not IdToken; the id is empty when no one has signed in.
        /// </summary>
        public void LoginToken(System.Action<string> Callback)
        {
            if (Callback != null)
            {
                Callback(ID);
            }
        }
    }
}
