// Stand-in for the Unity engine's smaller pieces: Debug, Screen, Input, KeyCode, QualitySettings, enums and attributes.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("[Error] " + message); }
        public static void LogException(Exception exception) { Console.Out.WriteLine("[Exception] " + exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here, while Unity reports the real screen or window size.
        /// </summary>
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get; set; }
        /// <summary>
        /// Always false here, with no real input read.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class QualitySettings
    {
        static int level = 3;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
    public sealed class HideInInspector : Attribute { }
}
