using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    /// <summary>
    /// Runs delayed callbacks and repeating updates on game time (Time.deltaTime, so timeScale
    /// applies), ticked from Update. The component added last becomes Instance.
    /// </summary>
    public class CallBackManager : MonoBehaviour
    {
        public static CallBackManager Instance;

        private class Entry
        {
            public Action Callback;
            public float Interval;
            public float TimeLeft;
        }

        private readonly List<Entry> m_CallBacks = new List<Entry>();
        private readonly List<Entry> m_Updates = new List<Entry>();

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Calls callBack once, delay seconds from now. The last argument is kept for the call form;
        /// every caller passes 0.
        /// </summary>
        public void AddCallBack(float delay, Action callBack, int unused = 0)
        {
            m_CallBacks.Add(new Entry { Callback = callBack, TimeLeft = delay });
        }

        /// <summary>
        /// Drops every pending callback equal to callBack (same method on the same target).
        /// </summary>
        public void RemoveCallBack(Action callBack)
        {
            m_CallBacks.RemoveAll(x => x.Callback == callBack);
        }

        /// <summary>
        /// Calls update every interval seconds until RemoveUpdate.
        /// </summary>
        public void AddUpdate(Action update, float interval)
        {
            m_Updates.Add(new Entry { Callback = update, Interval = interval, TimeLeft = interval });
        }

        public void RemoveUpdate(Action update)
        {
            m_Updates.RemoveAll(x => x.Callback == update);
        }

        private void Update()
        {
            float dt = Time.deltaTime;

            // Works on copies: callbacks may add or remove entries while they run.
            foreach (var entry in m_CallBacks.ToArray())
            {
                entry.TimeLeft -= dt;
                if (entry.TimeLeft <= 0 && m_CallBacks.Remove(entry))
                {
                    entry.Callback();
                }
            }

            foreach (var entry in m_Updates.ToArray())
            {
                entry.TimeLeft -= dt;
                if (entry.TimeLeft <= 0 && m_Updates.Contains(entry))
                {
                    entry.TimeLeft = entry.Interval;
                    entry.Callback();
                }
            }
        }
    }
}
