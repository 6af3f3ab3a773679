// Stands in for the Unity engine: UnityWebRequest and its handlers (real HTTP to this machine
// only, through HttpClient).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Internal;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbDELETE = "DELETE";

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        HttpJob m_Job;
        bool m_Finished;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(Uri uri) : this(uri.AbsoluteUri) { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public Uri uri { get => new Uri(url); set => url = value.AbsoluteUri; }
        public string method { get; set; }
        public int timeout { get; set; }
        /// <summary>
        /// These are stored only: SendWebRequest never passes redirectLimit, chunkedTransfer or
        /// useHttpContinue on, whereas Unity applies them to the request.
        /// </summary>
        public int redirectLimit { get; set; } = 32;
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public bool isDone { get { Finish(); return m_Finished; } }
        public bool isNetworkError { get { Finish(); return m_Finished && m_Job.error != null && m_Job.responseCode == 0; } }
        public bool isHttpError { get { Finish(); return m_Finished && m_Job.responseCode >= 400; } }
        [Obsolete("UnityWebRequest.isError has been deprecated. Use isNetworkError and isHttpError instead.")]
        public bool isError => isNetworkError;
        public bool isModifiable => m_Job == null;
        public string error { get { Finish(); return m_Finished ? m_Job.error : null; } }
        public long responseCode { get { Finish(); return m_Finished ? m_Job.responseCode : 0; } }
        /// <summary>
        /// This stays 0 while the job runs and jumps to 1 when it is done, where Unity reports a
        /// fraction; uploadProgress is 1 right after sending.
        /// </summary>
        public float downloadProgress => isDone ? 1f : (m_Job == null ? -1f : 0f);
        public float uploadProgress => m_Job == null ? -1f : 1f;
        public ulong downloadedBytes => isDone ? (ulong)m_Job.data.Length : 0ul;
        public ulong uploadedBytes => (ulong)(uploadHandler?.data?.Length ?? 0);

        /// <summary>
        /// Data reaches downloadHandler only once a finished job is seen through a member that
        /// calls Finish, such as isDone or error. Until then downloadHandler.data is null, while
        /// Unity fills the handler as data arrives.
        /// </summary>
        void Finish()
        {
            if (m_Finished || m_Job == null || !m_Job.done) return;
            m_Finished = true;
            downloadHandler?.SetData(m_Job.data);
        }

        public void SetRequestHeader(string name, string value) => m_Headers[name] = value;
        public string GetRequestHeader(string name) => m_Headers.TryGetValue(name, out string v) ? v : null;
        public string GetResponseHeader(string name) => isDone && m_Job.responseHeaders.TryGetValue(name, out string v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => isDone ? new Dictionary<string, string>(m_Job.responseHeaders) : null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call reuses the running job and returns a new operation, whereas Unity
            // throws on a second send.
            if (m_Job == null)
            {
                byte[] body = uploadHandler?.data;
                string ct = uploadHandler?.contentType;
                m_Job = HttpJob.Start(method, url, body, ct, m_Headers, timeout);
            }
            return new UnityWebRequestAsyncOperation(this);
        }
        [Obsolete("Use SendWebRequest.")]
        public AsyncOperation Send() => SendWebRequest();
        public void Abort() => m_Job?.Abort();
        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Put(string uri, byte[] bodyData) =>
            new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        public static UnityWebRequest Put(string uri, string bodyData) => Put(uri, Encoding.UTF8.GetBytes(bodyData ?? ""));
        public static UnityWebRequest Post(string uri, string postData)
        {
            UploadHandlerRaw up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(EscapeForm(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), up);
        }
        /// <summary>
        /// This returns its input unchanged, so Post sends the form string as given; Unity
        /// URL-encodes it first.
        /// </summary>
        static string EscapeForm(string s) => s;
        public static string EscapeURL(string s) => WWW.EscapeURL(s);
        public static string UnEscapeURL(string s) => WWW.UnEscapeURL(s);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
        public override float progress => webRequest.isDone ? 1f : 0f;
    }

    public class DownloadHandler : IDisposable
    {
        byte[] m_Data;
        internal void SetData(byte[] d) { m_Data = d; ReceiveData(d, d.Length); }
        public bool isDone => m_Data != null;
        public byte[] data => GetData();
        public string text => GetText();
        protected virtual byte[] GetData() => m_Data;
        protected virtual string GetText() => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
        protected virtual bool ReceiveData(byte[] data, int dataLength) => true;
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data => m_Data;
        public string contentType { get; set; } = "application/octet-stream";
        public float progress => 1f;
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }
}
