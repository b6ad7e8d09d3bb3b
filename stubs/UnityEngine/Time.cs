// Stand-in for the Unity engine's Time (outside code): the clock of Player's frame loop.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }

        internal static void Restart()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }
    }
}
