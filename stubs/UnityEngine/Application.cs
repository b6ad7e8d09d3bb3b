// Stand-in for the Unity engine's Application (outside code): the platform is set by the host; opening a URL and
// quitting are logged, as there is no device here.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppContext.BaseDirectory, "UserData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static bool isQuitting { get; internal set; }

        public static void OpenURL(string url)
        {
            Debug.Log("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            isQuitting = true;
            Debug.Log("[Application] Quit");
        }
    }
}
