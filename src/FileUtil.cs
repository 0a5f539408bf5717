using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

// Configs are JSON files under Resources. A loader's callback is called back with the config name
// whenever that config is written again, so the running managers reload it.
public static class FileUtil
{
    static Dictionary<string, List<Action<string>>> loaders = new Dictionary<string, List<Action<string>>>();

    public static void loadConfig<T>(string name, ref T value, Action<string> callback = null)
    {
        if (callback != null)
        {
            if (!loaders.ContainsKey(name))
                loaders[name] = new List<Action<string>>();
            if (!loaders[name].Contains(callback))
                loaders[name].Add(callback);
        }
        TextAsset text = Resources.Load(name) as TextAsset;
        if (text != null)
            value = JsonMapper.ToObject<T>(text.text);
    }

    public static void writeConfigToFile<T>(string name, T value)
    {
        string path = Path.Combine(Application.dataPath, "Resources", name + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        JsonWriter writer = new JsonWriter();
        writer.PrettyPrint = true;
        JsonMapper.ToJson(value, writer);
        File.WriteAllText(path, writer.ToString());
        if (loaders.ContainsKey(name))
        {
            foreach (Action<string> callback in loaders[name].ToArray())
                callback(name);
        }
    }
}
