/*
 * Thin wrapper that deserializes a JSON string into T with Newtonsoft.
 */
using Newtonsoft.Json;

namespace Rooster
{
    public class JsonUtils
    {
        public static T ParserDataFromJsonString<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
