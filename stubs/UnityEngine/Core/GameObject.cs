// Stand-in for UnityEngine (engine): GameObject (components, tags, layers, active self/in hierarchy, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform tf;
        internal bool active = true, pending, asset, keep;

        /// <summary>
        /// This stub accepts any string; Unity rejects a tag that is not defined in the project's
        /// tag list with an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// This stub accepts any int; Unity only allows layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_name = name;
            tf = new Transform { go = this };
            comps.Add(tf);
            if (EngineHost.assetMode > 0) { asset = true; return; }
            all.Add(this);
            if (EngineHost.defer > 0) { pending = true; EngineHost.deferred.Add(this); }
        }

        internal static IEnumerable<GameObject> AllLive => all.ToArray();

        public Transform transform => tf;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tf.parentTf is null || tf.parentTf.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            foreach (var g in Subtree()) g.RefreshSelf();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            (c as MonoBehaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, List<T> found, bool includeInactive)
        {
            found.AddRange(g.comps.OfType<T>());
            foreach (var ch in g.tf.children)
                if (includeInactive || ch.go.active) Collect(ch.go, found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = tf; t is not null; t = t.parentTf)
                if (t.go.activeInHierarchy)
                    foreach (var c in t.go.comps) if (c is T r) return r;
            return default;
        }

        // Active objects by name; a name with '/' is a path whose first part names an object.
        public static GameObject Find(string name)
        {
            var parts = name.Split('/', 2);
            foreach (var g in all)
                if (g.m_name == parts[0])
                {
                    var t = parts.Length > 1 ? g.tf.Find(parts[1]) : g.tf;
                    if (t is not null && t.go.activeInHierarchy) return t.go;
                }
            return null;
        }

        // Calls a Unity message (e.g. OnTriggerEnter2D) on every enabled script of this object.
        internal void Dispatch(string method, params object[] args)
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && mb.live && !mb.destroyed) EngineHost.Send(mb, method, args);
        }

        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].tf.children.Select(c => c.go));
            return list;
        }

        internal void RefreshSelf()
        {
            foreach (var c in comps.ToArray()) (c as MonoBehaviour)?.Refresh();
        }
    }
}
