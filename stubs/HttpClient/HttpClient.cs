// Stand-in for CI.HttpClient: requests go through System.Net.Http under the GAME_SERVER rule; callbacks run on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using Net = System.Net.Http;

namespace CI.HttpClient
{
    public enum HttpCompletionOption { AllResponseContent, StreamResponseContent }

    public interface IHttpContent
    {
        string GetContentType();
        byte[] ReadAsByteArray();
    }

    public sealed class FormUrlEncodedContent : IHttpContent
    {
        readonly byte[] data;
        public FormUrlEncodedContent(IEnumerable<KeyValuePair<string, string>> nameValueCollection) =>
            data = Encoding.UTF8.GetBytes(string.Join("&", nameValueCollection.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? ""))));
        public string GetContentType() => "application/x-www-form-urlencoded";
        public byte[] ReadAsByteArray() => data;
    }

    public sealed class UploadStatusMessage
    {
        public long ContentLength, TotalContentUploaded;
    }

    public sealed class HttpResponseMessage
    {
        readonly byte[] data;
        internal HttpResponseMessage(HttpStatusCode code, byte[] data, Exception e) { StatusCode = code; this.data = data; Exception = e; }
        public HttpStatusCode StatusCode { get; }
        public bool IsSuccessStatusCode => (int)StatusCode >= 200 && (int)StatusCode < 300;
        public Exception Exception { get; }
        public string ReadAsString() => Encoding.UTF8.GetString(data);
        public byte[] ReadAsByteArray() => data;
    }

    public sealed class HttpClient
    {
        static readonly Net.HttpClient net = new Net.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public IDictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        public void Get(Uri uri, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback) =>
            Send(Net.HttpMethod.Get, uri, null, responseCallback);

        public void Post(Uri uri, IHttpContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback,
            Action<UploadStatusMessage> uploadStatusCallback = null) => Send(Net.HttpMethod.Post, uri, content, responseCallback);

        public void Put(Uri uri, IHttpContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback,
            Action<UploadStatusMessage> uploadStatusCallback = null) => Send(Net.HttpMethod.Put, uri, content, responseCallback);

        // The request is done now; its answer goes to the callback on the main thread on a later frame.
        void Send(Net.HttpMethod method, Uri uri, IHttpContent content, Action<HttpResponseMessage> callback)
        {
            HttpResponseMessage r;
            Uri target = GameServer.Map(uri);
            if (target == null) r = new HttpResponseMessage(0, new byte[0], new WebException("no network: GAME_SERVER is not set"));
            else
                try
                {
                    var req = new Net.HttpRequestMessage(method, target);
                    foreach (var h in Headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    if (content != null)
                    {
                        req.Content = new Net.ByteArrayContent(content.ReadAsByteArray());
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", content.GetContentType());
                    }
                    using var resp = net.Send(req);
                    using var ms = new MemoryStream();
                    resp.Content.ReadAsStream().CopyTo(ms);
                    r = new HttpResponseMessage(resp.StatusCode, ms.ToArray(), null);
                }
                catch (Exception e) { r = new HttpResponseMessage(0, new byte[0], e); }
            if (callback != null) Engine.Post(() => Engine.Invoke(() => callback(r)));
        }
    }
}
