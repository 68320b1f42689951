// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode) and UnityEngine.Resources: scenes are
// registered builders (Engine.RegisterScene), loaded and unloaded at the end of a frame; Resources returns registered assets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData { internal string name; internal bool loaded = true; }

    internal sealed class SceneOp : AsyncOperation
    {
        internal string name;
        internal LoadSceneMode mode;
        internal SceneData unload;
        internal bool async;
        internal int steps;
        /// <summary>
        /// Progress rises by a fixed 0.3 each frame, to 0.3, 0.6 and then 0.9, whatever the scene
        /// holds. In Unity, progress follows the real load before holding at 0.9 while activation
        /// is not allowed.
        /// </summary>
        internal void Climb() { steps++; progressValue = Math.Min(0.9f, steps * 0.3f); }
        internal void Finish() => Complete();
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneData d;
        internal Scene(SceneData d) { this.d = d; }
        public string name => d?.name;
        public GameObject[] GetRootGameObjects() { var sd = d; return Engine.objects.Where(g => !g.destroyed && sd != null && g.sd == sd && g.tr.par == null).ToArray(); }
    }

    public static class SceneManager
    {
        public static int sceneCount => Engine.loaded.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loaded[index]);

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneName, mode, false);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneName, mode, true);
        public static AsyncOperation UnloadSceneAsync(string sceneName) => Unload(Engine.loaded.LastOrDefault(s => s.name == sceneName));

        static SceneOp Queue(string name, LoadSceneMode mode, bool async)
        {
            if (name == null || !Engine.sceneBuilders.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new SceneOp { name = name, mode = mode, async = async };
            Engine.sceneOps.Add(op);
            return op;
        }
        static SceneOp Unload(SceneData sd)
        {
            if (sd == null) { Debug.LogError("Scene to unload is invalid"); return null; }
            if (Engine.loaded.Count < 2) { Debug.LogError("Unloading the last loaded scene " + sd.name + " is not supported"); return null; }
            var op = new SceneOp { unload = sd };
            Engine.sceneOps.Add(op);
            return op;
        }

        // Runs at the end of each frame: queued loads and unloads in order; async loads climb to 0.9, then wait for activation.
        internal static void Process()
        {
            foreach (var op in Engine.sceneOps.ToArray())
            {
                if (op.unload != null) UnloadNow(op.unload);
                else if (op.async && (op.steps < 3 || !op.allowSceneActivation)) { if (op.steps < 3) op.Climb(); continue; }
                else LoadNow(op.name, op.mode);
                Engine.sceneOps.Remove(op);
                op.Finish();
            }
        }
        internal static void DestroyObjects(SceneData sd)
        {
            foreach (var g in Engine.objects.ToArray()) if (!g.destroyed && g.sd == sd && g.tr.par == null) Engine.DestroyNow(g);
        }
        static void UnloadNow(SceneData sd)
        {
            if (!sd.loaded) return;
            DestroyObjects(sd);
            sd.loaded = false;
            Engine.loaded.Remove(sd);
            if (Engine.active == sd) Engine.active = Engine.loaded.FirstOrDefault();
        }
        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in Engine.loaded.ToArray()) { DestroyObjects(s); s.loaded = false; }
                Engine.loaded.Clear();
                Engine.active = null;
            }
            var sd = new SceneData { name = name };
            Engine.loaded.Add(sd);
            if (Engine.active == null) Engine.active = sd;
            var prev = Engine.buildTarget;
            Engine.buildTarget = sd;
            Engine.deferDepth++;
            try { Engine.sceneBuilders[name](); }
            catch (Exception e) { Engine.Log(e); }
            finally { Engine.deferDepth--; Engine.buildTarget = prev; }
            if (Engine.deferDepth == 0) Engine.Flush();
        }
    }
}

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (path == null || !Engine.resources.TryGetValue(path, out var a) || a == null) return null;
            if (type.IsInstanceOfType(a)) return a;
            return a is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }
    }
}
