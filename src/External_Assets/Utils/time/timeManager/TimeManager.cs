using System;
using strange.extensions.signal.impl;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// Named countdown timers kept in a TimeManagerVO and measured against server time: the server
    /// time given at Init or SynchServerTime, advanced by the clock since then. A timer is running
    /// until its expiry and expired after it; a removed or never created timer is neither.
    /// </summary>
    public class TimeManager
    {
        public static TimeManager Instance;

        /// <summary>
        /// Dispatched after every change to the timers, so the owner can save the state.
        /// </summary>
        public Signal SignalTimeManagerChanged = new Signal();

        private readonly TimeManagerVO m_State;
        private DateTime m_ServerUtcAtSync;
        private DateTime m_LocalUtcAtSync;

        private TimeManager(TimeManagerVO state, DateTime serverUtc)
        {
            m_State = state;
            SynchServerTime(serverUtc);
        }

        /// <summary>
        /// Starts a new Instance over the given saved state.
        /// </summary>
        public static void Init(TimeManagerVO state, DateTime serverUtc)
        {
            Instance = new TimeManager(state, serverUtc);
        }

        public void SynchServerTime(DateTime serverUtc)
        {
            m_ServerUtcAtSync = DateTime.SpecifyKind(serverUtc, DateTimeKind.Utc);
            m_LocalUtcAtSync = UnityEngine.Engine.UtcNow;
        }

        public DateTime GetCurrentTime()
        {
            return m_ServerUtcAtSync + (UnityEngine.Engine.UtcNow - m_LocalUtcAtSync);
        }

        internal System.Collections.Generic.List<TimeManagerVO.TimerVO> GetTimers()
        {
            return m_State.Timers;
        }

        private TimeManagerVO.TimerVO Find(string id)
        {
            return m_State.Timers.Find(x => x.Id == id);
        }

        public bool IsExist(string id)
        {
            return Find(id) != null;
        }

        /// <summary>
        /// Creates the timer, or restarts it when it exists, to expire seconds from now.
        /// </summary>
        public void CreateTimer(string id, float seconds)
        {
            var timer = Find(id);
            if (timer == null)
            {
                timer = new TimeManagerVO.TimerVO { Id = id };
                m_State.Timers.Add(timer);
            }
            timer.ExpireTimeUtc = GetCurrentTime().AddSeconds(seconds);
            SignalTimeManagerChanged.Dispatch();
        }

        public void RemoveTimer(string id)
        {
            if (m_State.Timers.RemoveAll(x => x.Id == id) > 0)
            {
                SignalTimeManagerChanged.Dispatch();
            }
        }

        public bool IsExpired(string id)
        {
            var timer = Find(id);
            return timer != null && GetCurrentTime() >= timer.ExpireTimeUtc;
        }

        public bool IsRunning(string id)
        {
            var timer = Find(id);
            return timer != null && GetCurrentTime() < timer.ExpireTimeUtc;
        }

        /// <summary>
        /// Ends a running timer now; an expired or missing one is left as it is.
        /// </summary>
        public void SetExpiredIfRunning(string id)
        {
            if (IsRunning(id))
            {
                Find(id).ExpireTimeUtc = GetCurrentTime();
                SignalTimeManagerChanged.Dispatch();
            }
        }

        /// <summary>
        /// Seconds left on the timer; 0 when it has expired or does not exist.
        /// </summary>
        public float GetTimerInfoExpireteTimeFormatFloat(string id)
        {
            if (!IsRunning(id)) return 0f;
            return (float)(Find(id).ExpireTimeUtc - GetCurrentTime()).TotalSeconds;
        }

        /// <summary>
        /// Time left as hours:minutes:seconds, e.g. "02:59:07"; "00:00:00" when not running.
        /// </summary>
        public string GetTimerInfoExpireteTimeFormat(string id)
        {
            var left = TimeSpan.FromSeconds(Math.Ceiling(GetTimerInfoExpireteTimeFormatFloat(id)));
            return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
        }

        /// <summary>
        /// Makes every running timer expire seconds from now (a tester's shortcut).
        /// </summary>
        public void SetAllRuningToTime(float seconds)
        {
            var now = GetCurrentTime();
            foreach (var timer in m_State.Timers)
            {
                if (now < timer.ExpireTimeUtc)
                {
                    timer.ExpireTimeUtc = now.AddSeconds(seconds);
                }
            }
            SignalTimeManagerChanged.Dispatch();
        }
    }
}
