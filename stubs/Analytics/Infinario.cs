// Stand-in for the Infinario analytics SDK (not available here): initialises and writes tracked events and customer updates to the console.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Infinario
{
    public class Infinario
    {
        private static readonly Infinario s_instance = new Infinario();

        private string m_appVersion;

        public static Infinario GetInstance()
        {
            return s_instance;
        }

        public void Initialize(string projectToken, string appVersion)
        {
            m_appVersion = appVersion;
            Debug.Log("Infinario initialized: project " + projectToken + ", app version " + appVersion);
        }

        /// <summary>
        /// Track only writes the event and its properties as JSON to the console, whereas the real
        /// SDK sends tracked events to Infinario's servers.
        /// </summary>
        public void Track(string type, Dictionary<string, object> properties)
        {
            Debug.Log("Infinario track: " + type + " " + JsonConvert.SerializeObject(properties));
        }

        public void Update(Dictionary<string, object> properties)
        {
            Debug.Log("Infinario update customer: " + JsonConvert.SerializeObject(properties));
        }

        public void TrackSessionStart()
        {
            Track("session_start", new Dictionary<string, object> { { "app_version", m_appVersion } });
        }

        public void TrackSessionEnd(Dictionary<string, object> properties)
        {
            Track("session_end", properties);
        }
    }

    public static class Utils
    {
        public static string GenerateCookieId()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
