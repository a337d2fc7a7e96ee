// Stand-in for LitJson, which no registry here serves: JsonMapper.ToObject and the members of
// JsonData that ReadJson calls, handing on to System.Text.Json.
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }

    public class JsonData
    {
        private readonly JsonElement element;

        public JsonData(JsonElement element)
        {
            this.element = element;
        }

        public JsonData this[string property] => new JsonData(element.GetProperty(property));

        public JsonData this[int index] => new JsonData(element[index]);

        /// <summary>
        /// Arrays only, unlike LitJson, which also counts objects.
        /// </summary>
        public int Count => element.GetArrayLength();

        public override string ToString()
        {
            return element.ToString();
        }
    }
}
