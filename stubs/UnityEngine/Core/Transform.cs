// Stand-in for UnityEngine (engine): Transform (hierarchy, Find by name and path, local and world position,
// rotation and scale).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        protected internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Transform parent { get => parentTf; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTf is null ? lp : parentTf.TransformPoint(lp);
            set => lp = parentTf is null ? value : parentTf.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTf is null ? lr : parentTf.rotation * lr;
            set => lr = parentTf is null ? value : Quaternion.Inverse(parentTf.rotation) * value;
        }

        public Vector3 lossyScale => parentTf is null ? ls : Vector3.Scale(parentTf.lossyScale, ls);

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = lr * Vector3.Scale(ls, point) + lp;
            return parentTf is null ? p : parentTf.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTf is not null) point = parentTf.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(lr) * (point - lp), ls);
        }

        static Vector3 Divide(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == null) p = null;
            if (ReferenceEquals(p, parentTf) || destroyed) return;
            for (var a = p; a is not null; a = a.parentTf)
                if (ReferenceEquals(a, this)) { Debug.LogError("A transform cannot be parented to itself or its own child."); return; }
            bool wasActive = go.activeInHierarchy;
            var wp = position; var wr = rotation; var wsc = lossyScale;
            parentTf?.children.Remove(this);
            parentTf = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p is null ? wsc : Divide(wsc, p.lossyScale);
            }
            if (go.activeInHierarchy != wasActive)
                foreach (var g in go.Subtree()) g.RefreshSelf();
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here, unlike Unity, where SetSiblingIndex on a root
            // reorders it among the scene's root objects.
            if (parentTf is null) return;
            parentTf.children.Remove(this);
            parentTf.children.Insert(Math.Clamp(index, 0, parentTf.children.Count), this);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if (part.Length > 0 && (t = t.children.Find(c => c.go.m_name == part)) is null) return null;
            return t;
        }
    }
}
