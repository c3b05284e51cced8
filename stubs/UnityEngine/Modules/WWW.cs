// Stand-in for UnityEngine's WWW (Unity is not available here): a real HTTP request on a background thread; UNITY_WWW_HOSTS maps host names to local addresses.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;

        public WWW(string url) : this(url, (byte[])null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (!Engine.InternetReachable)
            {
                m_Error = "Cannot resolve destination host";
                m_Done = true;
                return;
            }
            string target = MapHost(url);
            Task.Run(() => Send(target, postData));
        }

        public string url { get; }

        public override bool keepWaiting => !m_Done;

        public bool isDone => m_Done;

        public float progress => m_Done ? 1f : 0f;

        public string error => m_Done ? m_Error : null;

        public byte[] bytes => m_Done && m_Bytes != null ? m_Bytes : new byte[0];

        public string text => m_Done && m_Bytes != null ? Encoding.UTF8.GetString(m_Bytes) : "";

        public Texture2D texture
        {
            get
            {
                if (!m_Done) return null;
                if ((object)m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }

        public void Dispose() { }

        private async Task Send(string target, byte[] postData)
        {
            try
            {
                using var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                using var response = await s_Client.SendAsync(request).ConfigureAwait(false);
                m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                m_Error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
            }
            finally
            {
                m_Done = true;
            }
        }

        // UNITY_WWW_HOSTS = "example.com=127.0.0.1:8123;other.net=127.0.0.1:9000": a request to a listed host
        // (with or without a port) goes to the given address instead.
        internal static string MapHost(string url)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS");
            if (string.IsNullOrEmpty(setting) || !Uri.TryCreate(url, UriKind.Absolute, out var uri)) return url;
            foreach (var entry in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string from = entry.Substring(0, eq).Trim();
                string to = entry.Substring(eq + 1).Trim();
                bool match = string.Equals(from, uri.Host, StringComparison.OrdinalIgnoreCase)
                             || string.Equals(from, uri.Authority, StringComparison.OrdinalIgnoreCase);
                if (!match) continue;
                return uri.Scheme + "://" + to + uri.PathAndQuery + uri.Fragment;
            }
            return url;
        }
    }
}
