// Stand-in for UnityEngine's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest, handed on to
// HttpClient; a request is seen as done in the frame loop (Runtime hands it over at the start of
// the next frame).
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
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        internal HttpContent ToContent() { return new FormUrlEncodedContent(fields); }
    }

    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public bool isDone { get { return request.isDone; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public string text { get { return request.downloadHandler.text ?? ""; } }
        public override bool keepWaiting { get { return !isDone; } }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] received;
        public string text { get { return received == null ? null : Encoding.UTF8.GetString(received); } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        /// <summary>
        /// In this stub every request is cut off after 20 seconds, unlike Unity, where
        /// UnityWebRequest has no timeout by default (its timeout is 0).
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly string method;
        HttpContent content;
        bool delivered;

        UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        /// <summary>The HTTP status, 0 when nothing answered.</summary>
        public long responseCode { get; private set; }
        public bool isDone { get { return delivered; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST") { content = formData.ToContent() };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Runtime.AddWebTask(Task.Run(Run), () => delivered = true);
            return new UnityWebRequestAsyncOperation { doneCheck = () => delivered };
        }

        async Task Run()
        {
            try
            {
                if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
                {
                    bool exists = File.Exists(uri.LocalPath);
                    downloadHandler.received = exists ? File.ReadAllBytes(uri.LocalPath) : new byte[0];
                    responseCode = exists ? 200 : 404;
                    return;
                }
                var message = new HttpRequestMessage(new HttpMethod(method), url) { Content = content };
                HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                downloadHandler.received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                responseCode = 0;
            }
        }
    }
}
