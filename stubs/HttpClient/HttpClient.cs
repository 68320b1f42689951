// Stand-in for CI.HttpClient: requests go through System.Net.Http under the GAME_SERVER rule; callbacks run on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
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

    public sealed class UploadStatusMessage { }

    public sealed class HttpResponseMessage
    {
        readonly byte[] data;
        internal HttpResponseMessage(byte[] data) => this.data = data;
        public string ReadAsString() => Encoding.UTF8.GetString(data);
    }

    public sealed class HttpClient
    {
        public IDictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        public void Get(Uri uri, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback) =>
            Send(Net.HttpMethod.Get, uri, null, responseCallback);

        /// <summary>
        /// Both completionOption and uploadStatusCallback are ignored here, so no upload progress
        /// is reported and the whole body arrives at once, unlike CI.HttpClient, which reports
        /// upload progress through that callback and can stream the response content.
        /// </summary>
        public void Post(Uri uri, IHttpContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback,
            Action<UploadStatusMessage> uploadStatusCallback = null) => Send(Net.HttpMethod.Post, uri, content, responseCallback);

        public void Put(Uri uri, IHttpContent content, HttpCompletionOption completionOption, Action<HttpResponseMessage> responseCallback) =>
            Send(Net.HttpMethod.Put, uri, content, responseCallback);

        // The request is done now; its answer goes to the callback on the main thread on a later frame.
        void Send(Net.HttpMethod method, Uri uri, IHttpContent content, Action<HttpResponseMessage> callback)
        {
            HttpResponseMessage r;
            Uri target = GameServer.Map(uri);
            if (target == null) r = new HttpResponseMessage(new byte[0]);
            else
                try
                {
                    Net.HttpContent body = null;
                    if (content != null)
                    {
                        body = new Net.ByteArrayContent(content.ReadAsByteArray());
                        body.Headers.TryAddWithoutValidation("Content-Type", content.GetContentType());
                    }
                    r = new HttpResponseMessage(GameServer.Send(method, target, Headers, body).body);
                }
                catch (Exception) { r = new HttpResponseMessage(new byte[0]); }
            if (callback != null) Engine.Post(() => Engine.Invoke(() => callback(r)));
        }
    }
}
