// Stand-in for the Unity engine's HTTP client (UnityEngine.Networking): real requests through
// HttpClient, sent to the same path and query on WEB_REQUEST_BASE whatever host the URL names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest www) { return Texture2D.FromPng(www.downloadHandler.data); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        /// <summary>
        /// Blocks the caller for up to 30 seconds while the request runs, unlike Unity, where
        /// isDone only reports the state without waiting.
        /// </summary>
        public override bool isDone { get { task.Wait(TimeSpan.FromSeconds(30)); return task.IsCompleted; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly string url;
        readonly HttpMethod method;
        readonly WWWForm form;
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; internal set; } = new DownloadHandler();

        UnityWebRequest(string url, HttpMethod method, WWWForm form) { this.url = url; this.method = method; this.form = form; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, HttpMethod.Get, null); }
        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, HttpMethod.Post, formData); }

        [Obsolete("Use SendWebRequest")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = Run() };
        }

        /// <summary>Releases the downloaded data, as Unity frees the native buffers.</summary>
        public void Dispose() { downloadHandler = null; }

        public string GetResponseHeader(string name)
        {
            return headers.TryGetValue(name.ToLowerInvariant(), out string v) ? v : null;
        }

        async Task Run()
        {
            string target = Environment.GetEnvironmentVariable("WEB_REQUEST_BASE");
            if (string.IsNullOrEmpty(target)) { error = "Cannot resolve destination host"; return; }
            var uri = new Uri(url);
            try
            {
                var request = new HttpRequestMessage(method, target.TrimEnd('/') + uri.PathAndQuery);
                if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
                HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                headers = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key.ToLowerInvariant(), h => string.Join(",", h.Value));
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest www = UnityWebRequest.Get(uri);
            www.downloadHandler = new DownloadHandlerTexture();
            return www;
        }
    }
}
