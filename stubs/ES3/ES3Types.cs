// Stand-in for Easy Save 3's type classes (namespace ES3Types): an ES3Type turns values of its type into JSON
// tokens and back; the project's generated types derive from ES3ObjectType and ES3ArrayType.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ES3Types
{
    public abstract class ES3Type
    {
        public readonly Type type;

        protected ES3Type(Type type) { this.type = type; }

        /// <summary>
        /// In Easy Save 3, ES3Type declares abstract write and read methods that take an ES3Writer
        /// and an ES3Reader. Here the base class converts through Newtonsoft by default, so
        /// ES3Type_int, ES3Type_float and ES3Type_string use Newtonsoft's own conversion.
        /// </summary>
        internal virtual JToken Write(object obj, JsonSerializer serializer) { return JToken.FromObject(obj, serializer); }

        internal virtual object Read(JToken token, JsonSerializer serializer) { return token.ToObject(type, serializer); }
    }

    public abstract class ES3ObjectType : ES3Type
    {
        protected ES3ObjectType(Type type) : base(type) { }

        protected abstract void WriteObject(object obj, ES3Writer writer);

        protected abstract object ReadObject<T>(ES3Reader reader);

        protected virtual void ReadObject<T>(ES3Reader reader, object obj) { reader.Populate(obj); }

        internal override JToken Write(object obj, JsonSerializer serializer)
        {
            var result = new JObject();
            WriteObject(obj, new ES3Writer(result, serializer));
            return result;
        }

        internal override object Read(JToken token, JsonSerializer serializer)
        {
            return ReadObject<object>(new ES3Reader((JObject)token, serializer));
        }
    }

    public class ES3ArrayType : ES3Type
    {
        readonly ES3Type elementType;

        public ES3ArrayType(Type type, ES3Type elementType) : base(type) { this.elementType = elementType; }

        internal override JToken Write(object obj, JsonSerializer serializer)
        {
            var result = new JArray();
            foreach (var element in (Array)obj)
                result.Add(element == null ? JValue.CreateNull() : elementType.Write(element, serializer));
            return result;
        }

        internal override object Read(JToken token, JsonSerializer serializer)
        {
            var tokens = (JArray)token;
            var result = Array.CreateInstance(type.GetElementType(), tokens.Count);
            for (int i = 0; i < tokens.Count; i++)
                result.SetValue(tokens[i].Type == JTokenType.Null ? null : elementType.Read(tokens[i], serializer), i);
            return result;
        }
    }

    public class ES3Type_int : ES3Type
    {
        public static ES3Type Instance = new ES3Type_int();

        ES3Type_int() : base(typeof(int)) { }
    }

    public class ES3Type_float : ES3Type
    {
        public static ES3Type Instance = new ES3Type_float();

        ES3Type_float() : base(typeof(float)) { }
    }

    public class ES3Type_string : ES3Type
    {
        public static ES3Type Instance = new ES3Type_string();

        ES3Type_string() : base(typeof(string)) { }
    }
}
