using System;
using System.Collections.Generic;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// The saved state of TimeManager: every named timer with its expiry in server (UTC) time.
    /// Part of UserProfileVo, so it goes through the profile's JSON (local storage and database).
    /// </summary>
    [Serializable]
    public class TimeManagerVO
    {
        public List<TimerVO> Timers = new List<TimerVO>();

        [Serializable]
        public class TimerVO
        {
            public string Id;
            public DateTime ExpireTimeUtc;
        }
    }
}
