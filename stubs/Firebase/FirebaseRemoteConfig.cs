// Stand-in for Firebase Remote Config, legacy static API (Firebase SDK is not available here): serves the defaults; a fetch succeeds with nothing new, or with the values in "firebase_remote_config.json" in Engine.DataPath when a test has put that file there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public class ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }

        public FetchFailureReason LastFetchFailureReason { get; internal set; }
    }

    public struct ConfigValue
    {
        private readonly string m_value;

        internal ConfigValue(string value)
        {
            m_value = value;
        }

        public string StringValue
        {
            get { return m_value ?? string.Empty; }
        }
    }

    public sealed class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> s_defaults = new Dictionary<string, string>();
        private static Dictionary<string, string> s_fetched;
        private static Dictionary<string, string> s_active = new Dictionary<string, string>();
        private static readonly ConfigInfo s_info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static ConfigSettings Settings { get; set; }

        public static ConfigInfo Info
        {
            get { return s_info; }
        }

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            s_defaults.Clear();
            foreach (KeyValuePair<string, object> pair in defaults)
            {
                s_defaults[pair.Key] = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
        }

        // An activated value, else the default (or an empty value).
        public static ConfigValue GetValue(string key, string ns)
        {
            string value;
            if (!s_active.TryGetValue(key, out value)) s_defaults.TryGetValue(key, out value);
            return new ConfigValue(value);
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            string file = Path.Combine(UnityEngine.Engine.DataPath, "firebase_remote_config.json");
            if (File.Exists(file)) s_fetched = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file));
            s_info.LastFetchStatus = LastFetchStatus.Success;
            return Task.CompletedTask;
        }

        // True when the last fetch brought values, which are served from now on.
        public static bool ActivateFetched()
        {
            if (s_fetched == null) return false;
            s_active = s_fetched;
            s_fetched = null;
            return true;
        }
    }
}
