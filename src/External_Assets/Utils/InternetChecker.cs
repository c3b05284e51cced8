using System;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Watches the connection and the server time. It checks at once, then every
    /// CHECK_INTERVAL seconds and on the frame after the app regains focus; each check refreshes
    /// ServerTimeUtc (read from the simulated clock, UnityEngine.Engine.UtcNow, which stands for
    /// the server's clock here) and dispatches SignalRefreshServerTime, and a change of
    /// connection dispatches SignalStatusChanged.
    /// </summary>
    public class InternetChecker : MonoBehaviour
    {
        private const float CHECK_INTERVAL = 5f;

        public static InternetChecker Instance;

        public Signal<bool> SignalStatusChanged = new Signal<bool>();
        public Signal SignalRefreshServerTime = new Signal();

        public bool IsInternetAvailable { get; private set; }

        private DateTime m_ServerTimeUtc;
        private float m_ServerTimeReadAt;
        private float m_NextCheck;

        /// <summary>
        /// The server time of the last check, moved on by the time passed since it.
        /// </summary>
        public DateTime ServerTimeUtc
        {
            get { return m_ServerTimeUtc.AddSeconds(Time.realtimeSinceStartup - m_ServerTimeReadAt); }
        }

        private void Awake()
        {
            Instance = this;
            IsInternetAvailable = IsReachable();
            ReadServerTime();
            m_NextCheck = Time.realtimeSinceStartup + CHECK_INTERVAL;
        }

        private void Update()
        {
            if (Time.realtimeSinceStartup >= m_NextCheck)
            {
                Check();
            }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
            {
                // Checked on the next Update, as an answer from the server would come later.
                m_NextCheck = 0;
            }
        }

        private void Check()
        {
            m_NextCheck = Time.realtimeSinceStartup + CHECK_INTERVAL;

            bool isAvailable = IsReachable();
            if (isAvailable)
            {
                ReadServerTime();
            }
            if (isAvailable != IsInternetAvailable)
            {
                IsInternetAvailable = isAvailable;
                SignalStatusChanged.Dispatch(isAvailable);
            }
            if (isAvailable)
            {
                SignalRefreshServerTime.Dispatch();
            }
        }

        private static bool IsReachable()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }

        private void ReadServerTime()
        {
            m_ServerTimeUtc = Engine.UtcNow;
            m_ServerTimeReadAt = Time.realtimeSinceStartup;
        }
    }
}
