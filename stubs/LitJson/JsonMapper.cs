// 代替 LitJson 库的 JsonMapper：JSON 文本与 JsonData 互转，交给 Newtonsoft.Json
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                // Fractional numbers become decimal here, where LitJson reads them as double.
                reader.FloatParseHandling = FloatParseHandling.Decimal;
                return new JsonData(JToken.ReadFrom(reader));
            }
        }

        public static string ToJson(JsonData data)
        {
            return data.Token.ToString(Formatting.None);
        }
    }
}
