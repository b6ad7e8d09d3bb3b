// Stand-in for the Unity engine's KeyCode (outside code): only the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
    }
}
