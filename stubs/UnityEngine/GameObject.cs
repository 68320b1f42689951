// Stand-in for UnityEngine's GameObject, Component and Behaviour: components, activation, lookups, tags, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, asset;
        internal SceneData sd;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.NewObject(this);
            tr = new Transform { go = this };
            comps.Add(tr);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.par == null || tr.par.go.activeInHierarchy);
        public SceneManagement.Scene scene => new SceneManagement.Scene(sd);
        public GameObject gameObject => this;
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool before = activeInHierarchy;
            self = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (typeof(Transform).IsAssignableFrom(t)) return t == typeof(RectTransform) ? MakeRect() : tr;
            foreach (RequireComponent rq in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rq.m_Type0) == null) AddComponent(rq.m_Type0);
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) Engine.Added(mb);
        }
        internal RectTransform MakeRect()
        {
            if (tr is RectTransform r) return r;
            var old = tr;
            var rt = new RectTransform { go = this, lp = old.lp, lr = old.lr, ls = old.ls, par = old.par, kids = old.kids };
            if (old.par != null) old.par.kids[old.par.kids.IndexOf(old)] = rt;
            foreach (var k in rt.kids) k.par = rt;
            comps[0] = tr = rt;
            old.destroyed = true;
            return rt;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type t) { foreach (var c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { var r = new List<T>(); foreach (var c in comps) if (c is T t && !c.destroyed) r.Add(t); return r.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T found = default;
            bool Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return false;
                foreach (var c in g.comps) if (c is T t && !c.destroyed) { found = t; return true; }
                foreach (var k in g.tr.kids.ToArray()) if (Walk(k.go)) return true;
                return false;
            }
            Walk(this);
            return found;
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = tr; t != null; t = t.par)
                if (includeInactive || t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var c in comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.destroyed || !activeInHierarchy) continue;
                var m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                found = true;
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    var v = value;
                    // Here a string value is parsed into the parameter's type, as an enum name or
                    // as an invariant-culture number. Unity does not do this. If parsing fails,
                    // the string is passed on unchanged.
                    try { if (v is string s && ps[0].ParameterType != typeof(string)) v = ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, s) : Convert.ChangeType(s, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture); }
                    catch (Exception) { }
                    args = new[] { v };
                }
                Engine.Call(mb, m, args);
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var g in Engine.Live())
                    if (g.tr.par == null && g.name == parts[0]) { var t = g.tr.Find(parts[1]); if (t != null && t.go.activeInHierarchy) return t.go; }
                return null;
            }
            foreach (var g in Engine.Live()) if (g.name == name) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { foreach (var g in Engine.Live()) if (g.tag == tag) return g; return null; }
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go?.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type t) => go.GetComponent(t);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
    }
}
