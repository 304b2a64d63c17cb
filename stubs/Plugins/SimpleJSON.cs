// Replacement for the SimpleJSON plug-in, handing on to System.Text.Json: Parse, string and int
// indexers (an int index on an object takes its n-th value), Count, AsInt, AsFloat, AsBool,
// AsArray and the implicit string. A missing key or a JSON null reads as null (and as 0, false and
// an empty array), and compares equal to null.
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonNode _node;

        internal JSONNode(JsonNode node) { _node = node; }

        public static JSONNode Parse(string text) { return Wrap(JsonNode.Parse(text)); }

        private static JSONNode Wrap(JsonNode node) { return node is JsonArray ? new JSONArray(node) : new JSONNode(node); }

        public JSONNode this[string key]
        {
            get { return Wrap(_node is JsonObject o && o.TryGetPropertyValue(key, out var v) ? v : null); }
        }

        public JSONNode this[int index]
        {
            get
            {
                if (_node is JsonArray a && index >= 0 && index < a.Count) return Wrap(a[index]);
                if (_node is JsonObject o && index >= 0 && index < o.Count) return Wrap(o.ElementAt(index).Value);
                return Wrap(null);
            }
        }

        public int Count { get { return _node is JsonArray a ? a.Count : _node is JsonObject o ? o.Count : 0; } }

        /// <summary>The text of a string, number or boolean; null for a missing key, JSON null, an object or an array.</summary>
        public string Value
        {
            get
            {
                if (!(_node is JsonValue v)) return null;
                return v.TryGetValue<string>(out var s) ? s : v.ToJsonString();
            }
        }

        public int AsInt { get { return (int)AsDouble; } }
        public float AsFloat { get { return (float)AsDouble; } }

        private double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0; }
        }

        public bool AsBool
        {
            get
            {
                string v = Value;
                if (bool.TryParse(v, out var b)) return b;
                if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return d != 0;
                return !string.IsNullOrEmpty(v);
            }
        }

        public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(new JsonArray()); } }

        private bool IsNull { get { return _node == null; } }

        public static implicit operator string(JSONNode node) { return ReferenceEquals(node, null) ? null : node.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNull;
            if (b == null) return aNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b) { return !(a == b); }

        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return _node == null ? 0 : _node.GetHashCode(); }
        public override string ToString() { return _node == null ? "null" : _node.ToJsonString(); }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node) { }
    }
}
