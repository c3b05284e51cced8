// Stand-in for UnityEngine's AudioClip and AudioSource (Unity is not available here): clips have a length and sources "play" for it on the game clock; no sound.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private int m_Samples;
        private int m_Channels = 1;
        private int m_Frequency;
        private float[] m_Data;

        // Blank placeholder (Resources.Load of art): one second long.
        private AudioClip()
        {
            m_Samples = 44100;
            m_Frequency = 44100;
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                m_Samples = Math.Max(0, lengthSamples),
                m_Channels = Math.Max(1, channels),
                m_Frequency = Math.Max(1, frequency),
            };
        }

        public float length => m_Frequency > 0 ? m_Samples / (float)m_Frequency : 0f;

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int total = m_Samples * m_Channels;
            if (m_Data == null) m_Data = new float[total];
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length && start + i < total; i++) m_Data[start + i] = data[i];
            return true;
        }
    }

    // Playback follows the game clock (unscaled, as audio ignores Time.timeScale): a clip plays for its length.
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_StartTime;   // clock time at which the clip starts (later than now while delayed)

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;

        private static float Now => Time.unscaledTime;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing) return false;
                if ((object)clip != null && (loop || Now - m_StartTime < clip.length)) return true;
                m_Playing = false;
                return false;
            }
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            if ((object)clip == null) return;
            m_Playing = true;
            m_StartTime = Now + delay;
        }

        public void Stop() { m_Playing = false; }

        // Play On Awake (Unity's default): a source with a clip starts when it becomes enabled.
        private void OnEnable() { Play(); }

        private void OnDisable() { Stop(); }
    }
}
