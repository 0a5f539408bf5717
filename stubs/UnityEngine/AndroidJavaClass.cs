// Stand-in for the Unity engine's AndroidJavaClass: records each call in Calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public static readonly List<(string className, string method, object[] args)> Calls = new List<(string, string, object[])>();

        public AndroidJavaClass(string className) { this.className = className; }

        public string className { get; private set; }

        public void CallStatic(string methodName, params object[] args) { Calls.Add((className, methodName, args)); }
    }
}
