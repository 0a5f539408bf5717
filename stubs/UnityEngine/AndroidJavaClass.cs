// Stand-in for the Unity engine's AndroidJavaClass: records each call in Calls and answers defaults.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        public static readonly List<(string className, string method, object[] args)> Calls = new List<(string, string, object[])>();

        public AndroidJavaClass(string className) { this.className = className; }

        public string className { get; private set; }

        public void CallStatic(string methodName, params object[] args) { Calls.Add((className, methodName, args)); }
        public T CallStatic<T>(string methodName, params object[] args) { Calls.Add((className, methodName, args)); return default(T); }
        public T GetStatic<T>(string fieldName) { Calls.Add((className, fieldName, new object[0])); return default(T); }
        public void SetStatic<T>(string fieldName, T val) { Calls.Add((className, fieldName, new object[] { val })); }
        public void Call(string methodName, params object[] args) { Calls.Add((className, methodName, args)); }
        public T Call<T>(string methodName, params object[] args) { Calls.Add((className, methodName, args)); return default(T); }
        public void Dispose() { }
    }
}
