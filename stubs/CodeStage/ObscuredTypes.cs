// Stand-in for the Anti-Cheat Toolkit (outside code): the game only imports this namespace, so it holds no members.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class NamespaceMarker
    {
    }
}
