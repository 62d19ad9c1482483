// Replacement for the SimpleJSON library (outside code), on System.Text.Json: Parse, the string
// indexer, the conversion to string, and a missing key that compares equal to null.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;

        internal JSONNode(JsonNode node) => this.node = node;

        public JSONNode this[string key] =>
            new JSONNode(node is JsonObject obj && obj.TryGetPropertyValue(key, out var child) ? child : null);

        public string Value =>
            node == null ? null : node is JsonValue value && value.TryGetValue(out string text) ? text : node.ToJsonString();

        public static implicit operator string(JSONNode node) => node?.Value;

        public static bool operator ==(JSONNode a, object b) =>
            b == null ? a is null || a.node == null : !(a is null) && a.Value == (b is JSONNode other ? other.Value : b.ToString());

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public override bool Equals(object obj) => this == obj;

        public override int GetHashCode() => Value?.GetHashCode() ?? 0;

        public override string ToString() => Value ?? "";
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonNode.Parse(json));
    }
}
