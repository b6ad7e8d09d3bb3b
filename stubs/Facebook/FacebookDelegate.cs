// Stand-in for the Facebook SDK for Unity's FacebookDelegate<T> (outside code, a plain stand-in): FB's callback type.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);
}
