// Stand-in for UnityEngine's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest, handed on to
// HttpClient; a request finishes in the frame loop (Runtime waits for it at the next frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<Tuple<string, byte[], string>> binary = new List<Tuple<string, byte[], string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { binary.Add(Tuple.Create(fieldName, contents, "file.dat")); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { binary.Add(Tuple.Create(fieldName, contents, fileName)); }

        public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        internal HttpContent ToContent()
        {
            if (binary.Count == 0) return new FormUrlEncodedContent(fields);
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var b in binary) multi.Add(new ByteArrayContent(b.Item2), b.Item1, b.Item3);
            return multi;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            request = form == null ? UnityWebRequest.Get(url) : UnityWebRequest.Post(url, form);
            request.SendWebRequest();
        }

        public WWW(string url, byte[] postData)
        {
            request = new UnityWebRequest(url, "POST") { body = postData, downloadHandler = new DownloadHandlerBuffer() };
            request.SendWebRequest();
        }

        public bool isDone { get { return request.isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { return request.downloadHandler.text ?? ""; } }
        public byte[] bytes { get { return request.downloadHandler.data ?? new byte[0]; } }
        public string error { get { return request.error; } }
        public string url { get { return request.url; } }
        public override bool keepWaiting { get { return !isDone; } }
        public void Dispose() { request.Dispose(); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] received;
        public byte[] data { get { return received; } }
        public string text { get { return received == null ? null : Encoding.UTF8.GetString(received); } }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        internal byte[] payload;
        public byte[] data { get { return payload; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { payload = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        internal HttpContent content;
        internal byte[] body;
        volatile bool finished;
        bool delivered;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = "GET";
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get { return delivered; } }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        public float downloadProgress { get { return delivered ? 1f : 0f; } }
        public bool chunkedTransfer { get; set; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() }; }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST") { content = formData.ToContent(), downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest(uri, "POST") { content = new FormUrlEncodedContent(formFields), downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, "POST") { content = new StringContent(postData, Encoding.UTF8, "application/x-www-form-urlencoded"), downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public string GetResponseHeader(string name) { return null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.doneCheck = () => delivered;
            Runtime.AddWebTask(Task.Run(Run), () => delivered = true);
            return op;
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        async Task Run()
        {
            try
            {
                if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
                {
                    bool exists = File.Exists(uri.LocalPath);
                    downloadHandler.received = exists ? File.ReadAllBytes(uri.LocalPath) : new byte[0];
                    responseCode = exists ? 200 : 404;
                    result = exists ? Result.Success : Result.ConnectionError;
                    if (!exists) error = "Cannot open " + url;
                    downloadHandler.isDone = true;
                    finished = true;
                    return;
                }
                var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (content != null) message.Content = content;
                else if (body != null || uploadHandler?.data != null)
                {
                    message.Content = new ByteArrayContent(body ?? uploadHandler.data);
                    if (uploadHandler?.contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in headers)
                {
                    if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value) && message.Content != null)
                    {
                        message.Content.Headers.Remove(h.Key);
                        message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 20)))
                {
                    HttpResponseMessage response = await client.SendAsync(message, cts.Token).ConfigureAwait(false);
                    responseCode = (long)response.StatusCode;
                    downloadHandler.received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode) result = Result.Success;
                    else
                    {
                        result = Result.ProtocolError;
                        error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception ex)
            {
                result = Result.ConnectionError;
                error = ex is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            downloadHandler.isDone = true;
            finished = true;
        }

        public void Abort() { }

        public void Dispose() { }
    }
}
