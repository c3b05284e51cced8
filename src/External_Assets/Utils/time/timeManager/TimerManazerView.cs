using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time.timeManager
{
    /// <summary>
    /// Inspector view of TimeManager: lists every timer with its time left, refreshed once a
    /// second.
    /// </summary>
    public class TimerManazerView : MonoBehaviour
    {
        public List<string> _Timers = new List<string>();

        private float m_NextRefresh;

        private void Update()
        {
            if (TimeManager.Instance == null || Time.unscaledTime < m_NextRefresh) return;
            m_NextRefresh = Time.unscaledTime + 1f;

            _Timers.Clear();
            foreach (var timer in TimeManager.Instance.GetTimers())
            {
                _Timers.Add(timer.Id + " " + TimeManager.Instance.GetTimerInfoExpireteTimeFormat(timer.Id));
            }
        }
    }
}
