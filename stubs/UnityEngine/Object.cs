// Stand-in for UnityEngine.Object: names, ids, Unity's null rule for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string nm = "";

        public virtual string name { get => nm; set => nm = value; }
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
        public override int GetHashCode() => id;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, null, null, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Engine.Clone(original, null, null, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation, null, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, position, rotation, parent, false);

        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);

        public static T FindObjectOfType<T>() where T : Object { foreach (var o in FindObjectsOfType<T>()) return o; return null; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            // When T matches the GameObject itself, as T = Object does, that object's components
            // are not searched. So FindObjectsOfType<Object>() gives no components here, unlike
            // Unity, which lists components too.
            foreach (var g in Engine.Live())
                if (g is T t) r.Add(t);
                else foreach (var c in g.comps) if (c is T ct) r.Add(ct);
            return r.ToArray();
        }
    }
}
