using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace POS
{
    /// <summary>
    /// JSON 编码与解码：对象为 Hashtable，数组为 ArrayList
    /// </summary>
    public static class JSON
    {
        public static string Encode(Hashtable ht)
        {
            return JsonConvert.SerializeObject(ht);
        }

        public static object Decode(string json)
        {
            if (json == null) return null;
            return ToObject(JToken.Parse(json));
        }

        private static object ToObject(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Hashtable ht = new Hashtable();
                    foreach (JProperty p in ((JObject)token).Properties())
                        ht[p.Name] = ToObject(p.Value);
                    return ht;
                case JTokenType.Array:
                    ArrayList al = new ArrayList();
                    foreach (JToken t in (JArray)token)
                        al.Add(ToObject(t));
                    return al;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
