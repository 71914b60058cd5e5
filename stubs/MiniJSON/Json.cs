// Stand-in for MiniJSON, the small JSON plug-in: it hands on to Newtonsoft.Json and gives objects
// as Dictionary<string, object>, arrays as List<object>, whole numbers as long, others as double.
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>null when the text is null or not JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                    return Convert(JToken.ReadFrom(reader));
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken t in (JArray)token) list.Add(Convert(t));
                    return list;
                case JTokenType.Integer: return System.Convert.ToInt64(((JValue)token).Value);
                case JTokenType.Float: return System.Convert.ToDouble(((JValue)token).Value);
                case JTokenType.Null: return null;
                default: return ((JValue)token).Value;
            }
        }

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
