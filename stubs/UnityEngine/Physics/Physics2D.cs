// Stand-in for UnityEngine (engine): Physics2D ray queries, RaycastHit2D, ContactFilter2D, and the fixed-step
// contact pass that sends trigger/collision messages from overlapping colliders (no solver).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers, useLayerMask;
        public LayerMask layerMask;
        public void SetLayerMask(LayerMask mask) { layerMask = mask; useLayerMask = true; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Collider2D.Active())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(origin, d, distance, out float t))
                    hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, distance = t });
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            return all.Length > 0 ? all[0] : default;
        }

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            var all = RaycastAll(origin, direction, distance, layerMask);
            int n = Math.Min(all.Length, results.Length);
            Array.Copy(all, results, n);
            return n;
        }

        // Unordered collider pair currently touching; value = trigger contact.
        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D a, b;
            public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a);
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();

        [ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.FixedTick += FixedStep;
            EngineHost.Resetting += () => touching.Clear();
        }

        /// <summary>
        /// Bodies are moved before the contact pass but never pushed apart, so solid colliders sink
        /// into one another and keep sending Stay messages, unlike Unity, which separates them.
        /// </summary>
        static void FixedStep(float dt)
        {
            foreach (var go in GameObject.AllLive)
                if (go.activeInHierarchy)
                    foreach (var rb in go.GetComponents<Rigidbody2D>()) rb.Step(dt);

            var cols = Collider2D.Active().ToList();
            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !Dynamic(ra) && !Dynamic(rb) || !Collider2D.Touch(a, b)) continue;
                    now[new Pair(a, b)] = trigger;
                }
            var before = touching;
            touching = now;
            foreach (var kv in now) Send(kv.Key, kv.Value, before.ContainsKey(kv.Key) ? "Stay" : "Enter");
            foreach (var kv in before) if (!now.ContainsKey(kv.Key)) Send(kv.Key, kv.Value, "Exit");
        }

        static bool Dynamic(Rigidbody2D rb) => rb != null && !rb.isKinematic;

        static void Send(Pair p, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Notify(p.a, p.b, trigger, message);
            Notify(p.b, p.a, trigger, message);
        }

        static void Notify(Collider2D self, Collider2D other, bool trigger, string message)
        {
            if (self == null) return;
            object arg = trigger ? other : new Collision2D(other);
            self.gameObject.Dispatch(message, arg);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.Dispatch(message, arg);
        }
    }
}
