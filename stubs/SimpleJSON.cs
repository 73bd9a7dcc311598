// Stand-in for SimpleJSON's JSONNode: Parse, the string indexer and the string conversion,
// handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;

        JSONNode(JsonElement element) { this.element = element; }

        public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement); }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child) ? new JSONNode(child) : null;
            }
        }

        public static implicit operator string(JSONNode node)
        {
            if ((object)node == null) return null;
            return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
        }
    }
}
