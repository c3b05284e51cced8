// Stand-in for UnityEngine's ParticleSystem (Unity is not available here): no particles are drawn, but playing, emitting and
// being alive follow the system's duration, looping and particle lifetime on the game clock.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1,
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        // Serialized settings (a prefab may set them): Unity's defaults.
        [SerializeField] private float lengthInSec = 5f;
        [SerializeField] private bool looping = true;
        [SerializeField] private bool playOnAwake = true;
        [SerializeField] private float startLifetime = 5f;
        [SerializeField] private float simulationSpeed = 1f;

        private bool m_Playing;        // between Play and the end (stopped, or done and every particle dead)
        private bool m_Emitting;
        private bool m_Paused;
        private float m_Time;          // simulated seconds since Play
        private float m_ParticlesUntil; // simulated time at which the last particle dies
        private static readonly System.Collections.Generic.HashSet<ParticleSystem> s_Running = new System.Collections.Generic.HashSet<ParticleSystem>();
        private static bool s_Hooked;

        public struct EmitParams
        {
        }

        [System.Obsolete("playbackSpeed property is deprecated. Use main.simulationSpeed instead.")]
        public float playbackSpeed { get => simulationSpeed; set => simulationSpeed = value; }

        public float duration => lengthInSec;
        public float time { get => m_Time; set => m_Time = value; }

        public bool isPlaying => m_Playing && !m_Paused;
        public bool isEmitting => m_Emitting && !m_Paused;
        public bool isPaused => m_Paused;
        public bool isStopped => !m_Playing && !ParticlesAlive;

        private bool ParticlesAlive => m_Time < m_ParticlesUntil;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) ps.PlaySelf();
        }

        public void Stop() => Stop(true, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var ps in Systems(withChildren)) ps.StopSelf(stopBehavior);
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) if (ps.m_Playing || ps.ParticlesAlive) ps.m_Paused = true;
        }

        public void Clear() => Clear(true);

        public void Clear(bool withChildren)
        {
            foreach (var ps in Systems(withChildren)) ps.m_ParticlesUntil = ps.m_Time;
        }

        public void Emit(int count)
        {
            if (count <= 0) return;
            m_ParticlesUntil = System.Math.Max(m_ParticlesUntil, m_Time + startLifetime);
            Subscribe();
        }

        public void Emit(EmitParams emitParams, int count) => Emit(count);

        public bool IsAlive() => IsAlive(true);

        public bool IsAlive(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
                if (ps.m_Emitting || ps.ParticlesAlive) return true;
            return false;
        }

        private ParticleSystem[] Systems(bool withChildren) =>
            withChildren && gameObject != null ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        private void PlaySelf()
        {
            if (m_Paused) { m_Paused = false; Subscribe(); return; }
            if (m_Emitting) return;
            if (!m_Playing)
            {
                m_ParticlesUntil = System.Math.Max(0f, m_ParticlesUntil - m_Time);
                m_Time = 0f;
            }
            m_Playing = true;
            m_Emitting = true;
            m_EmitStart = m_Time;
            Subscribe();
        }

        private float m_EmitStart;

        private void StopSelf(ParticleSystemStopBehavior behavior)
        {
            m_Emitting = false;
            m_Paused = false;
            if (behavior == ParticleSystemStopBehavior.StopEmittingAndClear) m_ParticlesUntil = m_Time;
            if (!ParticlesAlive) m_Playing = false;
        }

        private void Subscribe()
        {
            s_Running.Add(this);
            if (s_Hooked) return;
            s_Hooked = true;
            Engine.Tick += StepAll;
        }

        private void Unsubscribe() { s_Running.Remove(this); }

        private static void StepAll()
        {
            foreach (var ps in new System.Collections.Generic.List<ParticleSystem>(s_Running)) ps.Step();
        }

        // One frame of simulation: only while the object is active and the system not paused.
        private void Step()
        {
            if (this == null) { Unsubscribe(); return; }
            if (m_Paused || !gameObject.activeInHierarchy) return;
            m_Time += Time.deltaTime * simulationSpeed;
            if (m_Emitting)
            {
                if (!looping && m_Time - m_EmitStart >= lengthInSec)
                {
                    m_Emitting = false;
                    m_ParticlesUntil = System.Math.Max(m_ParticlesUntil, m_EmitStart + lengthInSec + startLifetime);
                }
                else m_ParticlesUntil = System.Math.Max(m_ParticlesUntil, m_Time + startLifetime);
            }
            if (!m_Emitting && !ParticlesAlive)
            {
                m_Playing = false;
                Unsubscribe();
            }
        }

        // Play On Awake: the system starts over each time its object becomes active.
        private void OnEnable()
        {
            if (!playOnAwake) return;
            m_Emitting = false;
            m_Playing = false;
            m_Paused = false;
            m_ParticlesUntil = 0f;
            PlaySelf();
        }

        private void OnDestroy() { Unsubscribe(); }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
