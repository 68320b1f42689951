// Stand-in for UnityEngine's MonoBehaviour, coroutines and yield instructions (WaitForSeconds, WaitForFixedUpdate, WaitForEndOfFrame, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, pending, live;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            IEnumerator e = null;
            try { e = m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator; }
            catch (Exception x) { Engine.Log(x); return null; }
            if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.routines) if (c.owner == this && c.root == routine && routine != null) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.routines) if (c.owner == this && c.method == methodName) c.Stop(); }
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame, eofFrame = -1;
        internal double until;
        internal bool done;
        internal void Stop() { done = true; stack.Clear(); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Subclasses report completion with Complete() (or set progress), or override isDone/progress.
    public class AsyncOperation : YieldInstruction
    {
        protected bool done;
        protected float progressValue;
        public virtual bool isDone => done;
        public virtual float progress => progressValue;
        /// <summary>
        /// This stub only stores the flag; in Unity, a scene load with this set to false stops at
        /// progress 0.9, and isDone stays false until the flag is set back to true.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        protected internal void Complete()
        {
            done = true;
            progressValue = 1f;
        }
    }
}
