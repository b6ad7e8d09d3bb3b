// Stand-in for the Unity engine's Input (outside code): the keys that the host holds down (Player.HoldKey).
namespace UnityEngine
{
    public sealed class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Player.heldKeys.Contains(key);
        }
    }
}
