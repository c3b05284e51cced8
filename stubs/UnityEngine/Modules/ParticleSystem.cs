// Stand-in for UnityEngine's ParticleSystem (Unity is not available here): no particles are drawn, but playing, emitting and being alive follow the system's duration, looping and particle lifetime on the game clock.
using System.Collections.Generic;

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
        // Serialized settings (a prefab may set them), with Unity's defaults.
        [SerializeField] private float lengthInSec = 5f;
        [SerializeField] private bool looping = true;
        [SerializeField] private bool playOnAwake = true;
        [SerializeField] private float startLifetime = 5f;
        [SerializeField] private float simulationSpeed = 1f;

        // Runtime state (not copied by Instantiate).
        [System.NonSerialized] private bool m_Emitting;
        [System.NonSerialized] private float m_Time;            // simulated seconds
        [System.NonSerialized] private float m_EmitStart;       // m_Time when emission started
        [System.NonSerialized] private float m_ParticlesUntil;  // m_Time at which the last particle dies

        // The systems with something to simulate, stepped once a frame.
        private static readonly HashSet<ParticleSystem> s_Running = new HashSet<ParticleSystem>(ReferenceEqualityComparer.Instance);
        private static bool s_Hooked;

        public struct EmitParams
        {
        }

        [System.Obsolete("playbackSpeed property is deprecated. Use main.simulationSpeed instead.")]
        public float playbackSpeed { get => simulationSpeed; set => simulationSpeed = value; }

        // Starts emitting (this system and the ones below it); a system already emitting goes on.
        public void Play()
        {
            foreach (var ps in Systems()) ps.PlaySelf();
        }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (var ps in withChildren ? Systems() : new[] { this })
            {
                ps.m_Emitting = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_ParticlesUntil = ps.m_Time;
            }
        }

        // Removes the particles alive now; emission goes on.
        public void Clear()
        {
            foreach (var ps in Systems()) ps.m_ParticlesUntil = ps.m_Time;
        }

        public void Emit(EmitParams emitParams, int count)
        {
            if (count <= 0) return;
            m_ParticlesUntil = System.Math.Max(m_ParticlesUntil, m_Time + startLifetime);
            Run();
        }

        // Emitting, or some particle still alive (here or below).
        public bool IsAlive()
        {
            foreach (var ps in Systems())
                if (ps.m_Emitting || ps.m_Time < ps.m_ParticlesUntil) return true;
            return false;
        }

        private ParticleSystem[] Systems() => gameObject.GetComponentsInChildren<ParticleSystem>(true);

        private void PlaySelf()
        {
            if (m_Emitting) return;
            m_Emitting = true;
            m_EmitStart = m_Time;
            Run();
        }

        private void Run()
        {
            s_Running.Add(this);
            if (s_Hooked) return;
            s_Hooked = true;
            Engine.Tick += StepAll;
        }

        private static void StepAll()
        {
            foreach (var ps in new List<ParticleSystem>(s_Running)) ps.Step();
        }

        // One frame of simulation, only while the object is active.
        private void Step()
        {
            if (this == null) { s_Running.Remove(this); return; }
            if (!gameObject.activeInHierarchy) return;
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
            if (!m_Emitting && m_Time >= m_ParticlesUntil) s_Running.Remove(this);
        }

        // Play On Awake: the system starts over each time its object becomes active.
        private void OnEnable()
        {
            if (!playOnAwake) return;
            m_Emitting = false;
            m_ParticlesUntil = m_Time;
            PlaySelf();
        }

        private void OnDestroy() { s_Running.Remove(this); }
    }

    // Unity gives every particle system one (ParticleSystemAdvanced sets its material).
    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
