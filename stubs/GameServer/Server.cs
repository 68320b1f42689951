// Stand-in for the game's web server: users and best scores in memory, answering the routes src calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        sealed class User { public string NickName; public int Normal, TimeAttack; public bool Scored; public int Best => Math.Max(Normal, TimeAttack); }

        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Random random = new Random();
        Thread loop;

        public Server(int port)
        {
            Port = port;
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public int Port { get; }
        public string Address => $"http://127.0.0.1:{Port}/";

        public void Start()
        {
            listener.Start();
            loop = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { break; }
                    try { Handle(ctx); } catch (Exception e) { Console.Error.WriteLine(e); try { ctx.Response.Abort(); } catch (Exception) { } }
                }
            }) { IsBackground = true, Name = "GameServer" };
            loop.Start();
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
            loop?.Join(2000);
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            NameValueCollection form = HttpUtility.ParseQueryString(req.HasEntityBody ? new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd() : "");
            string token = req.Headers["AccessToken"], path = req.Url.AbsolutePath, route = req.HttpMethod + " " + path;
            int status = 200;
            object res;
            lock (users)
                switch (route)
                {
                    case "GET /v1/user":
                        res = string.IsNullOrEmpty(token) ? new { } : new { Find(token, null).NickName };
                        break;
                    case "POST /v1/user":
                        token = Guid.NewGuid().ToString();
                        res = new { Find(token, form["NickName"]).NickName, AccessToken = token };
                        break;
                    case "PUT /v1/user":
                        if (string.IsNullOrEmpty(token)) { status = 401; res = null; break; }
                        var u = Find(token, form["NickName"]);
                        if (!string.IsNullOrEmpty(form["NickName"])) u.NickName = form["NickName"];
                        res = new { u.NickName };
                        break;
                    case "POST /v1/score":
                        token = form["AccessToken"];
                        if (string.IsNullOrEmpty(token)) { status = 401; res = null; break; }
                        u = Find(token, null);
                        int.TryParse(form["Score"], out int score);
                        u.Scored = true;
                        if (form["Mode"] == "1") u.TimeAttack = Math.Max(u.TimeAttack, score); else u.Normal = Math.Max(u.Normal, score);
                        res = new { NormalModeScore = u.Normal, TimeAttackModeScore = u.TimeAttack };
                        break;
                    case "GET /v1/score":
                        res = new { NormalModeScore = users.Values.Select(x => x.Normal).DefaultIfEmpty().Max(), TimeAttackModeScore = users.Values.Select(x => x.TimeAttack).DefaultIfEmpty().Max() };
                        break;
                    case "GET /v1/score/rank":
                        var ranked = users.Where(p => p.Value.Scored).OrderByDescending(p => p.Value.Best).ToList();
                        int rank = ranked.FindIndex(p => p.Key == token);
                        res = new
                        {
                            MyScore = token != null && users.TryGetValue(token, out var me) ? me.Best : 0,
                            MyRank = Math.Max(rank, 0),
                            Ranker = ranked.Take(100).Select(p => new { p.Value.NickName, Score = p.Value.Best }).ToList()
                        };
                        break;
                    case "POST /v1/score/":
                        res = new { };
                        break;
                    case "GET /cgi-bin/gts/time5a.pr":
                        Send(ctx, 200, "text/plain", "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                        return;
                    default:
                        status = 404; res = null; break;
                }
            string body = status == 200 ? JsonSerializer.Serialize(new { code = 0, res }, Json)
                : JsonSerializer.Serialize(new { code = status, msg = status == 401 ? "AccessToken required" : "no such route: " + route }, Json);
            Send(ctx, status, "application/json; charset=utf-8", body);
        }

        // The user behind a token; an unknown token becomes a new user (the server forgets everyone when it stops).
        User Find(string token, string name)
        {
            if (!users.TryGetValue(token, out var u))
                users[token] = u = new User { NickName = string.IsNullOrEmpty(name) ? "Player" + random.Next(1000, 10000) : name };
            return u;
        }

        static void Send(HttpListenerContext ctx, int status, string type, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
