// Stand-in for Unity's UnityEngine.UI (outside code): the game only imports this namespace, so it holds no members.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker
    {
    }
}
