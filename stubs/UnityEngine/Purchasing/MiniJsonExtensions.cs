// Stand-in for Unity IAP's MiniJson receipt helper (MiniJsonExtensions): reads the JSON of a store
// receipt into dictionaries, as the IAP package does, on Newtonsoft.Json. Only what src/ calls:
// HashtableFromJson and GetString.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
    public static class MiniJsonExtensions
    {
        /// <summary>
        /// The JSON object as a dictionary: nested objects as dictionaries, arrays as lists,
        /// whole numbers as long, other numbers as double. Null when the text is not a JSON object.
        /// </summary>
        public static Dictionary<string, object> HashtableFromJson(this string json)
        {
            if (string.IsNullOrEmpty(json)) return null;
            JToken token;
            try
            {
                // Strings stay strings (no date parsing), as in the IAP helper.
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                {
                    token = JToken.ReadFrom(reader);
                }
            }
            catch (JsonException)
            {
                return null;
            }
            return token is JObject obj ? ToDictionary(obj) : null;
        }

        /// <summary>
        /// The value under key as a string, or defaultValue when the key is missing or null.
        /// </summary>
        public static string GetString(this Dictionary<string, object> dic, string key, string defaultValue = "")
        {
            if (dic == null || !dic.TryGetValue(key, out var value) || value == null) return defaultValue;
            return value as string ?? value.ToString();
        }

        static Dictionary<string, object> ToDictionary(JObject obj)
        {
            var dic = new Dictionary<string, object>();
            foreach (var property in obj.Properties()) dic[property.Name] = ToValue(property.Value);
            return dic;
        }

        static object ToValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object: return ToDictionary((JObject)token);
                case JTokenType.Array: return ((JArray)token).Select(ToValue).ToList();
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
        }
    }
}
