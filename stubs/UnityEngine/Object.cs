// Stand-in for the Unity engine's Object (names, Instantiate, Destroy, FindObjectOfType, Unity's == null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int id = nextId++;
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }

        public static void Destroy(Object obj) { Engine.DestroyLater(obj, 0f); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        /// <summary>
        /// Does nothing here, while in Unity the target survives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindAll(type)) return o;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    // Deep copy of a GameObject hierarchy for Instantiate.
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original is Component c ? c.gameObject : (GameObject)original;
                var map = new Dictionary<Object, Object>();
                var pairs = new List<KeyValuePair<Component, Component>>();
                GameObject copy = CopyTree(src, null, map, pairs);
                copy.name = src.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                Engine.RefreshActive(copy);
                return map[original];
            }
            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, clone, null);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name, true);
            map[src] = go;
            go.activeCache = false;
            go.activeSelfField = src.activeSelfField;
            go.layer = src.layer;
            Transform t = go.transform, st = src.transform;
            map[st] = t;
            t.SetParentRaw(parent);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            foreach (Component sc in src.components)
            {
                if (sc is Transform) continue;
                var cc = (Component)Activator.CreateInstance(sc.GetType(), true);
                cc.gameObject = go;
                go.components.Add(cc);
                if (cc is Behaviour b) b.enabledField = ((Behaviour)sc).enabledField;
                map[sc] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(sc, cc));
            }
            foreach (Transform ch in st.children) CopyTree(ch.gameObject, t, map, pairs);
            return go;
        }

        /// <summary>
        /// Copies every instance field, private or public, declared below the engine base classes;
        /// only Object references and arrays or Lists of them are remapped to the copies, and other
        /// references are shared as they are, whereas Unity's Instantiate copies only serialized
        /// fields.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type ty = src.GetType(); ty != typeof(Object) && ty != typeof(Component) && ty != typeof(Behaviour) && ty != typeof(MonoBehaviour); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, map == null ? f.GetValue(src) : Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var na = (Array)a.Clone();
                for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                return na;
            }
            Type t = v?.GetType();
            if (t != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }
    }
}
