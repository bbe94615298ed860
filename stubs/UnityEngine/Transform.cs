// Stands in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, world and local placement).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }
        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            var q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) lr = lr * q; else rotation = q * rotation;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            for (var t = p; t != null; t = t.par) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy, wasAsset = gameObject.IsAsset;
            if (par != null) par.children.Remove(this);
            par = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                var s = par == null ? Vector3.one : par.lossyScale;
                ls = new Vector3(s.x == 0 ? ws.x : ws.x / s.x, s.y == 0 ? ws.y : ws.y / s.y, s.z == 0 ? ws.z : ws.z / s.z);
            }
            if (!wasAsset) EngineHost.ActiveChanged(gameObject, was);
        }
        public void SetSiblingIndex(int index)
        {
            if (par == null) return;
            par.children.Remove(this);
            par.children.Insert(Mathf.Clamp(index, 0, par.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        internal void ReplaceWithRect()
        {
            var r = new RectTransform { go = go, lp = lp, lr = lr, ls = ls, par = par };
            r.children.AddRange(children);
            foreach (var c in children) c.par = r;
            if (par != null) par.children[par.children.IndexOf(this)] = r;
            go.components[go.components.IndexOf(this)] = r;
            go.tr = r;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Just the local x and y, with no anchors, while Unity measures anchoredPosition from the
        /// anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return new Vector2(lp.x, lp.y); } set { lp = new Vector3(value.x, value.y, lp.z); } }
        /// <summary>
        /// Takes sizeDelta as the full size, which in Unity holds only when the anchors coincide.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
