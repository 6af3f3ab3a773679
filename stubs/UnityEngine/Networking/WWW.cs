// Stands in for the Unity engine: WWW (real HTTP to this machine only, through HttpClient).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly HttpJob m_Job;
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string ct = null;
            if (headers != null) headers.TryGetValue("Content-Type", out ct);
            if (postData != null && ct == null) ct = "application/x-www-form-urlencoded";
            m_Job = HttpJob.Start(postData == null ? "GET" : "POST", url, postData, ct, headers, 0);
        }

        public string url { get; }
        public bool isDone => m_Job.done;
        /// <summary>
        /// Stays 0 until done, then 1; Unity reports the download fraction as it goes.
        /// </summary>
        public float progress => m_Job.done ? 1f : 0f;
        public float uploadProgress => 1f;
        public int bytesDownloaded => m_Job.done ? m_Job.data.Length : 0;
        public override bool keepWaiting => !m_Job.done;
        public string error => m_Job.done ? m_Job.error : null;
        public byte[] bytes => m_Job.done ? m_Job.data : new byte[0];
        public string text
        {
            get
            {
                if (!m_Job.done) return "";
                byte[] b = m_Job.data;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Dictionary<string, string> responseHeaders => m_Job.done ? new Dictionary<string, string>(m_Job.responseHeaders) : new Dictionary<string, string>();
        /// <summary>
        /// A blank 2x2 texture named after the url; unlike Unity, the downloaded bytes are never
        /// decoded into it.
        /// </summary>
        public Texture2D texture => m_Texture ??= new Texture2D(2, 2) { name = url ?? "" };
        public Texture2D textureNonReadable => texture;
        public AssetBundle assetBundle => m_Job.done && m_Job.error == null ? new AssetBundle(System.IO.Path.GetFileNameWithoutExtension(url ?? "")) : null;
        public AudioClip GetAudioClip() => new AudioClip { name = url ?? "" };
        public void LoadImageIntoTexture(Texture2D tex) { }
        public void Dispose() { }

        /// <summary>
        /// Version and crc are ignored and nothing is cached, unlike Unity: each call downloads
        /// afresh.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) => new WWW(url);

        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s.Length == 0) return "";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);
        public static string UnEscapeURL(string s, Encoding e) => s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
    }
}
