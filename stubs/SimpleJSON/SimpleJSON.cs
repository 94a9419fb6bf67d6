// Stand-in for SimpleJSON: a JSON node over Newtonsoft.Json's JToken.
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JToken token;
        JSONNode(JToken token) { this.token = token; }

        public static JSONNode Parse(string aJSON) { return new JSONNode(JToken.Parse(aJSON)); }

        /// <summary>
        /// A missing key or index gives null here, while SimpleJSON returns a placeholder node
        /// instead.
        /// </summary>
        public JSONNode this[string aKey] { get { return Wrap((token as JObject)?[aKey]); } }
        public JSONNode this[int aIndex] { get { return Wrap(token is JArray a && aIndex < a.Count ? a[aIndex] : null); } }
        public int Count { get { return token is JContainer c ? c.Count : 0; } }
        public string Value { get { return token is JValue v ? (string)v : token.ToString(); } }
        public int AsInt { get { int.TryParse(Value, out int i); return i; } }

        static JSONNode Wrap(JToken t) { return t == null ? null : new JSONNode(t); }

        public static implicit operator string(JSONNode d) { return d?.Value; }
        public override string ToString() { return token.ToString(Newtonsoft.Json.Formatting.None); }
    }
}
