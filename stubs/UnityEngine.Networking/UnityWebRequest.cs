// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): real HTTP through HttpClient on a background task; the yield finishes on a later frame once the reply is in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        private UnityWebRequestAsyncOperation operation;
        private CancellationTokenSource cancel;
        private volatile bool aborted;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public Result result { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public bool isNetworkError
        {
            get { return result == Result.ConnectionError; }
        }

        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public void SetRequestHeader(string name, string value)
        {
            // In this stub the header is stored without checks, while Unity throws on invalid
            // names or values and once the request is sent. Exchange later skips any header that
            // HttpClient will not add.
            requestHeaders[name] = value;
        }

        public string GetRequestHeader(string name)
        {
            string value;
            return requestHeaders.TryGetValue(name, out value) ? value : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
                throw new InvalidOperationException("UnityWebRequest has already been sent; its method cannot be changed.");
            operation = new UnityWebRequestAsyncOperation(this);
            cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            Task task = Task.Run(() => Exchange(cancel.Token));
            StandIn.NextFrame.When(() => task.IsCompleted, () => operation.Complete());
            return operation;
        }

        [Obsolete("UnityWebRequest.Send() has been renamed to SendWebRequest().")]
        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose && downloadHandler != null)
                downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null)
                uploadHandler.Dispose();
        }

        /// <summary>Runs on a background task: sends the request and keeps the reply.</summary>
        private async Task Exchange(CancellationToken token)
        {
            // Unlike Unity, the request goes to StandIn.Web.Resolve(url), which swaps the longest
            // registered prefix that matches. While StandIn.Web.Offline is true, the request fails
            // as a connection error without being sent.
            string address = StandIn.Web.Resolve(url);
            try
            {
                if (StandIn.Web.Offline)
                    throw new HttpRequestException("Cannot resolve destination host");
                using (var message = new HttpRequestMessage(new HttpMethod(method), address))
                {
                    if (uploadHandler != null && uploadHandler.data != null)
                    {
                        message.Content = new ByteArrayContent(uploadHandler.data);
                        string type = GetRequestHeader("Content-Type") ?? uploadHandler.contentType;
                        if (!string.IsNullOrEmpty(type))
                            message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
                    }
                    foreach (var header in requestHeaders.Where(h => !string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)))
                        message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    using (HttpResponseMessage response = await client.SendAsync(message, token).ConfigureAwait(false))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        responseCode = (long)response.StatusCode;
                        if (downloadHandler != null)
                            downloadHandler.Receive(body);
                        if (responseCode >= 400)
                        {
                            result = Result.ProtocolError;
                            error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        }
                        else
                        {
                            result = Result.Success;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = aborted ? "Request aborted" : "Request timeout";
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                var socket = e.InnerException as System.Net.Sockets.SocketException;
                bool unresolved = StandIn.Web.Offline || (socket != null && (socket.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound
                    || socket.SocketErrorCode == System.Net.Sockets.SocketError.TryAgain || socket.SocketErrorCode == System.Net.Sockets.SocketError.NoData));
                error = unresolved ? "Cannot resolve destination host" : "Cannot connect to destination host";
            }
        }
    }

    /// <summary>The yield instruction of a sent request: done on the first frame after the reply came in.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
        }

        internal void Complete()
        {
            Finish();
        }
    }
}

namespace StandIn
{
    /// <summary>Settings of the web stand-in.</summary>
    public static class Web
    {
        private static readonly Dictionary<string, string> redirects = new Dictionary<string, string>();
        private static bool offline;

        /// <summary>True when the device has no network: every request fails as a network error. Also set by CALLARIX_OFFLINE=1.</summary>
        public static bool Offline
        {
            get { return offline || Environment.GetEnvironmentVariable("CALLARIX_OFFLINE") == "1"; }
            set { offline = value; }
        }

        /// <summary>Sends requests whose address starts with fromPrefix to toPrefix instead (e.g. a game server's base URL to a local stand-in).</summary>
        public static void Redirect(string fromPrefix, string toPrefix)
        {
            lock (redirects)
                redirects[fromPrefix] = toPrefix;
        }

        /// <summary>The address a request for url goes to.</summary>
        public static string Resolve(string url)
        {
            if (url == null)
                return null;
            lock (redirects)
            {
                foreach (var pair in redirects.OrderByDescending(p => p.Key.Length))
                    if (url.StartsWith(pair.Key, StringComparison.OrdinalIgnoreCase))
                        return pair.Value + url.Substring(pair.Key.Length);
            }
            return url;
        }
    }
}
