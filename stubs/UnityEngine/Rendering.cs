// Stand-in for the Unity engine's rendering, camera and animation components (blank data holders, nothing is drawn or played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // The first enabled Camera of any kind is returned, while Unity's main requires
                // the MainCamera tag.
                foreach (Object o in Engine.FindAll(typeof(Camera))) if (((Camera)o).enabled) return (Camera)o;
                return null;
            }
        }
        /// <summary>
        /// Returns the position unchanged, while Unity projects it to screen pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = new Material((Shader)null);
        public Material material
        {
            get
            {
                if (_material == null) _material = sharedMaterial = new Material(sharedMaterial);
                return _material;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Material(Shader shader) { }
        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            renderQueue = source.renderQueue;
        }
        public int renderQueue { get; set; } = 2000;
    }

    public class Shader : Object { }

    public class Texture : Object
    {
        public int anisoLevel { get; set; } = 1;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public enum FilterMode { Bilinear = 1, Trilinear = 2 }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
    }

    public class Animation : Behaviour { }

    [Serializable]
    public class AnimationCurve { }
}
