// Stand-in for UnityEngine (engine): 2D colliders (box, circle) with world bounds, overlap and ray tests; Collision2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public abstract Bounds bounds { get; }
        internal virtual bool IsCircle(out Vector2 center, out float radius) { center = default; radius = 0; return false; }

        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results)
        {
            int n = 0;
            foreach (var c in Active())
                if (n < results.Length && c != this && (filter.useTriggers || !c.isTrigger)
                    && (!filter.useLayerMask || (filter.layerMask & (1 << c.gameObject.layer)) != 0) && Touch(this, c))
                    results[n++] = c;
            return n;
        }

        internal static IEnumerable<Collider2D> Active()
        {
            foreach (var go in GameObject.AllLive)
                if (go.activeInHierarchy)
                    foreach (var c in go.GetComponents<Collider2D>())
                        if (c.enabled) yield return c;
        }

        internal static bool Touch(Collider2D a, Collider2D b)
        {
            bool ca = a.IsCircle(out var pa, out var ra), cb = b.IsCircle(out var pb, out var rb);
            if (ca && cb) return Vector2.Distance(pa, pb) <= ra + rb;
            if (ca) return BoxCircle(b.bounds, pa, ra);
            if (cb) return BoxCircle(a.bounds, pb, rb);
            // Boxes are tested here, and in Cast, by their axis-aligned world bounds, so a rotated
            // box reaches further than in Unity, which tests the turned shape.
            Vector3 lo = a.bounds.min, hi = a.bounds.max, olo = b.bounds.min, ohi = b.bounds.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y;
        }

        static bool BoxCircle(Bounds box, Vector2 c, float r)
        {
            Vector3 lo = box.min, hi = box.max;
            var near = new Vector2(Math.Clamp(c.x, lo.x, hi.x), Math.Clamp(c.y, lo.y, hi.y));
            return Vector2.Distance(near, c) <= r;
        }

        // Distance along the unit direction d from o to the shape within max; 0 when o starts inside.
        internal bool Cast(Vector2 o, Vector2 d, float max, out float t)
        {
            t = 0;
            if (IsCircle(out var c, out var r))
            {
                Vector2 f = o - c;
                float b = Vector2.Dot(f, d), cc = Vector2.Dot(f, f) - r * r;
                if (cc <= 0) return true;
                float disc = b * b - cc;
                if (disc < 0) return false;
                t = -b - MathF.Sqrt(disc);
                return t >= 0 && t <= max;
            }
            Vector3 lo = bounds.min, hi = bounds.max;
            float tmin = 0, tmax = max;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, l = i == 0 ? lo.x : lo.y, h = i == 0 ? hi.x : hi.y;
                if (MathF.Abs(di) < 1e-8f) { if (oi < l || oi > h) return false; continue; }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = MathF.Max(tmin, t1); tmax = MathF.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        protected Vector2 WorldCenter => transform.TransformPoint(offset);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds
        {
            get
            {
                var b = new Bounds(transform.TransformPoint(offset), Vector3.zero);
                Vector3 lo = b.center, hi = b.center;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3(offset.x + size.x * (i % 2 - 0.5f), offset.y + size.y * (i / 2 - 0.5f)));
                    lo = new Vector3(MathF.Min(lo.x, p.x), MathF.Min(lo.y, p.y), lo.z);
                    hi = new Vector3(MathF.Max(hi.x, p.x), MathF.Max(hi.y, p.y), hi.z);
                }
                b.SetMinMax(lo, hi);
                return b;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool IsCircle(out Vector2 center, out float r)
        {
            center = WorldCenter;
            Vector2 ax = transform.TransformPoint(new Vector3(offset.x + 1, offset.y)), ay = transform.TransformPoint(new Vector3(offset.x, offset.y + 1));
            r = radius * MathF.Max(Vector2.Distance(ax, center), Vector2.Distance(ay, center));
            return true;
        }

        public override Bounds bounds
        {
            get { IsCircle(out var c, out var r); return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(2 * r, 2 * r, 0)); }
        }
    }

    /// <summary>
    /// Holds only the other collider, unlike Unity's Collision2D, which also carries contact points
    /// and relative velocity.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision2D(Collider2D collider) { this.collider = collider; }
    }
}
