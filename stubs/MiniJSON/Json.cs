// Stand-in for MiniJSON: parses JSON text, through Newtonsoft.Json, into Dictionary<string, object> (objects),
// List<object> (arrays), string, long, double, bool and null.
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
            // Empty text throws a JsonReaderException here, whereas MiniJSON returns null for it.
            return ToPlain(JToken.ReadFrom(reader));
        }

        static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value));
                case JTokenType.Array:
                    return token.Select(ToPlain).ToList();
                case JTokenType.Integer:
                    return (long)token;
                case JTokenType.Float:
                    return (double)token;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
