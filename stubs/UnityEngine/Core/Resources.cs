// Stand-in for UnityEngine (engine): Resources.Load from JSON files under EngineHost.ResourcesFolder (text assets,
// prefabs, ScriptableObject fields; blank placeholders for art) and JsonUtility on top of Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (typeof(Component).IsAssignableFrom(type)) return (Load(path, typeof(GameObject)) as GameObject)?.GetComponent(type);
            if (cache.TryGetValue((path, type), out var found)) return found;
            var file = Path.Combine(EngineHost.ResourcesFolder, path + ".json");
            var text = File.Exists(file) ? File.ReadAllText(file) : null;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            // Apart from TextAsset, a missing file still yields an asset here: an empty instance
            // of the type, or an empty GameObject for a prefab. Unity's Resources.Load returns
            // null when nothing is at the path.
            if (text == null) Debug.LogWarning("Resources: no asset at '" + path + "' (" + type.Name + ")" + (type == typeof(TextAsset) ? "" : ", using a blank placeholder"));
            Object o;
            if (type == typeof(TextAsset)) o = text == null ? null : new TextAsset(text);
            else if (type == typeof(GameObject)) return BuildPrefab(path, name, text == null ? new JObject() : JObject.Parse(text));
            else
            {
                try { o = (Object)Activator.CreateInstance(type, true); }
                catch (Exception e) { Debug.LogWarning("Resources: cannot make a " + type.Name + ": " + e.Message); o = null; }
            }
            if (o != null) o.name = name;
            cache[(path, type)] = o;
            if (o != null && text != null && type != typeof(TextAsset)) SetFields(o, JObject.Parse(text), null);
            return o;
        }

        // A prefab asset: built once, outside the scene (no lifecycle, not found by Find); fields are set after the
        // whole hierarchy exists so that paths inside it resolve.
        static GameObject BuildPrefab(string path, string name, JObject json)
        {
            var fields = new List<(Component, JObject)>();
            GameObject root;
            EngineHost.assetMode++;
            try { root = Build(json, name, fields); }
            finally { EngineHost.assetMode--; }
            cache[(path, typeof(GameObject))] = root;
            foreach (var (c, f) in fields) SetFields(c, f, root);
            return root;
        }

        static GameObject Build(JObject j, string name, List<(Component, JObject)> fields)
        {
            var g = new GameObject((string)j["name"] ?? name) { tag = (string)j["tag"] ?? "Untagged", layer = (int?)j["layer"] ?? 0, active = (bool?)j["active"] ?? true };
            g.tf.lp = Vec(j["position"]) ?? Vector3.zero;
            g.tf.lr = Vec(j["rotation"]) is Vector3 r ? Quaternion.Euler(r) : Quaternion.identity;
            g.tf.ls = Vec(j["scale"]) ?? Vector3.one;
            foreach (JObject c in j["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                if (type == null || !typeof(Component).IsAssignableFrom(type)) { Debug.LogWarning("Prefab " + g.name + ": unknown component type '" + c["type"] + "'"); continue; }
                if (type == typeof(Transform)) continue;
                var comp = g.AddComponent(type);
                if (comp is Behaviour b && c["enabled"] != null) b.m_enabled = (bool)c["enabled"];
                if (c["fields"] is JObject f) fields.Add((comp, f));
            }
            foreach (JObject ch in j["children"] ?? new JArray()) Build(ch, "GameObject", fields).tf.SetParent(g.tf, false);
            return g;
        }

        static Vector3? Vec(JToken t) => t is JArray a ? new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0f) : (Vector3?)null;

        static Type FindType(string name)
        {
            if (name == null) return null;
            if (types.TryGetValue(name, out var t)) return t;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            t = assemblies.Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            if (t == null) try { t = Type.GetType(name + ", Game"); } catch (IOException) { }
            t ??= assemblies.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => x.Name == name && typeof(Object).IsAssignableFrom(x));
            return types[name] = t;
        }

        static void SetFields(object target, JObject fields, GameObject root)
        {
            foreach (var p in fields.Properties())
            {
                FieldInfo f = null;
                for (var t = target.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(p.Name, Members);
                if (f == null) { Debug.LogWarning(target.GetType().Name + " has no field '" + p.Name + "'"); continue; }
                try { f.SetValue(target, Convert(p.Value, f.FieldType, root)); }
                catch (Exception e) { Debug.LogWarning(target.GetType().Name + "." + p.Name + ": " + e.Message); }
            }
        }

        static bool IsRef(Type t) => typeof(Object).IsAssignableFrom(t) || t.IsInterface;

        static object Convert(JToken v, Type t, GameObject root)
        {
            if (v.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (IsRef(t) && v.Type == JTokenType.String) return Ref((string)v, t, root);
            var elem = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem != null && IsRef(elem) && v is JArray items)
            {
                var list = items.Select(x => Convert(x, elem, root)).ToList();
                IList r = t.IsArray ? Array.CreateInstance(elem, list.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++) if (t.IsArray) r[i] = list[i]; else r.Add(list[i]);
                return r;
            }
            if (t.IsValueType && !t.IsPrimitive && !t.IsEnum && v is JArray nums)
            {
                var o = Activator.CreateInstance(t);
                var fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < Math.Min(fs.Length, nums.Count); i++) fs[i].SetValue(o, nums[i].ToObject(fs[i].FieldType));
                return o;
            }
            return v.ToObject(t, JsonUtility.serializer);
        }

        // "" is the prefab root, "a/b" a path under it, "@path" another asset under Resources.
        static object Ref(string s, Type t, GameObject root)
        {
            if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) && !t.IsInterface) return Load(s.TrimStart('@'), t);
            var g = s.StartsWith("@") || root == null
                ? Load(s.TrimStart('@'), typeof(GameObject)) as GameObject
                : (s.Length == 0 ? root.tf : root.tf.Find(s))?.go;
            object r = t == typeof(GameObject) ? g : g?.GetComponent(t);
            if (r == null) Debug.LogWarning("Prefab " + root?.name + ": nothing of type " + t.Name + " at '" + s + "'");
            return r;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver(), ObjectCreationHandling = ObjectCreationHandling.Replace };
        internal static readonly JsonSerializer serializer = JsonSerializer.Create(settings);

        /// <summary>
        /// Unity's JsonUtility.FromJson throws for types derived from UnityEngine.Object and reads
        /// neither dictionaries nor a top-level array; this reads whatever Newtonsoft.Json can read
        /// with these settings.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        // Unity's rule: public or [SerializeField] fields, not [NonSerialized]; no properties; enums as numbers.
        // Easy Save's stand-in serializes with the same rule.
        internal sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                var r = new List<MemberInfo>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    r.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Object.Serialized));
                return r;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}
