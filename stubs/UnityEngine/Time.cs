// Stand-in for the Unity engine's Time; Time.Step(seconds) is the one frame driver (not a Unity member).
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        // Advances the clock by the given real seconds and runs one frame.
        public static void Step(float seconds) { Engine.Step(seconds); }
    }
}
