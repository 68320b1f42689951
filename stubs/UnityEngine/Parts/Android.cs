// Stand-in for UnityEngine's AndroidJavaObject/AndroidJavaClass: there is no Java here, so each call is printed and answered with a new object or a default.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Log("new", className, args); }
        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

        public void Call(string methodName, params object[] args) => Log("call", methodName, args);
        public T Call<T>(string methodName, params object[] args) { Log("call", methodName, args); return Answer<T>(methodName); }
        public void CallStatic(string methodName, params object[] args) => Log("static", methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) { Log("static", methodName, args); return Answer<T>(methodName); }
        public T Get<T>(string fieldName) { Log("get", fieldName, null); return Answer<T>(fieldName); }
        public void Set<T>(string fieldName, T val) => Log("set", fieldName, new object[] { val });
        public T GetStatic<T>(string fieldName) { Log("getstatic", fieldName, null); return Answer<T>(fieldName); }
        public void SetStatic<T>(string fieldName, T val) => Log("setstatic", fieldName, new object[] { val });
        /// <summary>
        /// Nothing is released here, since no Java object is held. Unity's Dispose frees the Java
        /// reference the object keeps.
        /// </summary>
        public void Dispose() { }

        T Answer<T>(string member) => typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))
            ? (T)(object)new AndroidJavaObject(className + "." + member, true) : default;

        void Log(string kind, string member, object[] args) =>
            Engine.Out.WriteLine("AndroidJava " + kind + " " + (kind == "new" ? member : className + "." + member) +
                "(" + string.Join(", ", (args ?? Array.Empty<object>()).Select(a => a?.ToString() ?? "null")) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
