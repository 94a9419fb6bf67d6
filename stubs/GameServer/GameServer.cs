// Stand-in for the game's HTTP server: saves, scores and ad weights kept in memory, seeded from
// seed.json. Paths are matched by their last part, whatever folder the game's URL names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Requests are handled one at a time on a single background thread, under a lock on saves, and the
/// reply is chosen by the last segment of the URL; any other path gets a 404 with the text "Not
/// Found".
/// </summary>
public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, string> saves = new Dictionary<string, string>();
    readonly Dictionary<string, JObject> scores = new Dictionary<string, JObject>();
    readonly JToken adWeight;

    public GameServer(string seedFile)
    {
        JObject seed = JObject.Parse(File.ReadAllText(seedFile));
        adWeight = seed["ad_weight"];
        foreach (JObject score in seed["scores"])
        {
            scores[(string)score["id"]] = score;
        }
    }

    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (saves) Answer(context);
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        var form = System.Web.HttpUtility.ParseQueryString(request.HasEntityBody ? new StreamReader(request.InputStream).ReadToEnd() : "");
        var query = request.QueryString;
        string body;
        switch (request.Url.Segments.Last())
        {
            case "save_data.php":
                saves[form["id"] ?? ""] = form["data"];
                Console.WriteLine("saved data of " + form["id"]);
                body = "success";
                break;
            case "get_data.php":
                body = saves.TryGetValue(query["id"] ?? "", out string data) ? data : "NoData";
                break;
            case "submit_score.php":
                scores[query["id"] ?? ""] = new JObject { ["id"] = query["id"], ["level"] = int.Parse(query["level"] ?? "1"), ["medal"] = int.Parse(query["medal"] ?? "0") };
                Console.WriteLine("score of " + query["id"] + ": level " + query["level"] + " medal " + query["medal"]);
                body = "success";
                break;
            case "get_rank.php":
                string[] ids = (query["ids"] ?? "").Split(',');
                body = new JArray(ids.Where(scores.ContainsKey).Select(id => scores[id])).ToString(Formatting.None);
                break;
            case "ad_weight.json":
                body = adWeight.ToString(Formatting.None);
                break;
            default:
                context.Response.StatusCode = 404;
                body = "Not Found";
                break;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public static void Main(string[] args)
    {
        int port = 8801;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        }
        var server = new GameServer(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        server.Start(port);
        Console.WriteLine("game server on http://127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
    }
}
