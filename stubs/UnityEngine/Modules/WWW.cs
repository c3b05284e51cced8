// Stand-in for UnityEngine's WWW (Unity is not available here): a real HTTP GET on a background thread; UNITY_WWW_HOSTS maps host names to local addresses.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Yielded from a coroutine, it keeps it waiting until the reply (or the failure) is in.
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;
        private Texture2D m_Texture;
        private Task m_Local;

        public WWW(string url)
        {
            // No connection (Engine.InternetReachable off): the request fails as on an offline device.
            if (!Engine.InternetReachable)
            {
                m_Error = "Cannot resolve destination host";
                m_Done = true;
                return;
            }
            string target = MapHost(url);
            Task request = Task.Run(() => Send(target));
            if (target != url) m_Local = request;
        }

        // Game time is simulated (frames take no real time), so for a server on this machine (a host mapped by
        // UNITY_WWW_HOSTS) the frame that checks waits for the reply, as such a reply comes within a frame.
        public override bool keepWaiting { get { m_Local?.Wait(); return !m_Done; } }

        // Null on success; "404 Not Found" and the like for an HTTP error; the failure otherwise.
        public string error => m_Done ? m_Error : null;

        public string text => m_Done && m_Bytes != null ? Encoding.UTF8.GetString(m_Bytes) : "";

        // The reply as an image: its size is read from a PNG or JPEG header (1x1 when it is neither).
        public Texture2D texture
        {
            get
            {
                if (!m_Done) return null;
                if ((object)m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(m_Bytes ?? new byte[0]);
                }
                return m_Texture;
            }
        }

        private async Task Send(string target)
        {
            try
            {
                using var response = await s_Client.GetAsync(target).ConfigureAwait(false);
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
        // (named with or without its port) goes to the given address instead.
        private static string MapHost(string url)
        {
            string setting = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS");
            if (string.IsNullOrEmpty(setting) || !Uri.TryCreate(url, UriKind.Absolute, out var uri)) return url;
            foreach (var entry in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string from = entry.Substring(0, eq).Trim();
                string to = entry.Substring(eq + 1).Trim();
                if (string.Equals(from, uri.Host, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(from, uri.Authority, StringComparison.OrdinalIgnoreCase))
                    return uri.Scheme + "://" + to + uri.PathAndQuery + uri.Fragment;
            }
            return url;
        }
    }
}
