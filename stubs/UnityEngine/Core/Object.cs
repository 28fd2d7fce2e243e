// Stand-in for UnityEngine (engine): Object (names, Unity's null rule for destroyed objects, Instantiate as a copy
// of the hierarchy, Destroy at the end of the frame, DontDestroyOnLoad, FindObjectsOfType), ScriptableObject, TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string m_name;

        public string name
        {
            get => this is Component c && c.go is not null ? c.go.m_name : m_name;
            set { if (this is Component c && c.go is not null) c.go.m_name = value; else m_name = value; }
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) EngineHost.doomed.Add((obj, EngineHost.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            if (IsNull(g)) return;
            if (g.tf.parentTf is not null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else g.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).OfType<T>().ToArray();

        // The engine's side of Destroy: OnDisable, then OnDestroy, then the object (and its children) compare equal to null.
        internal static void DestroyNow(Object o)
        {
            if (IsNull(o)) return;
            if (o is GameObject g)
            {
                if (g.asset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                var tree = g.Subtree();
                var scripts = tree.SelectMany(x => x.comps).OfType<MonoBehaviour>().ToList();
                foreach (var mb in scripts)
                    if (mb.live && !mb.destroyed) { mb.live = false; EngineHost.Send(mb, "OnDisable"); }
                foreach (var mb in scripts)
                    if (mb.awoken && !mb.destroyed) { mb.awoken = false; EngineHost.Send(mb, "OnDestroy"); }
                if (g.destroyed) return;
                g.tf.parentTf?.children.Remove(g.tf);
                g.tf.parentTf = null;
                var gone = new HashSet<GameObject>(tree, ReferenceEqualityComparer.Instance);
                GameObject.all.RemoveAll(gone.Contains);
                EngineHost.behaviours.RemoveAll(b => gone.Contains(b.go));
                foreach (var x in tree) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (o is Component c)
            {
                if (c.go.asset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; EngineHost.Send(mb, "OnDisable"); }
                    if (mb.awoken) { mb.awoken = false; EngineHost.Send(mb, "OnDestroy"); }
                    EngineHost.behaviours.RemoveAll(b => ReferenceEquals(b, mb));
                }
                c.go.comps.RemoveAll(x => ReferenceEquals(x, c));
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            EngineHost.Defer(() =>
            {
                root = CloneTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component c && c is not Transform) CopyFields(c, kv.Value, map);
                var t = root.tf;
                if (parent == null) { t.lp = src.tf.position; t.lr = src.tf.rotation; }
                else t.SetParent(parent, false);
                if (place) { t.position = position; t.rotation = rotation; }
            });
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, active = s.active };
            map[s] = g;
            map[s.tf] = g.tf;
            g.tf.lp = s.tf.lp; g.tf.lr = s.tf.lr; g.tf.ls = s.tf.ls;
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
            }
            foreach (var ch in s.tf.children)
            {
                var cg = CloneTree(ch.go, map);
                cg.tf.parentTf = g.tf;
                g.tf.children.Add(cg.tf);
            }
            return g;
        }

        // The fields a copy takes: for game types what Unity serializes; for the stand-ins' own types every field
        // (they keep their state in plain fields), never the engine's bookkeeping in the core base classes.
        static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] core = { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(GameObject) };

        internal static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static FieldInfo[] Fields(Type type)
        {
            if (copied.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && Array.IndexOf(core, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Object).Assembly ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : Serialized(f)) list.Add(f);
            return copied[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
        }

        // References into the copied hierarchy point at the copies; collections, [Serializable] data and the stand-ins'
        // own data objects (e.g. AnimatorControllerParameter) are copied, not shared; runtime listeners (delegates) are not carried over.
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map != null && map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return arr;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 8) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) if (!(x is Delegate)) list.Add(CloneValue(x, map, depth));
                return list;
            }
            // This stub copies dictionaries into the clone, unlike Unity, which does not serialize
            // Dictionary fields, so a Unity clone keeps the value its constructor or field
            // initializer gives.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) dict[CloneValue(e.Key, map, depth)] = CloneValue(e.Value, map, depth);
                return dict;
            }
            if (!(v is Delegate) && (t.Assembly == typeof(Object).Assembly || (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly))
            {
                var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// This stub only constructs the object; Unity's CreateInstance also sends Awake and
        /// OnEnable to the new ScriptableObject.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }
}
