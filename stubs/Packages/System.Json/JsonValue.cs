// Stand-in for System.Json (not served here): the members SKLocalization calls, over System.Text.Json.
using System.IO;
using System.Text.Json;

namespace System.Json
{
    public enum JsonType { String, Number, Object, Array, Boolean }

    public class JsonValue
    {
        readonly JsonElement element;

        JsonValue(JsonElement element) { this.element = element; }

        public static JsonValue Load(TextReader textReader)
        {
            using (var doc = JsonDocument.Parse(textReader.ReadToEnd()))
                return new JsonValue(doc.RootElement.Clone());
        }

        public JsonType JsonType
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.Object: return JsonType.Object;
                    case JsonValueKind.Array: return JsonType.Array;
                    case JsonValueKind.Number: return JsonType.Number;
                    case JsonValueKind.True:
                    case JsonValueKind.False: return JsonType.Boolean;
                    default: return JsonType.String;
                }
            }
        }

        /// <summary>
        /// On a value that is not an object, ContainsKey gives false and the indexer throws
        /// KeyNotFoundException in this stub, where System.Json throws InvalidOperationException
        /// for both.
        /// </summary>
        public bool ContainsKey(string key)
        {
            return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out _);
        }

        public JsonValue this[string key]
        {
            get
            {
                if (element.ValueKind != JsonValueKind.Object || !element.TryGetProperty(key, out var child))
                    throw new Collections.Generic.KeyNotFoundException(key);
                return new JsonValue(child);
            }
        }

        public static explicit operator string(JsonValue value)
        {
            if (value == null) return null;
            return value.element.ValueKind == JsonValueKind.String ? value.element.GetString() : value.element.GetRawText();
        }

        public override string ToString() { return element.GetRawText(); }
    }
}
