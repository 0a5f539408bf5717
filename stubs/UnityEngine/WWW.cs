// Stand-in for the Unity engine's WWW, AssetBundle, AsyncOperation and the yield instructions; WWW reads from a local folder (env UNITY_WWW_ROOT, default <app>/www), never the network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Resources.Placeholder(name, typeof(GameObject)); } }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.Placeholder(name, type); }
        public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public bool Contains(string name) { return true; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        byte[] data;

        public WWW(string url)
        {
            this.url = url;
            Engine.AfterNextFrame(Complete);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get; private set; }
        public byte[] bytes { get { return data; } }
        public string text { get { return data == null ? "" : new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd(); } }
        public Texture2D texture { get { return new Texture2D(2, 2); } }
        public AssetBundle assetBundle
        {
            get { return data == null ? null : new AssetBundle { name = Path.GetFileNameWithoutExtension(LocalPath()) }; }
        }

        public void Dispose() { data = null; }

        string LocalPath()
        {
            string p = url;
            int scheme = p.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                p = p.Substring(scheme + 3);
                int slash = p.IndexOf('/');
                p = slash < 0 ? "" : p.Substring(slash + 1);
            }
            int q = p.IndexOfAny(new[] { '?', '#' });
            if (q >= 0) p = p.Substring(0, q);
            string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
            return Path.Combine(root, Uri.UnescapeDataString(p));
        }

        void Complete()
        {
            string file = LocalPath();
            if (File.Exists(file)) data = File.ReadAllBytes(file);
            else error = "404 Not Found: " + url;
            isDone = true;
        }
    }
}
