// Stand-in for UnityEngine's legacy Animation, AnimationClip, AnimationState and AnimationEvent (Unity is not available here): nothing is animated, but a playing clip runs for its length on the game clock, wraps or stops as its wrap mode says, and calls its animation events by name on the object's scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private AnimationEvent[] m_Events = new AnimationEvent[0];

        // Blank placeholder (Resources.Load of art), and new AnimationClip(): one second long.
        public AnimationClip() { }

        public float length => 1f;
        public WrapMode wrapMode { get; set; }

        // A copy, as in Unity: changing the returned array does not change the clip.
        public AnimationEvent[] events
        {
            get => (AnimationEvent[])m_Events.Clone();
            set => m_Events = value == null ? new AnimationEvent[0] : (AnimationEvent[])value.Clone();
        }

        internal AnimationEvent[] EventsNoCopy => m_Events;
    }

    public sealed class AnimationState
    {
        internal readonly Animation m_Owner;
        internal int m_Version;      // bumped by every outside change, so a frame in progress does not overwrite it
        internal bool m_EndReached;  // ClampForever: the end events have fired
        private double m_Time;       // kept in double so a clip of 1 s ends on the 30th frame at 30 fps, loop after loop

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner;
            this.clip = clip;
            this.name = name;
            wrapMode = clip.wrapMode;
        }

        internal readonly AnimationClip clip;
        internal readonly string name;
        internal bool enabled;
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;

        public float time
        {
            get => (float)m_Time;
            set { m_Time = value; m_Version++; m_EndReached = false; }
        }

        public float normalizedTime
        {
            get => length > 0f ? (float)(m_Time / length) : 0f;
            set => time = value * length;
        }

        internal double TimeExact => m_Time;

        internal void SetTimeQuiet(double t) { m_Time = t; }

        internal WrapMode EffectiveWrap
        {
            get
            {
                var w = wrapMode != WrapMode.Default ? wrapMode : m_Owner.DefaultWrap;
                return w == WrapMode.Default ? WrapMode.Once : w;
            }
        }
    }

    public sealed class Animation : Behaviour
    {
        // Serialized settings (a prefab may set them), by Unity's serialized names.
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] private WrapMode m_WrapMode = WrapMode.Default;
        [SerializeField] private bool m_PlayAutomatically = true;

        private List<AnimationState> m_States;

        private static readonly List<Animation> s_Playing = new List<Animation>();
        private static bool s_Hooked;

        public AnimationClip clip
        {
            get => m_Animation;
            set
            {
                m_Animation = value;
                if ((object)value != null && this[value.name] == null) States.Add(new AnimationState(this, value, value.name));
            }
        }

        internal WrapMode DefaultWrap => m_WrapMode;

        public bool playAutomatically { get => m_PlayAutomatically; set => m_PlayAutomatically = value; }

        private List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    foreach (var c in m_Animations)
                        if ((object)c != null && FindState(c.name) == null) m_States.Add(new AnimationState(this, c, c.name));
                    if ((object)m_Animation != null && FindState(m_Animation.name) == null)
                        m_States.Add(new AnimationState(this, m_Animation, m_Animation.name));
                }
                return m_States;
            }
        }

        private AnimationState FindState(string name)
        {
            if (m_States == null) return null;
            foreach (var s in m_States) if (s.name == name) return s;
            return null;
        }

        public AnimationState this[string name]
        {
            get
            {
                var _ = States;
                return FindState(name);
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if ((object)clip == null) return;
            var existing = this[newName];
            if (existing != null) States.Remove(existing);
            States.Add(new AnimationState(this, clip, newName));
        }

        public bool Play() => (object)m_Animation != null && Play(m_Animation.name);

        // Starts the state (from where its time is) and stops the others; a state already playing goes on.
        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (var s in States)
            {
                if (s == state || !s.enabled) continue;
                s.enabled = false;
                s.time = 0f;
            }
            if (!state.enabled)
            {
                state.enabled = true;
                state.m_Version++;
            }
            if (!s_Playing.Exists(a => ReferenceEquals(a, this))) s_Playing.Add(this);
            if (!s_Hooked)
            {
                s_Hooked = true;
                Engine.Tick += StepAll;
            }
            return true;
        }

        // Stops every state and rewinds it.
        private void Stop()
        {
            foreach (var s in States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        // Play Automatically: the default clip starts over each time the component becomes enabled; disabling stops it.
        private void OnEnable()
        {
            if (m_PlayAutomatically && (object)m_Animation != null)
            {
                Stop();
                Play();
            }
        }

        private void OnDisable() { Stop(); }

        private void OnDestroy() { StopTicking(); }

        private void StopTicking() { s_Playing.RemoveAll(a => ReferenceEquals(a, this)); }

        private static void StepAll()
        {
            foreach (var anim in s_Playing.ToArray()) anim.Step(Time.deltaTime);
        }

        private void Step(float dt)
        {
            if (this == null || gameObject == null) { StopTicking(); return; }
            if (!isActiveAndEnabled) return;
            bool any = false;
            foreach (var state in States.ToArray())
            {
                if (!state.enabled) continue;
                StepState(state, dt);
                if (state.enabled) any = true;
                if (this == null) break;
            }
            if (!any) StopTicking();
        }

        private void StepState(AnimationState s, float dt)
        {
            double len = s.length;
            double t0 = s.TimeExact;
            double step = (double)dt * s.speed;
            if (step < 0) { s.SetTimeQuiet(Math.Max(0, t0 + step)); return; }
            double t1 = t0 + step;
            int version = s.m_Version;
            var wrap = s.EffectiveWrap;

            if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong)
            {
                if (len <= 0) { s.SetTimeQuiet(t1); return; }
                double local0 = t0 - Math.Floor(t0 / len) * len;
                double remaining = step;
                // Each pass covers one cycle: events in [local0, end of step) or, at a wrap, [local0, len] then on from 0.
                for (int guard = 0; guard < 1000; guard++)
                {
                    if (local0 + remaining < len)
                    {
                        if (!Fire(s, version, local0, local0 + remaining, false)) return;
                        break;
                    }
                    if (!Fire(s, version, local0, len, true)) return;
                    remaining -= len - local0;
                    local0 = 0;
                }
                s.SetTimeQuiet(t1);
                return;
            }

            if (t1 >= len)
            {
                if (!(wrap == WrapMode.ClampForever && s.m_EndReached))
                    if (!Fire(s, version, t0, len, true)) return;
                if (wrap == WrapMode.ClampForever)
                {
                    s.SetTimeQuiet(len);
                    s.m_EndReached = true;
                }
                else
                {
                    // Once: the clip stops at its end and rewinds.
                    s.enabled = false;
                    s.SetTimeQuiet(0);
                }
                return;
            }
            if (!Fire(s, version, t0, t1, false)) return;
            s.SetTimeQuiet(t1);
        }

        // Calls the events with from <= time < to (or <= to when inclusive), in time order.
        // Returns false when a called script changed this state (time, play or stop), so the frame leaves it as the script set it.
        private bool Fire(AnimationState s, int version, double from, double to, bool inclusive)
        {
            var events = new List<AnimationEvent>();
            foreach (var e in s.clip.EventsNoCopy)
                if (e.time >= from && (e.time < to || (inclusive && e.time <= to))) events.Add(e);
            events.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var e in events)
            {
                Call(e, s.name);
                if (this == null || s.m_Version != version || !s.enabled) return false;
            }
            return true;
        }

        // As Unity: the method of that name on each script of the object (any access), taking nothing,
        // a float, int, string, Object or the AnimationEvent itself.
        private void Call(AnimationEvent e, string stateName)
        {
            bool found = false;
            foreach (var mb in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = FindMethod(mb.GetType(), e.functionName);
                if (m == null) continue;
                found = true;
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    // The event's parameter of that type; none is set here, so Unity's defaults.
                    var pt = ps[0].ParameterType;
                    if (pt == typeof(AnimationEvent)) args = new object[] { e };
                    else if (pt == typeof(string)) args = new object[] { "" };
                    else args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
                }
                try
                {
                    m.Invoke(mb, args);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException ?? ex);
                }
            }
            if (!found)
                Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + stateName + "' has no receiver! Are you missing a component?");
        }

        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        private static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            if (!s_Methods.TryGetValue(key, out var found))
            {
                found = Lookup(type, name);
                s_Methods[key] = found;
            }
            return found;
        }

        private static MethodInfo Lookup(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) return m;
                    if (ps.Length == 1)
                    {
                        var pt = ps[0].ParameterType;
                        if (pt == typeof(float) || pt == typeof(int) || pt == typeof(string) || pt == typeof(AnimationEvent) || typeof(Object).IsAssignableFrom(pt))
                            return m;
                    }
                }
            }
            return null;
        }
    }
}
