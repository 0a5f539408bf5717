// Stand-in for the Unity engine's player loop: the scene's objects, life-cycle messages, invokes, coroutines and the frame driver behind Time.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<int, Action>> loads = new List<KeyValuePair<int, Action>>();
        static readonly HashSet<Object> dying = new HashSet<Object>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

        internal class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }
        internal class Routine
        {
            public MonoBehaviour owner; public string name; public Coroutine handle;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait; public int frame; public float resumeAt; public bool done;
        }

        // ---- frame driver ----
        internal static void Step(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            // Unity caps deltaTime at Time.maximumDeltaTime, but this stub passes a long step on
            // in full.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;

            foreach (var l in loads.ToArray())
                if (l.Key < Time.frameCount) { loads.Remove(l); l.Value(); }

            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started && b.enabledField && b.awoken && b.gameObject.activeCache && !b.destroyed)
                    {
                        b.started = again = true;
                        if (Message(b, "Start") is IEnumerator e) StartRoutine(b, e, null);
                    }
            }
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Message(b, "Update");

            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.owner == null || !i.owner.gameObject.activeInHierarchy) { invokes.Remove(i); continue; }
                if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
                MethodInfo m = Array.Find(Methods(i.owner.GetType(), i.method), x => x.GetParameters().Length == 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(m, i.owner, null);
            }

            RunRoutines(false);
            foreach (MonoBehaviour b in Behaviours()) if (Live(b)) Message(b, "LateUpdate");
            // With no rendering here, end-of-frame waits resume straight after LateUpdate; Unity
            // resumes them only after the frame is rendered.
            RunRoutines(true);

            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        static bool Live(MonoBehaviour b) { return b.started && b.enabledField && !b.destroyed && b.gameObject.activeCache; }

        static List<MonoBehaviour> Behaviours()
        {
            var l = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeCache)
                    foreach (Component c in go.components) if (c is MonoBehaviour b) l.Add(b);
            return l;
        }

        // Like Unity, quitting sends OnApplicationQuit to every active behaviour.
        internal static void Quit() { foreach (MonoBehaviour b in Behaviours()) Message(b, "OnApplicationQuit"); }

        internal static void AfterNextFrame(Action done) { loads.Add(new KeyValuePair<int, Action>(Time.frameCount, done)); }

        // ---- activation ----
        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Message(c, "Awake");
            if (c is Behaviour b && b.enabledField && c.gameObject.activeCache && !c.destroyed) Message(c, "OnEnable");
        }

        internal static void RefreshActive(GameObject root)
        {
            var all = new List<GameObject>();
            Subtree(root, all);
            foreach (GameObject go in all)
            {
                bool now = go.activeInHierarchy;
                if (now == go.activeCache) continue;
                go.activeCache = now;
                foreach (Component c in go.components.ToArray())
                {
                    if (now)
                    {
                        if (!c.awoken) Awaken(c);
                        else if (c is Behaviour b && b.enabledField) Message(c, "OnEnable");
                    }
                    else
                    {
                        if (c.awoken && c is Behaviour b && b.enabledField) Message(c, "OnDisable");
                        StopRoutines(r => r.owner == (object)c);
                    }
                }
            }
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children.ToArray()) Subtree(t.gameObject, all);
        }

        // ---- destroy ----
        internal static void DestroyLater(Object obj, float t)
        {
            if (obj != null) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null || !dying.Add(obj)) return;
            // A Transform matches none of the branches below and is left untouched without a
            // message, while Unity logs an error when asked to destroy one.
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Subtree(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (g.activeCache && c.awoken && c is Behaviour b && b.enabledField) Message(c, "OnDisable");
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken) Message(c, "OnDestroy");
                        Forget(c);
                    }
                    g.activeCache = false;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.gameObject.activeCache && c.awoken && c is Behaviour b && b.enabledField) Message(c, "OnDisable");
                if (c.awoken) Message(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else if (!(obj is Component)) obj.destroyed = true;
            dying.Remove(obj);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == (object)c);
            StopRoutines(r => r.owner == (object)c);
        }

        internal static List<Object> FindAll(Type type)
        {
            var l = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) l.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) l.Add(c);
            }
            return l;
        }

        // ---- calls by name ----
        internal static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + ":" + name;
            if (methodCache.TryGetValue(key, out MethodInfo[] ms)) return ms;
            var l = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
            return methodCache[key] = l.ToArray();
        }

        internal static object Message(Component c, string name)
        {
            MethodInfo m = Array.Find(Methods(c.GetType(), name), x => x.GetParameters().Length == 0);
            return m == null ? null : Call(m, c, null);
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed && TryCall(c, name, value, out object _)) found = true;
            return found;
        }

        internal static object CallByName(MonoBehaviour target, string name, object value, bool logMissing)
        {
            if (TryCall(target, name, value, out object result)) return result;
            if (logMissing) Debug.LogError("Coroutine '" + name + "' couldn't be started!");
            return null;
        }

        static bool TryCall(Component target, string name, object value, out object result)
        {
            MethodInfo pick = null;
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null || Fits(ps[0].ParameterType, value))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            result = null;
            if (pick == null) return false;
            object[] args = null;
            if (pick.GetParameters().Length == 1)
            {
                Type pt = pick.GetParameters()[0].ParameterType;
                object a = value == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
                    : pt.IsInstanceOfType(value) ? value
                    : pt.IsEnum ? Enum.ToObject(pt, Convert.ToInt64(value)) : Convert.ChangeType(value, pt);
                args = new[] { a };
            }
            result = Call(pick, target, args);
            return true;
        }

        static bool Fits(Type pt, object value)
        {
            return pt.IsInstanceOfType(value) || (pt.IsPrimitive || pt.IsEnum) && (value.GetType().IsPrimitive || value.GetType().IsEnum);
        }

        static object Call(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---- invokes and coroutines ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, name = name };
            r.handle = new Coroutine();
            r.handle.routine = r;
            r.stack.Push(e);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopRoutines(Predicate<Routine> match)
        {
            foreach (Routine r in routines.FindAll(match)) r.done = true;
            routines.RemoveAll(match);
        }

        static void Advance(Routine r)
        {
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); r.done = true; routines.Remove(r); return; }
                if (r.done) return;
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; routines.Remove(r); return; }
                    continue;
                }
                object w = top.Current;
                if (w is IEnumerator ie) { r.stack.Push(ie); continue; }
                r.wait = w;
                r.frame = Time.frameCount;
                if (w is WaitForSeconds ws) r.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { r.done = true; routines.Remove(r); continue; }
                if ((r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && !Ready(r)) continue;
                Advance(r);
            }
        }

        static bool Ready(Routine r)
        {
            if (r.frame >= Time.frameCount) return false;
            object w = r.wait;
            if (w is WaitForSeconds) return Time.time >= r.resumeAt;
            if (w is Coroutine c) return c.routine.done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }
    }
}
