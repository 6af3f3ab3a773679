// Stands in for the Unity engine: the HTTP transfers behind WWW and UnityWebRequest, through
// HttpClient. Only this machine is reached: any other host gets an error result, nothing is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Internal
{
    internal sealed class HttpJob
    {
        /// <summary>
        /// Redirects are never followed here, so a 3xx reply is handed back as the result, with no
        /// error because its code is below 400. UnityWebRequest follows redirects by default, up to
        /// its redirectLimit of 32.
        /// </summary>
        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };
        static readonly List<HttpJob> s_Running = new List<HttpJob>();

        public volatile bool done;
        public string error;
        public long responseCode;
        public byte[] data = new byte[0];
        public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        Task m_Task;

        public static bool IsLocal(Uri uri)
        {
            if (uri.IsFile) return true;
            string host = uri.Host.Trim('[', ']');
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)) return true;
            return IPAddress.TryParse(host, out IPAddress ip) && IPAddress.IsLoopback(ip);
        }

        public static HttpJob Start(string method, string url, byte[] body, string contentType, Dictionary<string, string> headers, int timeoutSeconds)
        {
            HttpJob job = new HttpJob();
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out Uri uri))
            {
                job.Fail("<url> malformed");
                return job;
            }
            if (!IsLocal(uri))
            {
                Debug.LogWarning("HTTP request to " + uri.Host + " refused: this player reaches no host but this machine.");
                job.Fail("Cannot resolve destination host");
                return job;
            }
            lock (s_Running) s_Running.Add(job);
            job.m_Task = Task.Run(() => job.Run(method, uri, body, contentType, headers, timeoutSeconds));
            return job;
        }

        void Fail(string message) { error = message; done = true; }

        async Task Run(string method, Uri uri, byte[] body, string contentType, Dictionary<string, string> headers, int timeoutSeconds)
        {
            try
            {
                if (uri.IsFile)
                {
                    if (File.Exists(uri.LocalPath)) { data = File.ReadAllBytes(uri.LocalPath); responseCode = 0; }
                    else error = "Couldn't open file " + uri.LocalPath;
                    return;
                }
                using HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), uri);
                if (body != null)
                {
                    req.Content = new ByteArrayContent(body);
                    if (!string.IsNullOrEmpty(contentType)) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            if (req.Content == null) continue;
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(m_Cancel.Token);
                if (timeoutSeconds > 0) cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                using HttpResponseMessage resp = await s_Client.SendAsync(req, cts.Token).ConfigureAwait(false);
                responseCode = (long)resp.StatusCode;
                foreach (var h in resp.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                foreach (var h in resp.Content.Headers) responseHeaders[h.Key] = string.Join(", ", h.Value);
                data = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                if (responseCode >= 400) error = string.Format("HTTP/1.1 {0} {1}", responseCode, resp.ReasonPhrase);
            }
            catch (OperationCanceledException) { error = m_Cancel.IsCancellationRequested ? "Request aborted" : "Request timeout"; }
            catch (HttpRequestException e) { error = "Cannot connect to destination host: " + e.Message; }
            catch (Exception e) { error = e.Message; }
            finally
            {
                done = true;
                lock (s_Running) s_Running.Remove(this);
            }
        }

        public void Abort() { m_Cancel.Cancel(); }

        /// <summary>Called once a frame: gives transfers in flight a little wall-clock time, so
        /// replies from this machine land within a frame or two of game time.</summary>
        public static void Poll()
        {
            Task[] tasks;
            lock (s_Running)
            {
                if (s_Running.Count == 0) return;
                tasks = s_Running.ConvertAll(j => j.m_Task).FindAll(t => t != null).ToArray();
            }
            if (tasks.Length > 0) Task.WaitAny(tasks, 50);
        }
    }

    internal static class WebRequests
    {
        internal static void Poll() => HttpJob.Poll();
    }
}
