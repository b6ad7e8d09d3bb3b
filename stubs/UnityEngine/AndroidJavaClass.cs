// Stand-in for the Unity engine's AndroidJavaClass (outside code): a Java class on the device side (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
