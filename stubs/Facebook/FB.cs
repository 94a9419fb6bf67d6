// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: login always succeeds as the
// user of a graph file (FACEBOOK_GRAPH, else graph.json beside the program), the Graph API answers
// from that file, and app requests are logged and kept. Results arrive a frame later. As the SDK
// keeps its token on the device, the login and the requests deleted last across starts, in
// facebook.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, DELETE }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get { return FB.IsLoggedIn ? new AccessToken { UserId = FB.UserId } : null; } }
        public string UserId { get; private set; }
    }

    public static class FB
    {
        class Result : ILoginResult, IGraphResult, IAppRequestResult
        {
            public string Error { get; set; }
            public string RawResult { get; set; }
            public IEnumerable<string> To { get; set; }
        }

        static JObject graph, device;
        /// <summary>Every app request sent, as the server would keep them.</summary>
        public static readonly List<JObject> SentRequests = new List<JObject>();

        public static bool IsLoggedIn { get { return UserId != null; } }

        internal static string UserId { get { return (string)Device["user"]; } }

        static string DeviceFile { get { return Path.Combine(Application.persistentDataPath, "facebook.json"); } }

        static JObject Device
        {
            get
            {
                if (device == null)
                {
                    device = File.Exists(DeviceFile) ? JObject.Parse(File.ReadAllText(DeviceFile)) : new JObject { ["deleted"] = new JArray() };
                }
                return device;
            }
        }

        static void SaveDevice()
        {
            File.WriteAllText(DeviceFile, Device.ToString(Formatting.None));
        }

        static JObject Graph
        {
            get
            {
                if (graph == null)
                {
                    string file = Environment.GetEnvironmentVariable("FACEBOOK_GRAPH") ?? Path.Combine(Application.dataPath, "graph.json");
                    graph = JObject.Parse(File.ReadAllText(file));
                    foreach (JToken request in graph["apprequests"].Where(r => Device["deleted"].Any(id => (string)id == (string)r["id"])).ToList())
                    {
                        request.Remove();
                    }
                }
                return graph;
            }
        }

        static void Answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            if (callback != null) Engine.nextFrame.Add(() => callback((T)(IResult)result));
        }

        /// <summary>
        /// No FB.Init call is needed before login here, unlike the SDK, which throws when FB.Init
        /// was not called. The permissions are ignored, and the login never fails or is cancelled.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Device["user"] = Graph["me"]["id"];
            SaveDevice();
            Debug.Log("Facebook login as " + UserId);
            Answer(callback, new Result { RawResult = "{\"access_token\":\"stand-in\"}" });
        }

        /// <summary>
        /// Answers "me", "me/friends", "me/invitable_friends" and "me/apprequests" (fields are
        /// ignored); DELETE of a request id removes that request.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            string path = query.Split('?')[0];
            var result = new Result();
            if (!IsLoggedIn) result.Error = "not logged in";
            else if (method == HttpMethod.DELETE)
            {
                JToken request = Graph["apprequests"].FirstOrDefault(r => (string)r["id"] == path);
                if (request != null)
                {
                    request.Remove();
                    ((JArray)Device["deleted"]).Add(path);
                    SaveDevice();
                }
                result.RawResult = "{\"success\":" + (request != null ? "true" : "false") + "}";
            }
            else if (path == "me") result.RawResult = Graph["me"].ToString(Formatting.None);
            else if (path.StartsWith("me/") && Graph[path.Substring(3)] != null)
                result.RawResult = new JObject { ["data"] = Graph[path.Substring(3)] }.ToString(Formatting.None);
            else result.Error = "unknown path " + path;
            Answer(callback, result);
        }

        public static void AppRequest(string message, IEnumerable<string> to, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            var ids = to.ToList();
            var request = new JObject { ["id"] = "req" + (SentRequests.Count + 1), ["to"] = new JArray(ids), ["message"] = message, ["data"] = data };
            SentRequests.Add(request);
            Debug.Log("Facebook app request " + request.ToString(Formatting.None));
            Answer(callback, new Result { RawResult = request.ToString(Formatting.None), To = ids });
        }
    }
}
