// Stand-in for the Unity player loop: the host API (Reset, scenes, assets, Step/Run, posts, focus, End) and the object lifecycle,
// messages, coroutines, Destroy and Instantiate behind UnityEngine's classes. Also Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// deltaTime is fixed at one sixtieth of a second in every frame, whereas Unity measures it
        /// from the real time between frames.
        /// </summary>
        public static float deltaTime => Engine.dt;
    }

    public static class Engine
    {
        internal const float dt = 1f / 60f;
        internal static double now;
        internal static int frame, deferDepth, assetDepth;
        internal static bool inFrame, inEof;
        internal static readonly List<GameObject> objects = new List<GameObject>(), assets = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<SceneData> loaded = new List<SceneData>();
        internal static readonly List<SceneOp> sceneOps = new List<SceneOp>();
        internal static SceneData active, buildTarget, keep;
        static readonly List<(Object o, double due)> destroys = new List<(Object, double)>();
        static readonly object gate = new object();
        static List<Action> posts = new List<Action>();
        static readonly List<(double due, long seq, Action a)> afters = new List<(double, long, Action)>();
        static long seq;
        static TextWriter output;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Type eventBase = typeof(Engine).Assembly.GetType("UnityEngine.Events.UnityEventBase");

        public static TextWriter Out { get => output ?? Console.Out; set => output = value; }
        public static bool Quit { get; set; }

        public static void Reset()
        {
            foreach (var g in objects.Concat(assets)) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            foreach (var r in resources.Values) if ((object)r != null) r.destroyed = true;
            if (keep != null) keep.loaded = false;
            objects.Clear(); assets.Clear(); behaviours.Clear(); deferred.Clear(); routines.Clear(); destroys.Clear();
            sceneBuilders.Clear(); resources.Clear(); loaded.Clear(); sceneOps.Clear();
            lock (gate) { posts.Clear(); afters.Clear(); }
            active = buildTarget = keep = null;
            now = 0; frame = 0; deferDepth = assetDepth = 0; inFrame = inEof = false; Quit = false;
            Physics2D.Reset(); Input.Reset(); PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) => sceneBuilders[name] = build;
        public static void RegisterAsset(string path, Object asset) => resources[path] = asset;
        public static T Asset<T>(Func<T> build) where T : Object
        {
            assetDepth++;
            try { return build(); } finally { assetDepth--; }
        }

        public static void Post(Action a) { lock (gate) posts.Add(a); }
        public static void After(float seconds, Action a) { lock (gate) afters.Add((now + seconds, seq++, a)); }
        public static void Invoke(Action a) { try { a(); } catch (Exception e) { Log(e); } }

        public static void SetFocus(bool focus)
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.destroyed && b.isActiveAndEnabled) Send(b, "OnApplicationFocus", focus);
        }

        // The app quits: as on a phone, the loaded scenes' objects are destroyed, so their OnDisable and OnDestroy run.
        public static void End()
        {
            foreach (var sd in keep == null ? loaded : loaded.Append(keep)) SceneManager.DestroyObjects(sd);
        }

        public static void Run(float seconds) { for (int n = (int)Math.Ceiling(seconds * 60 - 1e-4); n > 0 && !Quit; n--) Step(); }

        static void StartNew()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator e) StartRoutine(b, e, "Start");
                }
            }
        }

        public static void Step()
        {
            frame++; now += dt; inFrame = true;
            try
            {
                List<Action> run; List<(double due, long seq, Action a)> due;
                lock (gate)
                {
                    run = posts; posts = new List<Action>();
                    due = afters.Where(x => x.due <= now + 1e-9).OrderBy(x => x.due).ThenBy(x => x.seq).ToList();
                    afters.RemoveAll(x => x.due <= now + 1e-9);
                }
                Input.BeginFrame();
                foreach (var a in run) Invoke(a);
                foreach (var a in due) Invoke(a.a);
                if (deferDepth == 0) Flush();
                StartNew();
                Each(behaviours.Count, "Update");
                for (int i = 0; i < routines.Count; i++)
                {
                    var c = routines[i];
                    if (c.done) continue;
                    if (!OwnerOk(c)) c.Stop();
                    else if (c.eofFrame < 0 && frame > c.frame && Ready(c.wait, c)) Advance(c);
                }
                StartNew(); // as in Unity, a script gets Start before its first physics message
                // Physics steps once per frame, after Update and the coroutine pass, whereas Unity
                // runs FixedUpdate and the physics step before Update, on a fixed timestep that
                // may run zero or several times in one frame.
                Physics2D.Step();
                Each(behaviours.Count, "LateUpdate");
                inEof = true;
                for (int i = 0; i < routines.Count; i++)
                {
                    var c = routines[i];
                    if (c.done || c.eofFrame < 0 || frame < c.eofFrame) continue;
                    if (!OwnerOk(c)) c.Stop(); else { c.eofFrame = -1; Advance(c); }
                }
                // Destroys that fall due this frame happen only here, after the WaitForEndOfFrame
                // coroutines above, whereas Unity carries out a Destroy before rendering, so
                // end-of-frame coroutines there already see the object gone.
                DueDestroys();
                SceneManager.Process();
                DueDestroys();
                objects.RemoveAll(g => g.destroyed); assets.RemoveAll(g => g.destroyed);
                behaviours.RemoveAll(b => b.destroyed); routines.RemoveAll(c => c.done);
            }
            finally { inFrame = inEof = false; Input.EndFrame(); }
        }

        static void Each(int n, string message)
        {
            for (int i = 0; i < n && i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
            }
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var ty = t; m == null && ty != null && ty != typeof(MonoBehaviour) && ty != typeof(Object); ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return methods[(t, name)] = m;
        }
        internal static object Send(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            return m == null ? null : Call(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }
        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Log(e.InnerException ?? e); }
            catch (Exception e) { Log(e); }
            return null;
        }
        internal static void Log(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var lines = (e.StackTrace ?? "").Split('\n').Select(s => s.TrimEnd()).TakeWhile(s => !s.Contains(" System.Reflection.") && !s.Contains("InvokeStub_")).Take(3);
            Out.WriteLine(string.Join("\n", new[] { e.GetType().Name + ": " + e.Message }.Concat(lines)));
        }

        // ---- lifecycle ----
        internal static IEnumerable<GameObject> Live()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                var g = objects[i];
                if (!g.destroyed && g.sd != null && g.sd.loaded && g.activeInHierarchy) yield return g;
            }
        }
        internal static SceneData ActiveScene()
        {
            if (active == null) { active = new SceneData { name = "Untitled" }; loaded.Add(active); }
            return active;
        }
        internal static void NewObject(GameObject g)
        {
            if (assetDepth > 0) { g.asset = true; assets.Add(g); return; }
            g.sd = buildTarget ?? ActiveScene();
            objects.Add(g);
        }
        internal static void MoveToScene(GameObject g, SceneData sd)
        {
            g.sd = sd;
            foreach (var k in g.tr.kids) MoveToScene(k.go, sd);
        }
        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (g == null || g.asset) return;
            MoveToScene(g.tr.root.go, keep ??= new SceneData { name = "DontDestroyOnLoad" });
        }
        internal static void Added(MonoBehaviour mb)
        {
            if (mb.go.asset) return;
            behaviours.Add(mb);
            if (deferDepth > 0) { mb.pending = true; deferred.Add(mb); }
            else if (mb.go.activeInHierarchy) Wake(mb);
        }
        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
            if (!mb.destroyed && mb.on && !mb.live && mb.go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
        }
        internal static void Flush()
        {
            while (deferred.Count > 0)
            {
                var list = deferred.ToArray();
                deferred.Clear();
                foreach (var mb in list) mb.pending = false;
                foreach (var mb in list) if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy) Wake(mb);
            }
        }
        internal static void ActiveChanged(GameObject g, bool on)
        {
            if (g.asset) return;
            void Visit(GameObject x, bool root)
            {
                if (!root && !x.self) return;
                foreach (var c in x.comps.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || mb.pending) continue;
                    if (x.activeInHierarchy != on) return;
                    if (on) { if (!mb.awoken) Wake(mb); else if (mb.on && !mb.live) { mb.live = true; Send(mb, "OnEnable"); } }
                    else { StopRoutines(mb); if (mb.live) { mb.live = false; Send(mb, "OnDisable"); } }
                }
                foreach (var k in x.tr.kids.ToArray()) Visit(k.go, false);
            }
            Visit(g, true);
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || mb.go.asset || !mb.awoken || mb.destroyed || !mb.go.activeInHierarchy) return;
            if (mb.on && !mb.live) { mb.live = true; Send(mb, "OnEnable"); }
            else if (!mb.on && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (mb.destroyed || mb.go == null || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = e, method = method };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }
        static bool OwnerOk(Coroutine c) => !c.owner.destroyed && c.owner.go.activeInHierarchy;
        static void StopRoutines(MonoBehaviour mb) { foreach (var c in routines) if (c.owner == mb) c.Stop(); }
        static bool Ready(object w, Coroutine c)
        {
            switch (w)
            {
                case WaitForSeconds _: return now >= c.until - 1e-9;
                case Coroutine o: return o.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; return; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Log(x); c.Stop(); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = y; c.frame = frame; c.eofFrame = -1;
                if (y is WaitForSeconds w) c.until = now + w.seconds;
                else if (y is WaitForEndOfFrame) c.eofFrame = inFrame && !inEof ? frame : frame + 1;
                return;
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t) => destroys.Add((o, now + t));
        static void DueDestroys()
        {
            while (true)
            {
                var due = destroys.Where(d => d.due <= now + 1e-9).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.due <= now + 1e-9);
                foreach (var d in due) DestroyNow(d.o);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                void Collect(GameObject x) { all.Add(x); foreach (var k in x.tr.kids) Collect(k.go); }
                Collect(g);
                if (!g.asset)
                    foreach (var x in all)
                        foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb) Ending(mb);
                g.tr.par?.kids.Remove(g.tr);
                foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && !c.go.asset) Ending(mb);
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Ending(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            StopRoutines(mb);
            if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            if (mb.awoken) Send(mb, "OnDestroy");
        }

        // ---- instantiate: see the copy rule in the contract ----
        internal static T Clone<T>(T original, Vector3? pos, Quaternion? rot, Transform parent, bool worldStays) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            deferDepth++;
            try
            {
                var root = CopyObject(src, map);
                foreach (var kv in map.ToArray()) if (kv.Key is Component sc) CopyFields(sc, (Object)kv.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.tr.SetParent(parent, worldStays);
                if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
            }
            finally { deferDepth--; }
            if (deferDepth == 0) Flush();
            return (T)map[original];
        }
        static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.self = src.self;
            map[src] = g;
            if (src.tr is RectTransform) g.MakeRect();
            g.tr.lp = src.tr.lp; g.tr.lr = src.tr.lr; g.tr.ls = src.tr.ls;
            map[src.tr] = g.tr;
            foreach (var c in src.comps.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
                map[c] = n;
                g.Attach(n);
            }
            foreach (var k in src.tr.kids)
            {
                var kc = CopyObject(k.go, map);
                kc.tr.par = g.tr;
                g.tr.kids.Add(kc.tr);
            }
            return g;
        }
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                 && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!stub && (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the clone, whereas Unity's serializer fills a null field of a
            // [Serializable] class type with a new instance.
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) r.Add(CopyValue(x, map, depth));
                return r;
            }
            // A UnityEvent field gets a fresh, empty event, whereas Unity's Instantiate copies the
            // persistent listeners set up on the original's event.
            if (eventBase != null && eventBase.IsAssignableFrom(t)) return Activator.CreateInstance(t);
            if (t.IsClass && depth < 8 && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                var r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                for (var ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                    foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(r, CopyValue(f.GetValue(v), map, depth + 1));
                return r;
            }
            // Any other reference is shared with the original, for example a Dictionary or an
            // instance of a class without [Serializable]. Unity instead leaves such a field in the
            // clone as its constructor and field initializers set it.
            return v;
        }
    }
}
