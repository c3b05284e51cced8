using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the Sound Manager Pro plug-in (an outside asset, not in this tree) with the plain
/// part the game calls: music (one song at a time, cross-faded) and sound effects, each played by
/// an AudioSource component (effects on this object, or on the object given), with the mute flags
/// and the current song kept. The static calls go to Instance, made on first use if the game has
/// not made one.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager m_Instance;

    public static SoundManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                new GameObject("SoundManager", typeof(SoundManager));
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Logs every song and effect played.
    /// </summary>
    public bool showDebug = true;

    private class SfxEntry
    {
        public AudioSource Source;
        public GameObject Owner;
        public Action OnEnd;
    }

    private readonly List<SfxEntry> m_Sfx = new List<SfxEntry>();
    private readonly List<AudioSource> m_IdleSources = new List<AudioSource>();

    private AudioSource m_Music;
    private AudioSource m_FadingMusic;
    private AudioClip m_CurrentSong;
    private Action m_SongEnd;
    private float m_FadeTime;

    private bool m_MutedSFX;
    private bool m_MutedMusic;
    private float m_VolumeMusic = 1f;
    private float m_CrossDuration;

    private void Awake()
    {
        m_Instance = this;
        m_Music = gameObject.AddComponent<AudioSource>();
        m_FadingMusic = gameObject.AddComponent<AudioSource>();
    }

    #region music

    /// <summary>
    /// Seconds over which a new song fades in while the old one fades out.
    /// </summary>
    public static void SetCrossDuration(float duration)
    {
        Instance.m_CrossDuration = duration;
    }

    public static void SetVolumeMusic(float volume)
    {
        Instance.m_VolumeMusic = volume;
        Instance.m_Music.volume = volume;
    }

    public static void MuteMusic(bool mute)
    {
        Instance.m_MutedMusic = mute;
        Instance.m_Music.mute = mute;
        Instance.m_FadingMusic.mute = mute;
    }

    /// <summary>
    /// Starts the song (again from its start), fading out the one playing; runOnEndFunction is
    /// called when a song that does not loop ends.
    /// </summary>
    public static void Play(AudioClip clip, bool loop = false, Action runOnEndFunction = null)
    {
        Instance.PlaySong(clip, loop, runOnEndFunction);
    }

    public static AudioClip GetCurrentSong()
    {
        return Instance.m_CurrentSong;
    }

    private void PlaySong(AudioClip clip, bool loop, Action runOnEndFunction)
    {
        if (showDebug) Debug.Log("SoundManager: song " + (clip == null ? "null" : clip.name));

        // The old song moves to the fading source; the new one starts on the other.
        m_FadingMusic.Stop();
        AudioSource old = m_FadingMusic;
        m_FadingMusic = m_Music;
        m_Music = old;

        m_CurrentSong = clip;
        m_SongEnd = runOnEndFunction;
        m_Music.clip = clip;
        m_Music.loop = loop;
        m_Music.mute = m_MutedMusic;
        m_FadeTime = m_CrossDuration > 0 && m_FadingMusic.isPlaying ? 0 : -1f;
        m_Music.volume = m_FadeTime < 0 ? m_VolumeMusic : 0;
        if (m_FadeTime < 0) m_FadingMusic.Stop();
        m_Music.Play();
    }

    private void UpdateMusic()
    {
        if (m_FadeTime >= 0)
        {
            m_FadeTime += Time.unscaledDeltaTime;
            float t = Mathf.Clamp01(m_FadeTime / m_CrossDuration);
            m_Music.volume = m_VolumeMusic * t;
            m_FadingMusic.volume = m_VolumeMusic * (1 - t);
            if (t >= 1)
            {
                m_FadeTime = -1f;
                m_FadingMusic.Stop();
            }
        }

        if (m_SongEnd != null && !m_Music.loop && !m_Music.isPlaying)
        {
            Action onEnd = m_SongEnd;
            m_SongEnd = null;
            onEnd();
        }
    }

    #endregion

    #region sound effects

    public static void MuteSFX(bool mute)
    {
        Instance.m_MutedSFX = mute;
        foreach (var entry in Instance.m_Sfx)
        {
            if (entry.Source != null) entry.Source.mute = mute;
        }
    }

    /// <summary>
    /// Plays an effect on this object. float.MaxValue for maxVol means full volume and for prio
    /// the default priority. location is not used (no positional sound here), nor are the ducking
    /// values (only DoNotDuck exists).
    /// </summary>
    public static AudioSource PlaySFX(AudioClip clip, bool looping = false, float delay = 0f, float maxVol = float.MaxValue,
        float prio = float.MaxValue, Vector3 location = default(Vector3), Action runOnEndFunction = null,
        SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
    {
        return Instance.PlayEffect(null, clip, looping, delay, maxVol, prio, runOnEndFunction);
    }

    /// <summary>
    /// Plays an effect on the given object (StopSFXObject stops it there). Values as above.
    /// </summary>
    public static AudioSource PlaySFX(GameObject obj, AudioClip clip, bool looping = false, float delay = 0f,
        float maxVol = float.MaxValue, float prio = float.MaxValue, Action runOnEndFunction = null,
        SoundDuckingSetting duckingSetting = SoundDuckingSetting.DoNotDuck, float duckVolume = 0f, float duckPitch = 1f)
    {
        return Instance.PlayEffect(obj, clip, looping, delay, maxVol, prio, runOnEndFunction);
    }

    /// <summary>
    /// Stops every effect playing on the object.
    /// </summary>
    public static void StopSFXObject(GameObject obj)
    {
        var instance = Instance;
        foreach (var entry in instance.m_Sfx.ToArray())
        {
            if (entry.Owner == obj)
            {
                instance.Release(entry);
            }
        }
    }

    private AudioSource PlayEffect(GameObject owner, AudioClip clip, bool looping, float delay, float maxVol, float prio, Action runOnEndFunction)
    {
        if (showDebug) Debug.Log("SoundManager: effect " + (clip == null ? "null" : clip.name));

        AudioSource source;
        if (owner == null && m_IdleSources.Count > 0)
        {
            source = m_IdleSources[m_IdleSources.Count - 1];
            m_IdleSources.RemoveAt(m_IdleSources.Count - 1);
        }
        else
        {
            source = (owner == null ? gameObject : owner).AddComponent<AudioSource>();
        }

        source.clip = clip;
        source.loop = looping;
        source.volume = maxVol == float.MaxValue ? 1f : maxVol;
        source.priority = prio == float.MaxValue ? 128 : (int)prio;
        source.mute = m_MutedSFX;
        if (delay > 0) source.PlayDelayed(delay);
        else source.Play();

        m_Sfx.Add(new SfxEntry { Source = source, Owner = owner, OnEnd = runOnEndFunction });
        return source;
    }

    /// <summary>
    /// Stops the effect; its source goes back to the idle ones here, or is removed from the
    /// object it was added to.
    /// </summary>
    private void Release(SfxEntry entry)
    {
        m_Sfx.Remove(entry);
        if (entry.Source == null) return;

        entry.Source.Stop();
        if (entry.Owner == null)
        {
            m_IdleSources.Add(entry.Source);
        }
        else
        {
            Destroy(entry.Source);
        }
    }

    private void UpdateEffects()
    {
        foreach (var entry in m_Sfx.ToArray())
        {
            if (entry.Source == null)
            {
                // Its object was destroyed.
                m_Sfx.Remove(entry);
            }
            else if (!entry.Source.isPlaying)
            {
                Release(entry);
                if (entry.OnEnd != null) entry.OnEnd();
            }
        }
    }

    #endregion

    private void Update()
    {
        UpdateMusic();
        UpdateEffects();
    }
}
