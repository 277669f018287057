// 代替 LitJson 库的 JsonData：一个 JSON 值，内部交给 Newtonsoft.Json 的 JToken
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        internal JToken Token;

        internal JsonData(JToken token)
        {
            Token = token;
        }

        public JsonData this[string key]
        {
            get { return new JsonData(((JObject)Token)[key]); }
            set { ((JObject)Token)[key] = value.Token; }
        }

        public static implicit operator JsonData(int value)
        {
            return new JsonData(new JValue(value));
        }

        public static implicit operator JsonData(string value)
        {
            return new JsonData(new JValue(value));
        }

        /// <summary>
        /// Objects and arrays give compact JSON here, where LitJson returns the fixed text
        /// "JsonData object" or "JsonData array".
        /// </summary>
        public override string ToString()
        {
            JValue value = Token as JValue;
            if (value != null)
                return System.Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture);
            return Token.ToString(Formatting.None);
        }
    }
}
