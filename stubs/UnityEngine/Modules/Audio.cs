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
        public int samples => m_Samples;
        public int channels => m_Channels;
        public int frequency => m_Frequency;

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int total = m_Samples * m_Channels;
            if (m_Data == null) m_Data = new float[total];
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length && start + i < total; i++) m_Data[start + i] = data[i];
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int start = offsetSamples * m_Channels;
            for (int i = 0; i < data.Length; i++)
                data[i] = m_Data != null && start + i < m_Data.Length ? m_Data[start + i] : 0f;
            return true;
        }
    }

    // Playback follows the game clock (unscaled, as audio ignores Time.timeScale): a clip plays for length / pitch seconds.
    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartTime;      // clock time at which position 0 was (or would have been) played
        private float m_PausedAt;       // position when paused
        private float m_OneShotEnd = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }

        private static float Now => Time.unscaledTime;

        private float Rate => pitch > 0f ? pitch : 1f;

        private float Length => (object)clip != null ? clip.length / Rate : 0f;

        public bool isPlaying
        {
            get
            {
                if (m_OneShotEnd >= 0f && Now < m_OneShotEnd) return true;
                if (!m_Playing || m_Paused) return false;
                if (loop) return true;
                if (Now - m_StartTime < Length) return true;
                m_Playing = false;
                return false;
            }
        }

        // Position in the clip, in seconds.
        public float time
        {
            get
            {
                if ((object)clip == null) return 0f;
                if (m_Paused) return m_PausedAt;
                if (!isPlaying) return 0f;
                float pos = (Now - m_StartTime) * Rate;
                return loop && clip.length > 0f ? pos % clip.length : Math.Min(pos, clip.length);
            }
            set
            {
                if (m_Paused) m_PausedAt = value;
                else m_StartTime = Now - value / Rate;
            }
        }

        public void Play()
        {
            if ((object)clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Now;
        }

        public void PlayDelayed(float delay)
        {
            if ((object)clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartTime = Now + delay;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = -1f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            m_PausedAt = time;
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_StartTime = Now - m_PausedAt / Rate;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if ((object)clip == null) return;
            m_OneShotEnd = Math.Max(m_OneShotEnd, Now + clip.length / Rate);
        }

        // Play On Awake: the clip starts each time the source becomes enabled; disabling stops it.
        private void OnEnable()
        {
            if (playOnAwake) Play();
        }

        private void OnDisable() { Stop(); }
    }
}
