// Stand-in for the Facebook SDK for Unity's InitDelegate (outside code, a plain stand-in).
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
