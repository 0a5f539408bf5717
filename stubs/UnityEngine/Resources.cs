// Stand-in for the Unity engine's Resources and TextAsset: data files under <Application.dataPath>/Resources, blank placeholders for art.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] extensions = { ".json", ".txt", ".bytes", "" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string root = Path.Combine(Application.dataPath, "Resources");
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
                }
            // Unlike Unity, which returns null when nothing is found, a missing asset gives a
            // blank placeholder here, and null only for TextAsset.
            return Placeholder(name, systemTypeInstance);
        }

        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, false).AddComponent(type);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.isDone = true;
            op.progress = 1f;
            return op;
        }
    }

    public class TextAsset : Object
    {
        byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd(); } }
    }
}
