// Stand-in for Firebase Remote Config, legacy static API (Firebase SDK is not available here): serves the defaults; a fetch succeeds with nothing new.
using System;
using System.Collections.Generic;
using System.Globalization;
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

        // No value is ever fetched, so the default (or an empty value) is served.
        public static ConfigValue GetValue(string key, string ns)
        {
            string value;
            s_defaults.TryGetValue(key, out value);
            return new ConfigValue(value);
        }

        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            s_info.LastFetchStatus = LastFetchStatus.Success;
            return Task.CompletedTask;
        }

        // Nothing was fetched, so there is nothing new to activate.
        public static bool ActivateFetched()
        {
            return false;
        }
    }
}
