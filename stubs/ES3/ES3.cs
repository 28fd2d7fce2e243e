// Stand-in for Easy Save 3 (ES3, global namespace): keyed values saved to Application.persistentDataPath/<file> as
// one JSON document {key: {"__type": ..., "value": ...}}, written by Newtonsoft.Json with Unity's field rules, the
// whole file AES-encrypted with the settings' password. The ES3Type classes found in the loaded assemblies are
// called for the types they cover, wherever such a value occurs in the saved object graph.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ES3Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    public enum EncryptionType { AES }

    public static void Save<T>(string key, T value, ES3Settings settings)
    {
        var root = ReadDocument(settings) ?? new JObject();
        var type = value == null ? typeof(T) : value.GetType();
        root[key] = new JObject
        {
            ["__type"] = type.FullName + "," + type.Assembly.GetName().Name,
            ["value"] = value == null ? JValue.CreateNull() : JToken.FromObject(value, ES3TypeMgr.Serializer)
        };
        WriteDocument(settings, root);
    }

    public static T Load<T>(string key, ES3Settings settings)
    {
        var entry = ReadDocument(settings)?[key] ?? throw new KeyNotFoundException("Key \"" + key + "\" was not found in " + settings.path);
        return (T)entry["value"].ToObject(Type.GetType((string)entry["__type"], true), ES3TypeMgr.Serializer);
    }

    public static bool KeyExists(string key, ES3Settings settings)
    {
        return ReadDocument(settings)?[key] != null;
    }

    static string FullPath(ES3Settings settings)
    {
        return Path.Combine(Application.persistentDataPath, settings.path);
    }

    static JObject ReadDocument(ES3Settings settings)
    {
        var file = FullPath(settings);
        if (!File.Exists(file))
            return null;
        var bytes = File.ReadAllBytes(file);
        bytes = Decrypt(bytes, settings.encryptionPassword);
        return JObject.Parse(Encoding.UTF8.GetString(bytes));
    }

    static void WriteDocument(ES3Settings settings, JObject root)
    {
        var file = FullPath(settings);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        var bytes = Encoding.UTF8.GetBytes(root.ToString(Formatting.None));
        bytes = Encrypt(bytes, settings.encryptionPassword);
        File.WriteAllBytes(file, bytes);
    }

    // File layout: 16-byte salt, 16-byte IV, AES-256-CBC cipher text; the key is PBKDF2-SHA256 of the password.
    const int SaltSize = 16, Iterations = 10000;

    static Aes CreateAes(string password, byte[] salt, byte[] iv)
    {
        var aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA256, 32);
        aes.IV = iv;
        return aes;
    }

    static byte[] Encrypt(byte[] plain, string password)
    {
        var salt = RandomNumberGenerator.GetBytes(SaltSize);
        var iv = RandomNumberGenerator.GetBytes(16);
        using var aes = CreateAes(password, salt, iv);
        return salt.Concat(iv).Concat(aes.EncryptCbc(plain, iv)).ToArray();
    }

    static byte[] Decrypt(byte[] data, string password)
    {
        var salt = data[..SaltSize];
        var iv = data[SaltSize..(SaltSize + 16)];
        using var aes = CreateAes(password, salt, iv);
        return aes.DecryptCbc(data[(SaltSize + 16)..], iv);
    }
}

public class ES3Settings
{
    public string path;
    public string encryptionPassword;

    public ES3Settings(string path, ES3.EncryptionType encryptionType, string encryptionPassword)
    {
        this.path = path;
        this.encryptionPassword = encryptionPassword;
    }
}

// Names the members a generated ES3Type saves; the stand-in needs no more than what the type's WriteObject writes.
[AttributeUsage(AttributeTargets.Class)]
public class ES3PropertiesAttribute : Attribute
{
    public ES3PropertiesAttribute(params string[] members) { }
}

// Writes the properties of one object that an ES3Type saves.
public class ES3Writer
{
    readonly JObject target;
    readonly JsonSerializer serializer;

    internal ES3Writer(JObject target, JsonSerializer serializer)
    {
        this.target = target;
        this.serializer = serializer;
    }

    public void WriteProperty(string name, object value)
    {
        target[name] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
    }

    public void WriteProperty(string name, object value, ES3Type type)
    {
        target[name] = value == null ? JValue.CreateNull() : type.Write(value, serializer);
    }
}

// Reads the properties of one object that an ES3Type loads; Read reads the current property, which starts at the first.
public class ES3Reader
{
    readonly JObject source;
    readonly JsonSerializer serializer;
    JToken current;

    internal ES3Reader(JObject source, JsonSerializer serializer)
    {
        this.source = source;
        this.serializer = serializer;
        current = source.Properties().FirstOrDefault()?.Value;
    }

    public IEnumerable Properties
    {
        get
        {
            foreach (var property in source.Properties())
            {
                current = property.Value;
                yield return property.Name;
            }
        }
    }

    public T Read<T>()
    {
        return current.ToObject<T>(serializer);
    }

    public T Read<T>(ES3Type type)
    {
        return (T)type.Read(current, serializer);
    }

    // The values are read by name from the parsed document, so skipping one needs no work.
    public void Skip() { }

    internal void Populate(object obj)
    {
        using var reader = source.CreateReader();
        serializer.Populate(reader, obj);
    }
}

// Finds the ES3Type classes of the loaded assemblies and builds the serializer that calls them.
static class ES3TypeMgr
{
    static Dictionary<Type, ES3Type> types;
    static JsonSerializer serializer;

    internal static JsonSerializer Serializer
    {
        get
        {
            if (serializer == null)
            {
                types = new Dictionary<Type, ES3Type>();
                var own = typeof(ES3Type).Assembly;
                var found = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == own || a.GetReferencedAssemblies().Any(n => n.Name == own.GetName().Name))
                    .SelectMany(a => a.GetTypes())
                    .Where(t => typeof(ES3Type).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    .OrderBy(t => typeof(ES3ArrayType).IsAssignableFrom(t)); // element types first: an array type takes its element's Instance
                foreach (var t in found)
                {
                    var es3Type = (ES3Type)Activator.CreateInstance(t);
                    types[es3Type.type] = es3Type;
                }
                serializer = JsonSerializer.Create(new JsonSerializerSettings
                {
                    ContractResolver = new JsonUtility.FieldResolver(),
                    Converters = { new ES3TypeConverter() },
                    TypeNameHandling = TypeNameHandling.Auto,
                    ObjectCreationHandling = ObjectCreationHandling.Replace,
                    ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
                });
            }
            return serializer;
        }
    }

    class ES3TypeConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) { return types.ContainsKey(objectType); }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer s)
        {
            types[value.GetType()].Write(value, s).WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer s)
        {
            var token = JToken.Load(reader);
            return token.Type == JTokenType.Null ? null : types[objectType].Read(token, s);
        }
    }
}
