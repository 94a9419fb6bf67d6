// Stand-in for MiniJSON as shipped with Unity IAP (UnityEngine.Purchasing.MiniJSON), handing on to
// Newtonsoft.Json: objects become Dictionary<string, object>, arrays List<object>, integers long.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            try { return Convert(JToken.Parse(json)); }
            catch (Newtonsoft.Json.JsonException) { return null; }
        }

        static object Convert(JToken t)
        {
            switch (t)
            {
                case JObject o: return o.Properties().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JArray a: return a.Select(Convert).ToList();
                default: return ((JValue)t).Value;
            }
        }
    }
}
