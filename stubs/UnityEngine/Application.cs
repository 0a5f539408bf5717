// Stand-in for the Unity engine's Application (platform, levels, paths).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isEditor { get; set; }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; } = "";
        public static bool isLoadingLevel { get; private set; }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0";

        public static string dataPath { get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity_persistent"); } }
        public static string temporaryCachePath { get { return Path.Combine(Path.GetTempPath(), "unity_cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static void LoadLevel(int index) { loadedLevel = index; Time.timeSinceLevelLoad = 0; }
        public static void LoadLevel(string name) { loadedLevelName = name; Time.timeSinceLevelLoad = 0; }
        public static AsyncOperation LoadLevelAsync(int index) { return Load(() => LoadLevel(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Load(() => LoadLevel(name)); }
        static AsyncOperation Load(Action load)
        {
            var op = new AsyncOperation();
            isLoadingLevel = true;
            Engine.AfterNextFrame(() => { load(); isLoadingLevel = false; op.isDone = true; op.progress = 1f; });
            return op;
        }

        public static void Quit() { Engine.Quit(); }
        public static void OpenURL(string url) { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
}
