// Stand-in for UnityEngine's 2D physics without forces: box and circle overlaps, checked each frame after Update, send
// OnTriggerEnter2D / OnCollisionEnter2D when a pair begins to touch; Rigidbody2D only stores its settings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => go.GetComponentInParent<Rigidbody2D>(true);
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public ContactPoint2D[] contacts;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider.transform;
        public GameObject gameObject => transform.gameObject;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static (int, int) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            var k = Key(collider1, collider2);
            if (ignore) { ignored.Add(k); touching.Remove(k); } else ignored.Remove(k);
        }
        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        class Shape { public Collider2D c; public Rigidbody2D rb; public Vector2 center, half; public float r; public bool circle; }

        internal static void Step()
        {
            var shapes = new List<Shape>();
            foreach (var g in Engine.Live())
                foreach (var comp in g.comps)
                {
                    if (!(comp is Collider2D c) || !c.on || c.destroyed) continue;
                    var t = g.tr; var ls = t.lossyScale;
                    var s = new Shape { c = c, rb = c.attachedRigidbody, center = t.TransformPoint(c.offset) };
                    if (c is CircleCollider2D cc) { s.circle = true; s.r = cc.radius * Math.Max(Math.Abs(ls.x), Math.Abs(ls.y)); s.half = new Vector2(s.r, s.r); }
                    else if (c is BoxCollider2D bc) s.half = new Vector2(Math.Abs(bc.size.x * ls.x), Math.Abs(bc.size.y * ls.y)) / 2f;
                    else continue;
                    shapes.Add(s);
                }
            var sorted = shapes.OrderBy(s => s.center.x - s.half.x).ThenBy(s => s.c.id).ToList();
            var now = new HashSet<(int, int)>();
            var fresh = new List<(Shape a, Shape b, Vector2 p)>();
            for (int i = 0; i < sorted.Count; i++)
            {
                var a = sorted[i];
                for (int j = i + 1; j < sorted.Count; j++)
                {
                    var b = sorted[j];
                    if (b.center.x - b.half.x >= a.center.x + a.half.x) break;
                    if (Math.Abs(a.center.y - b.center.y) >= a.half.y + b.half.y) continue;
                    if ((a.rb == null && b.rb == null) || (object)a.rb == b.rb) continue;
                    var k = Key(a.c, b.c);
                    if (ignored.Contains(k) || !Overlap(a, b, out var p)) continue;
                    now.Add(k);
                    if (!touching.Contains(k)) fresh.Add((a, b, p));
                }
            }
            // Pairs that stop touching are only left out of the new set. No OnTriggerExit2D,
            // OnCollisionExit2D or Stay message is ever sent, unlike Unity. A pair that separates
            // and touches again gets a fresh Enter.
            touching = now;
            foreach (var (a, b, p) in fresh)
            {
                if (a.c.isTrigger || b.c.isTrigger) { Tell(a, "OnTriggerEnter2D", b.c); Tell(b, "OnTriggerEnter2D", a.c); }
                else { Tell(a, "OnCollisionEnter2D", Hit(a, b, p)); Tell(b, "OnCollisionEnter2D", Hit(b, a, p)); }
            }
        }

        /// <summary>
        /// Only one contact is reported, with just its point: the middle of the overlap for two
        /// boxes, the first circle's edge toward the second for two circles, and the box point
        /// nearest the circle's centre otherwise. Unity can report several contacts, each with a
        /// normal.
        /// </summary>
        static Collision2D Hit(Shape self, Shape other, Vector2 p) => new Collision2D
        {
            collider = other.c, rigidbody = other.rb, contacts = new[] { new ContactPoint2D { point = p } }
        };

        static void Tell(Shape s, string message, object arg)
        {
            var targets = new List<GameObject> { s.c.go };
            if (s.rb != null && s.rb.go != s.c.go) targets.Add(s.rb.go);
            foreach (var g in targets)
                if (!g.destroyed)
                    foreach (var c in g.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Send(mb, message, arg);
        }

        static bool Overlap(Shape a, Shape b, out Vector2 p)
        {
            // Boxes are compared as axis-aligned rectangles, sized by scale alone. A rotated box
            // keeps its unrotated extents here, whereas Unity's BoxCollider2D turns with its
            // transform.
            if (!a.circle && !b.circle)
            {
                float x0 = Math.Max(a.center.x - a.half.x, b.center.x - b.half.x), x1 = Math.Min(a.center.x + a.half.x, b.center.x + b.half.x);
                float y0 = Math.Max(a.center.y - a.half.y, b.center.y - b.half.y), y1 = Math.Min(a.center.y + a.half.y, b.center.y + b.half.y);
                p = new Vector2((x0 + x1) / 2, (y0 + y1) / 2);
                return x0 < x1 && y0 < y1;
            }
            if (a.circle && b.circle)
            {
                var d = b.center - a.center;
                p = a.center + d.normalized * a.r;
                return d.magnitude < a.r + b.r;
            }
            var box = a.circle ? b : a; var cir = a.circle ? a : b;
            p = new Vector2(Math.Clamp(cir.center.x, box.center.x - box.half.x, box.center.x + box.half.x),
                            Math.Clamp(cir.center.y, box.center.y - box.half.y, box.center.y + box.half.y));
            return (p - cir.center).magnitude < cir.r;
        }
    }
}
