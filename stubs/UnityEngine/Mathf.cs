// Stand-in for the Unity engine's Mathf (outside code): only the members the game calls.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
    }
}
