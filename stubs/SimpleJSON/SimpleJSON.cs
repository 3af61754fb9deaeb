/*
 * A replacement for SimpleJSON that hands on to System.Text.Json: parse, read and write by key,
 * integers, and indented text.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonNode.Parse(json), null, null);
    }

    public class JSONNode
    {
        private JsonNode node;
        private readonly JSONNode parent;
        private readonly string key;

        internal JSONNode(JsonNode node, JSONNode parent, string key)
        {
            this.node = node;
            this.parent = parent;
            this.key = key;
        }

        /// <summary>A missing key gives a node that is created, with its path, when a value is set.</summary>
        public JSONNode this[string name] => new JSONNode((node as JsonObject)?[name], this, name);

        public int AsInt
        {
            get => node is JsonValue value && value.TryGetValue(out int number) ? number : 0;
            set => Set(JsonValue.Create(value));
        }

        private void Set(JsonNode value)
        {
            if (!(parent.node is JsonObject))
            {
                parent.Set(new JsonObject());
            }
            parent.node[key] = value;
            node = value;
        }

        public string ToJSON(int indentSize)
        {
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = true, IndentSize = indentSize });
        }
    }
}
