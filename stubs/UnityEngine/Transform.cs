// Stand-in for UnityEngine's Transform and RectTransform: local TRS values, hierarchy, world conversions, plain UI rect values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
        public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
        /// <summary>
        /// Scales by lossyScale one component at a time, then rotates and offsets. Unity's
        /// TransformPoint uses the full local-to-world matrix, so the two give different points
        /// when a rotated ancestor has non-uniform scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root => par == null ? this : par.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform hit = null;
                foreach (var k in t.kids) if (k.go.name == part) { hit = k; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == par) return;
            for (var a = p; a != null; a = a.par) if (a == this) return;
            var wp = position; var wr = rotation; var wl = lossyScale;
            bool was = go.activeInHierarchy;
            par?.kids.Remove(this);
            par = p;
            if (p != null) { p.kids.Add(this); if (!go.asset && !p.go.asset) Engine.MoveToScene(go, p.go.sd); }
            if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? wl : Div(wl, p.lossyScale); }
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go, !was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set { var max = offsetMax; sizeDelta = max - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set { var min = offsetMin; sizeDelta = value - min; anchoredPosition = min + Vector2.Scale(sizeDelta, pivot); }
        }
        public Rect rect
        {
            get
            {
                var s = sizeDelta;
                if (par is RectTransform p && anchorMin != anchorMax) { var pr = p.rect; s += Vector2.Scale(new Vector2(pr.width, pr.height), anchorMax - anchorMin); }
                return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
            }
        }
    }
}
