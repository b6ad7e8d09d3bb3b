// Stand-in for the Unity engine's Social (outside code): the local user of the active social platform. With no
// platform activated it is Unity's local user, who cannot sign in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; internal set; } = new LocalUser();

        internal class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("[Social] no social platform: sign-in fails");
                callback(false);
            }

            public bool authenticated { get { return false; } }

            public string id { get { return string.Empty; } }
        }
    }
}
