// Stand-in for the Unity engine: UnityWebRequest (Unity 5.6 API) doing real HTTP through HttpClient.
// Send() starts the request on the thread pool; isDone turns true on a frame after the one that sent it,
// once the whole response has arrived. Network failures give isError, error and responseCode 0; an HTTP
// error status is a response like any other (5.6 isError covers network errors only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest : IDisposable
    {
        const string kHttpVerbGET = "GET";
        const string kHttpVerbPOST = "POST";

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { PooledConnectionIdleTimeout = TimeSpan.FromSeconds(5) })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

        sealed class Response
        {
            public long code;
            public byte[] body;
            public string error;
        }

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        byte[] body;
        string contentType;
        CancellationTokenSource cancel;
        Task<Response> task;
        int sendFrame;
        long received;
        bool done;

        readonly string url;
        readonly string method;

        internal UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isError { get; private set; }
        public ulong downloadedBytes { get { return (ulong)Interlocked.Read(ref received); } }

        /// <summary>True once the response has arrived and a frame has passed since Send, or once aborted.</summary>
        public bool isDone
        {
            get
            {
                // In this stub the response fields are filled only here, when something reads
                // isDone. Until then, responseCode, error and the download handler's data stay
                // unset even after the reply has arrived. Unity updates them on its own while the
                // request runs.
                if (!done && task != null && task.IsCompleted && Time.frameCount > sendFrame) { Finish(task.Result); }
                return done;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var req = new UnityWebRequest(uri, kHttpVerbPOST) { downloadHandler = new DownloadHandlerBuffer() };
            req.body = formData.data;
            req.contentType = formData.headers["Content-Type"];
            return req;
        }

        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerTexture() };
        }

        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerAudioClip(uri, audioType) };
        }

        public static UnityWebRequest GetAssetBundle(string uri, uint crc = 0)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerAssetBundle(uri, crc) };
        }

        public void SetRequestHeader(string name, string value)
        {
            if (task != null) { throw new InvalidOperationException("UnityWebRequest has already been sent; cannot modify headers"); }
            requestHeaders[name] = value;
        }

        public AsyncOperation Send()
        {
            if (task != null) { throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin sending the request again"); }
            sendFrame = Time.frameCount;
            cancel = new CancellationTokenSource();
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                task = Task.FromResult(new Response { error = "Malformed URL" });
                return new UnityWebRequestAsyncOperation(this);
            }
            var message = new HttpRequestMessage(new HttpMethod(method), uri);
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                if (contentType != null) { message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType); }
            }
            foreach (var h in requestHeaders)
            {
                if (message.Headers.TryAddWithoutValidation(h.Key, h.Value)) { continue; }
                if (message.Content != null)
                {
                    message.Content.Headers.Remove(h.Key);
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            var token = cancel.Token;
            task = Task.Run(() => Fetch(message, token));
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task<Response> Fetch(HttpRequestMessage message, CancellationToken token)
        {
            try
            {
                using (message)
                using (var response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token))
                using (var stream = await response.Content.ReadAsStreamAsync(token))
                {
                    var buffer = new MemoryStream();
                    var chunk = new byte[16384];
                    int n;
                    while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, token)) > 0)
                    {
                        buffer.Write(chunk, 0, n);
                        Interlocked.Add(ref received, n);
                    }
                    return new Response { code = (long)response.StatusCode, body = buffer.ToArray() };
                }
            }
            catch (OperationCanceledException)
            {
                return new Response { error = "Request aborted" };
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound)
            {
                return new Response { error = "Cannot resolve destination host" };
            }
            catch (HttpRequestException)
            {
                return new Response { error = "Cannot connect to destination host" };
            }
            catch (Exception)
            {
                return new Response { error = "Failed to receive data" };
            }
        }

        void Finish(Response response)
        {
            done = true;
            responseCode = response.code;
            error = response.error;
            isError = response.error != null;
            downloadHandler?.Receive(url, response.body);
        }

        public void Abort()
        {
            if (done) { return; }
            cancel?.Cancel();
            Finish(new Response { error = "Request aborted" });
        }

        public void Dispose()
        {
            if (!done) { cancel?.Cancel(); }
            downloadHandler?.Dispose();
        }
    }

    /// <summary>What Send() returns: done when its request is.</summary>
    internal sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }

        public override bool isDone { get { return request.isDone; } }

        /// <summary>
        /// Progress jumps straight from 0 to 1 in this stub. Unity reports fractions in between as
        /// the transfer proceeds.
        /// </summary>
        public override float progress { get { return request.isDone ? 1 : 0; } }
    }
}
