// Stand-in for the Unity engine's Application (platform, levels, paths).
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get; set; }
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; } = "";
        // The build's scene list in build order, which the host gives (not a Unity member).
        public static string[] levelNames = new string[0];

        public static string dataPath { get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? AppContext.BaseDirectory; } }

        /// <summary>
        /// Only records the index and name, while Unity's LoadLevel also destroys the old scene's
        /// objects and loads the new scene.
        /// </summary>
        public static void LoadLevel(int index) { loadedLevel = index; loadedLevelName = index < levelNames.Length ? levelNames[index] : ""; }
        public static AsyncOperation LoadLevelAsync(int index) { return Load(() => LoadLevel(index)); }
        static AsyncOperation Load(Action load)
        {
            var op = new AsyncOperation();
            Engine.AfterNextFrame(() => { load(); op.isDone = true; op.progress = 1f; });
            return op;
        }

        public static void Quit() { Engine.Quit(); }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2, IPhonePlayer = 8, Android = 11
    }
}
