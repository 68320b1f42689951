// Stand-in for UnityEngine.Networking's UnityWebRequest: the request is made at once through System.Net.Http, only to
// the server named by GAME_SERVER (else it fails as a network error), and completes at the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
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

        static readonly Net.HttpClient net = new Net.HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        // Sends at once to target (a mapped URI) with the headers; the answer's status and whole body.
        internal static (long code, byte[] body) Send(Net.HttpMethod method, Uri target,
            IEnumerable<KeyValuePair<string, string>> headers, Net.HttpContent content = null)
        {
            var req = new Net.HttpRequestMessage(method, target) { Content = content };
            foreach (var h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
            using var resp = net.Send(req);
            using var ms = new MemoryStream();
            resp.Content.ReadAsStream().CopyTo(ms);
            return ((long)resp.StatusCode, ms.ToArray());
        }
    }

    public class DownloadHandler
    {
        internal byte[] bytes = Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() };
        public static UnityWebRequest Get(Uri uri) => Get(uri.AbsoluteUri);

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        // Nothing native is held here: the answer is already read whole.
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            long code = 0; byte[] body = Array.Empty<byte>();
            Uri target = Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? GameServer.Map(u) : null;
            // No GAME_SERVER, a refused connection or a timeout: a network error (code 0).
            if (target != null)
                try { (code, body) = GameServer.Send(new Net.HttpMethod(method), target, headers); }
                catch (Exception) { }
            Engine.Post(() =>
            {
                responseCode = code; isNetworkError = code == 0;
                if (downloadHandler != null) downloadHandler.bytes = body;
                op.Complete();
            });
            return op;
        }
    }
}
