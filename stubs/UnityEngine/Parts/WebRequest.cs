// Stand-in for UnityEngine.Networking's UnityWebRequest: the request is made at once through System.Net.Http, only to
// the server named by GAME_SERVER (else it fails as a network error), and completes at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Net = System.Net.Http;

namespace UnityEngine.Networking
{
    public static class GameServer
    {
        // The URI under GAME_SERVER (its scheme, host and port; u's path and query), or null when GAME_SERVER is unset.
        public static Uri Map(Uri u)
        {
            string s = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrWhiteSpace(s) || !Uri.TryCreate(s.Trim(), UriKind.Absolute, out Uri b)) return null;
            return new Uri(b.GetLeftPart(UriPartial.Authority) + u.PathAndQuery);
        }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes = Array.Empty<byte>();
        public byte[] data => bytes;
        public string text => Encoding.UTF8.GetString(bytes);
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT";
        static readonly Net.HttpClient net = new Net.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(Uri uri) { url = uri.AbsoluteUri; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };
        public static UnityWebRequest Get(Uri uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            long code = 0; string err = null; byte[] body = Array.Empty<byte>();
            Uri target = Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? GameServer.Map(u) : null;
            if (target == null) err = "Cannot resolve destination host";
            else
                try
                {
                    var req = new Net.HttpRequestMessage(new Net.HttpMethod(method), target);
                    foreach (var h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using var resp = net.Send(req);
                    using var ms = new MemoryStream();
                    resp.Content.ReadAsStream().CopyTo(ms);
                    code = (long)resp.StatusCode; body = ms.ToArray();
                    if (code >= 400) err = "HTTP/1.1 " + code + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host"; }
            Engine.Post(() =>
            {
                responseCode = code; error = err; isNetworkError = code == 0; isDone = true;
                if (downloadHandler != null) { downloadHandler.bytes = body; downloadHandler.isDone = true; }
                op.Complete();
            });
            return op;
        }

        public void Abort() { }
        public void Dispose() { }
    }
}
