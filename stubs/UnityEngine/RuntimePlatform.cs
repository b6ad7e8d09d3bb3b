// Stand-in for the Unity engine's RuntimePlatform (outside code): the platforms the game asks for, and the one
// this machine runs as.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android,
    }
}
