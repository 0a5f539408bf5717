using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a first start: no saved data, no singletons, no objects of earlier tests.
public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game_tests_" + Guid.NewGuid().ToString("N") + ".json"));
    }

    readonly List<GameObject> roots = new List<GameObject>();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        AndroidJavaClass.Calls.Clear();
        Application.platform = RuntimePlatform.Android;
        Application.isEditor = false;
        Application.loadedLevel = 0;
        Application.levelNames = new string[0];
        GMGSDK.AldeniaSDK.OnGotPackageListData = null;
        foreach (Type t in new[] { typeof(GameEventDispatcher), typeof(FileUtil) })
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                (f.GetValue(null) as System.Collections.IDictionary)?.Clear();
        foreach (Type t in typeof(ItemManager).Assembly.GetTypes().Concat(typeof(SDKManager).Assembly.GetTypes()))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == t && !f.IsLiteral && !f.IsInitOnly && t.IsClass)
                    f.SetValue(null, null);
    }

    // A scene object with the game's components, added in order (Awake runs as each is added).
    protected GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type c in components)
            go.AddComponent(c);
        roots.Add(go);
        return go;
    }

    // The core objects of the start scene (the whole scene is the example's Program.BuildStartScene).
    protected void MakeStartScene()
    {
        Make("UI Root", typeof(UIManager));
        Make("Managers", typeof(AldeniaManager), typeof(DataController), typeof(LTUIInterface));
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Time.Step(seconds);
    }

    // What run writes to the console (the engine stand-in's log).
    protected static string Output(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }

    // Runs an editor command with the data folder in a fresh temp folder, so the shipped files stay; returns the folder.
    protected static string InTempData(Action command)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game_tests_data_" + Guid.NewGuid().ToString("N"));
        string old = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", dir);
        try
        {
            command();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", old);
        }
        return dir;
    }

    public void Dispose()
    {
        foreach (GameObject go in roots)
            UnityEngine.Object.DestroyImmediate(go);
    }
}
