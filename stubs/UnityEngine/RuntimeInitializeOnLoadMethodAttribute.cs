// Stand-in for the Unity engine's RuntimeInitializeOnLoadMethodAttribute (outside code): Player.Boot calls the
// static methods it marks.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
