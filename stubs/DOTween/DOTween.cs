// Stand-in for DOTween (DG.Tweening): tweens and sequences that move their values over game time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only five eases exist here, while DOTween's Ease offers many more, such as the Sine, Cubic,
    /// Elastic and Bounce families.
    /// </summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad }
    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool paused, started, owned, finished;
        internal bool TargetGone => !ReferenceEquals(target, null) && target == null;
        internal float FullDuration => loops > 1 ? duration * loops : duration;
        internal virtual void Begin() { }
        internal abstract void Apply(float local, int loop);

        // Moves to a time (the start value is taken the first time); true once complete.
        internal bool Goto(float time)
        {
            if (!started) { started = true; Begin(); }
            if (duration <= 0) { Apply(0, 0); return true; }
            int loop = (int)(time / duration);
            if (loops > 0 && loop >= loops) { Apply(duration, loops - 1); return true; }
            Apply(time - loop * duration, loop);
            return false;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        Vector3 from, to;
        internal bool angles;
        internal Vector3 shake;
        internal int vibrato;
        internal bool fadeOut;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            this.target = target; this.get = get; this.set = set; this.to = to; this.duration = duration;
        }

        internal override void Begin()
        {
            from = get();
            if (angles) to = new Vector3(from.x + Delta(from.x, to.x), from.y + Delta(from.y, to.y), from.z + Delta(from.z, to.z));
            if (vibrato > 0) to = from;
        }

        static float Delta(float a, float b) => ((b - a) % 360 + 540) % 360 - 180;

        internal override void Apply(float local, int loop)
        {
            float f = duration > 0 ? Math.Min(1f, local / duration) : 1f;
            if (vibrato > 0)
            {
                float k = f >= 1 ? 0 : (fadeOut ? 1 - f : 1), w = 2 * (float)Math.PI * vibrato * f;
                set(from + new Vector3(shake.x * (float)Math.Sin(w), shake.y * (float)Math.Sin(w + 2.1f), shake.z * (float)Math.Sin(w + 4.2f)) * k);
                return;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1 - f;
            float e = ease == Ease.Linear ? f : ease == Ease.InQuad ? f * f : ease == Ease.InOutQuad ? (f < 0.5f ? 2 * f * f : 1 - 2 * (1 - f) * (1 - f)) : f * (2 - f);
            Vector3 d = to - from;
            set(from + d * e + (loopType == LoopType.Incremental ? d * loop : Vector3.zero));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float last = -1;

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Insert(float at, Tween t)
        {
            t.owned = true;
            items.Add((at, t, null));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }
        public Sequence AppendCallback(TweenCallback c) => InsertCallback(duration, c);
        public Sequence InsertCallback(float at, TweenCallback c)
        {
            items.Add((at, null, c));
            duration = Math.Max(duration, at);
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        /// <summary>
        /// A Sequence's own ease is never applied here, while DOTween eases a sequence's whole
        /// timeline when SetEase is called on it.
        /// </summary>
        internal override void Apply(float local, int loop)
        {
            foreach (var (at, t, c) in items)
            {
                if (c != null) { if (last < at && at <= local) Engine.Invoke(() => c()); }
                else if (t.finished || local < at) continue;
                else if (t.TargetGone) t.finished = true;
                else t.finished = t.Goto(local - at);
            }
            last = local;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static TweenUpdater updater;

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            if (updater == null)
            {
                active.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<TweenUpdater>();
            }
            active.Add(t);
            return t;
        }

        internal static int Pause(UnityEngine.Object target)
        {
            int n = 0;
            foreach (var t in active) if (ReferenceEquals(t.target, target) && !t.paused && !t.owned) { t.paused = true; n++; }
            return n;
        }

        internal static void Update(float dt)
        {
            foreach (var t in active.ToArray())
            {
                if (t.paused && !t.owned && !t.TargetGone) continue;
                bool done = true;
                if (!t.owned && !t.TargetGone) { t.elapsed += dt; Engine.Invoke(() => done = t.Goto(t.elapsed)); }
                if (done) active.Remove(t);
            }
        }
    }

    public sealed class TweenUpdater : MonoBehaviour
    {
        void Update() => DOTween.Update(Time.deltaTime);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener V(UnityEngine.Object o, Func<Vector3> g, Action<Vector3> s, Vector3 to, float d) => DOTween.Add(new Tweener(o, g, s, to, d));
        static Tweener F(UnityEngine.Object o, Func<float> g, Action<float> s, float to, float d) => V(o, () => new Vector3(g(), 0, 0), v => s(v.x), new Vector3(to, 0, 0), d);

        public static Tweener DOScale(this Transform t, Vector3 to, float d) => V(t, () => t.localScale, v => t.localScale = v, to, d);
        public static Tweener DOMove(this Transform t, Vector3 to, float d) => V(t, () => t.position, v => t.position = v, to, d);
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float d) => V(t, () => t.localPosition, v => t.localPosition = v, to, d);
        public static Tweener DOMoveY(this Transform t, float to, float d) =>
            F(t, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, to, d);
        public static Tweener DOLocalMoveY(this Transform t, float to, float d) =>
            F(t, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, to, d);
        public static Tweener DORotate(this Transform t, Vector3 to, float d)
        {
            var tw = V(t, () => t.eulerAngles, v => t.eulerAngles = v, to, d); tw.angles = true; return tw;
        }
        /// <summary>
        /// randomness is ignored here, and each axis follows a fixed sine wave. DOTween varies the
        /// shake direction at random, by up to that many degrees.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform t, float d, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var tw = V(t, () => t.localEulerAngles, v => t.localEulerAngles = v, Vector3.zero, d);
            tw.shake = strength; tw.vibrato = Math.Max(1, vibrato); tw.fadeOut = fadeOut; return tw;
        }
        public static Tweener DOAnchorPosY(this RectTransform t, float to, float d) =>
            F(t, () => t.anchoredPosition.y, y => { var p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, to, d);
        public static Tweener DOAnchorPos3DX(this RectTransform t, float to, float d) =>
            F(t, () => t.anchoredPosition3D.x, x => { var p = t.anchoredPosition3D; p.x = x; t.anchoredPosition3D = p; }, to, d);
        public static Tweener DOAnchorPos3DY(this RectTransform t, float to, float d) =>
            F(t, () => t.anchoredPosition3D.y, y => { var p = t.anchoredPosition3D; p.y = y; t.anchoredPosition3D = p; }, to, d);
        public static Tweener DOFade(this Image i, float to, float d) => F(i, () => i.color.a, a => { var c = i.color; c.a = a; i.color = c; }, to, d);
        public static Tweener DOFade(this Text i, float to, float d) => F(i, () => i.color.a, a => { var c = i.color; c.a = a; i.color = c; }, to, d);
        public static Tweener DOFade(this SpriteRenderer i, float to, float d) => F(i, () => i.color.a, a => { var c = i.color; c.a = a; i.color = c; }, to, d);
        public static int DOPause(this Component c) => DOTween.Pause(c);
    }
}
