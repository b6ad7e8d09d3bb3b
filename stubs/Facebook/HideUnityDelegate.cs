// Stand-in for the Facebook SDK for Unity's HideUnityDelegate (outside code, a plain stand-in).
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
