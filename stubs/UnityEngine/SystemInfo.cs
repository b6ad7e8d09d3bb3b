// Stand-in for the Unity engine's SystemInfo (outside code): this machine's operating system and model.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public sealed class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; } }

        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
    }
}
