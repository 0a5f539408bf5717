// Stand-in for the Unity engine's WWW, AssetBundle, AsyncOperation and the yield instructions; WWW reads from a local folder (env UNITY_WWW_ROOT, default <app>/www), never the network.
using System;
using System.IO;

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
    }

    public class AssetBundle : Object
    {
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type) { return Resources.Placeholder(name, type); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW
    {
        byte[] data;

        public WWW(string url)
        {
            this.url = url;
            Engine.AfterNextFrame(Complete);
        }

        /// <summary>
        /// The version is ignored and nothing is cached; each call just makes a new WWW for the
        /// url.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        /// <summary>
        /// Always a new blank 2x2 texture whatever the url held, unlike Unity, which builds it from
        /// the downloaded image.
        /// </summary>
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
