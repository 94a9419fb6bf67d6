// Stand-in for the Umeng analytics SDK: every event is logged.
namespace Umeng
{
    public class Analytics
    {
        public static void Event(string eventId) { UnityEngine.Debug.Log("Umeng event " + eventId); }
        public static void Event(string eventId, string label) { UnityEngine.Debug.Log("Umeng event " + eventId + " " + label); }
    }

    public class GA : Analytics
    {
        public static void FailLevel(string level) { UnityEngine.Debug.Log("Umeng fail level " + level); }
    }
}
