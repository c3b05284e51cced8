/*
 * Plays one clip from Animations through a legacy Animation component that it attaches lazily and
 * passes to DestroySave when a different clip is requested or playback ends. PlayAnimation only
 * queues a new clip. Update then attaches it once no live Animation remains on the object, adds
 * StartAnimation and EndAnimation events at the clip's start and end, applies the start-time mode,
 * plays it, and dispatches SIGNAL_ANIMATION_START. Disabling pauses and records the normalized
 * time that enabling resumes from. Enabling also runs the auto-play and start-time modes, whose
 * Once variants fire a single time until ResetOnceSetttings.
 */
using UnityEngine;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using strange.extensions.signal.impl;
using Assets.External_Assets.Utils.extensions;

namespace Assets.Main.src.app.components
{
    public class AnimationBasic : MonoBehaviour, IInspectable
    {
        public AnimationClip[] Animations;
        private Animation m_Animation;
        /// <summary>
        /// When set, finishing replays the clip from time 0 before disposing it, and stopping jumps
        /// to time 0 rather than to the clip's end.
        /// </summary>
        public bool OnComepleteAnimationDefault;
        public WrapMode _WrapMode;
        public int StartIndex;


        public AutoPlayIndex _AutoPlayIntex = AutoPlayIndex.None;
        public StartTime _StartTimeMode = StartTime.FromStartOnce;

        /// <summary>
        /// Chooses what OnEnable starts: StartIndex or a random index, either on every enable or
        /// only the first time; None starts nothing.
        /// </summary>
        public enum AutoPlayIndex
        {
            Random,
            RandomOnce,
            Index,
            IndexOnce,
            None
        }

        /// <summary>
        /// Chooses where SetStartTime puts the current clip: time 0 or a random point, either on
        /// every call or only the first time.
        /// </summary>
        public enum StartTime
        {
            Random,
            RandomOnce,
            FromStart,
            FromStartOnce
        }

        private float m_Time;

        public Signal SIGNAL_ANIMATION_COMPLETED = new Signal();

        public Signal SIGNAL_ANIMATION_START = new Signal();

        /// <summary>
        /// Set when EndAnimation replays the clip from 0, so that the StartAnimation event the
        /// replay hits disposes the component.
        /// </summary>
        private bool m_DestoryLast;
        /// <summary>
        /// Set by StopCurrentAnimation; it lets StartAnimation and EndAnimation act even when
        /// _WrapMode is not Default.
        /// </summary>
        private bool m_Stop;

        /// <summary>
        /// The clip queued by PlayAnimation; while it is non-null, Update keeps trying to attach
        /// and play it.
        /// </summary>
        private AnimationClip m_setDelayAnimationClip;

        /// <summary>
        /// Normalized time saved by PauseCurrentAnimation and restored by ContinueCurrentAnimation;
        /// a stop resets it to 0.
        /// </summary>
        private float m_lastNormalizeTime;

        /// <summary>
        /// Flags for the Once modes; they stay set across enables until ResetOnceSetttings clears
        /// them.
        /// </summary>
        private bool m_OnceIndex = false;
        private bool m_OnceRandomIndex = false;
        private bool m_OnceFromStart = false;
        private bool m_OnceRandomOnce = false;

        /// <summary>
        /// Asks Update to run SetStartTime after attaching the queued clip, for cases where there
        /// was no component to apply it to yet.
        /// </summary>
        private bool m_SetStartTimeDelayed;


        [ShowAsButton("", "Debug")]
        public void DebugAnimation()
        {
            if (m_Animation == null)
                m_Animation = gameObject.AddComponent<Animation>();

            // Editor helper that registers every clip on one Animation component, with
            // Animations[0] as the default clip played automatically; it skips the event wiring
            // that Update adds.
            for (int i = 0; i < Animations.Length; i++)
            {
                var temp = Animations[i];
                temp.wrapMode = _WrapMode;

                m_Animation.clip = Animations[0];
                m_Animation.AddClip(temp, temp.name);
                m_Animation.playAutomatically = true;
            }
        }

        [ShowAsButton("", "Play Index")]
        public void PlayOnIndex()
        {
            PlayOnIndex(StartIndex,false);
        }

        [ShowAsButton("", "Play Index Force")]
        public void PlayOnIndexForce()
        {
            PlayOnIndex(StartIndex, true);
        }

        public void PlayOnIndex(int index, bool forcePlay = true)
        {
            // Out-of-range indexes, including any index into an empty array, are ignored.
            if (index < 0 || index >= Animations.Length)
                return;

            PlayAnimation(Animations[index], forcePlay);
        }

        public void StopCurrentAnimation()
        {
            if (!m_Animation.IsNullOrDestroyed())
            {
                if (OnComepleteAnimationDefault)
                    m_Animation[m_Animation.clip.name].time = 0;
                else
                    m_Animation[m_Animation.clip.name].time = m_Animation[m_Animation.clip.name].length;

                // The stop flag makes the next StartAnimation or EndAnimation dispose the
                // component whatever the wrap mode.
                m_Stop = true;

                m_lastNormalizeTime = 0;

                m_DestoryLast = false;
            }
        }

        public void PauseCurrentAnimation()
        {
            if (!m_Animation.IsNullOrDestroyed())
            {
                // Speed 0 freezes the state in place, and its normalized time is kept for
                // ContinueCurrentAnimation.
                m_Animation[m_Animation.clip.name].speed = 0;
                m_lastNormalizeTime = m_Animation[m_Animation.clip.name].normalizedTime;
            }
        }

        public void ContinueCurrentAnimation()
        {
            if (!m_Animation.IsNullOrDestroyed())
            {
                m_Animation[m_Animation.clip.name].speed = 1f;
                m_Animation[m_Animation.clip.name].normalizedTime = m_lastNormalizeTime;
                // Play is called after restoring the saved normalized time, so the clip resumes
                // from that point.
                m_Animation.Play(m_Animation.clip.name);
            }
        }


        public void PlayAnimation(AnimationClip clip, bool forcePlay)
        {
            m_DestoryLast = false;

            if (m_Animation == null)
                m_Animation = GetComponent<Animation>();

            // For the same clip without forcing, the running component is kept and only the
            // start-time mode is reapplied. Otherwise the current component goes to DestroySave
            // and the clip is queued for Update.
            if (!m_Animation.IsNullOrDestroyed() && m_Animation.clip.name == clip.name && forcePlay == false)
            {
                SetStartTime();
            }
            else
            {
                m_Animation.DestroySave();
                m_Animation = null;
                m_Stop = false;

                m_SetStartTimeDelayed = true;

                m_setDelayAnimationClip = clip;
            }
        }

        public void StartAnimation()
        {
            // Runs from the clip's time-0 event. It disposes the component only after
            // EndAnimation's replay or after a stop; with any wrap mode other than Default and no
            // stop, it does nothing.
            if (m_DestoryLast || m_Stop)
            {
                if (_WrapMode != WrapMode.Default && m_Stop == false)
                    return;

                m_Stop = false;
                m_DestoryLast = false;

                m_Animation.DestroySave();
                m_Animation = null;
            }
        }

        public void EndAnimation()
        {
            // Runs from the event at the clip's end. Unless stopped, only WrapMode.Default clips
            // are handled, and other wrap modes send no completion signal.
            if (_WrapMode != WrapMode.Default && m_Stop == false)
                return;

            // Replays from 0 and marks m_DestoryLast, so the replay's time-0 event disposes the
            // component in StartAnimation; the other branch disposes it at once.
            if (OnComepleteAnimationDefault && m_Stop == false)
            {
                m_Animation[m_Animation.clip.name].time = 0;
                m_Animation.Play(m_Animation.clip.name);

                m_DestoryLast = true;
            }
            else
            {
                m_Stop = false;
          
                m_Animation.DestroySave();
                m_Animation = null;
            }

            // Both branches report completion, before any deferred disposal happens.
            SIGNAL_ANIMATION_COMPLETED.Dispatch();
        }

        public void Update()
        {
            if (m_setDelayAnimationClip != null)
            {
                m_Animation = GetComponent<Animation>();

                // A live Animation is still attached, so the queued clip waits and is retried
                // every frame until it is gone.
                if (!m_Animation.IsNullOrDestroyed())
                    return;

                if (m_Animation == null)
                    m_Animation = gameObject.AddComponent<Animation>();

                if (!m_Animation.IsNullOrDestroyed())
                {
                    // Replaces the clip's whole event list with an event at its length and one at
                    // 0, which call EndAnimation and StartAnimation on this object.
                    m_setDelayAnimationClip.events = new[]
                        {
                            new AnimationEvent()
                            {
                                functionName = "EndAnimation",
                                time = m_setDelayAnimationClip.length,
                            },
                            new AnimationEvent()
                            {
                                functionName = "StartAnimation",
                                time = 0
                            }
                        };

                    m_setDelayAnimationClip.wrapMode = _WrapMode;
                    m_Animation.clip = m_setDelayAnimationClip;
                    m_Animation.AddClip(m_setDelayAnimationClip, m_setDelayAnimationClip.name);
                    // Autoplay is off, so playback begins only from the Play below, after the
                    // start time is applied.
                    m_Animation.playAutomatically = false;

                    if (m_SetStartTimeDelayed)
                    {
                        m_SetStartTimeDelayed = false;
                        SetStartTime();
                    }

                    m_Animation.Play(m_setDelayAnimationClip.name);

                    SIGNAL_ANIMATION_START.Dispatch();

                    // Clearing the queue stops Update from attaching the clip again.
                    m_setDelayAnimationClip = null;
                }
            }
        }

        [ShowAsButton("", "ResetOnceSetttings")]
        public void ResetOnceSetttings()
        {
            m_OnceIndex = false;
            m_OnceRandomIndex = false;
            m_OnceFromStart = false;
            m_OnceRandomOnce = false;
        }

        void SetStartTime()
        {
            if (_StartTimeMode == StartTime.FromStart)
            {
                m_Animation[m_Animation.clip.name].time = 0;
            }
            else if (_StartTimeMode == StartTime.FromStartOnce)
            {
                // The Once modes use their flags, so later calls leave the time alone until
                // ResetOnceSetttings.
                if (m_OnceFromStart == false)
                {
                    m_OnceFromStart = true;
                    m_Animation[m_Animation.clip.name].time = 0;
                }
            }
            else if (_StartTimeMode == StartTime.Random)
            {
                // Random start: Random.value 0.25 on a 2-second clip starts it at 0.5 seconds.
                m_Animation[m_Animation.clip.name].time = UnityEngine.Random.value*
                                                                m_Animation[m_Animation.clip.name].length;
            }
            else if (_StartTimeMode == StartTime.RandomOnce)
            {
                if (m_OnceRandomOnce == false)
                {
                    m_OnceRandomOnce = true;
                    m_Animation[m_Animation.clip.name].time = UnityEngine.Random.value *
                                                                    m_Animation[m_Animation.clip.name].length;
                }
            }
            else if(!m_Animation.IsNullOrDestroyed())
            {
                m_Animation.DestroySave();
                m_Animation = null;
            }
        }

        void PlayOnIndexByType()
        {
            if (_AutoPlayIntex == AutoPlayIndex.Index)
            {
                PlayOnIndex(StartIndex, false);
            }
            else if (_AutoPlayIntex == AutoPlayIndex.IndexOnce)
            {
                if (m_OnceIndex == false)
                {
                    m_OnceIndex = true;
                    PlayOnIndex(StartIndex,false);
                }
            }
            else if (_AutoPlayIntex == AutoPlayIndex.Random)
            {
                // Range with int bounds excludes the top value, giving 0 to Length - 1; on an
                // empty array it returns 0, which PlayOnIndex ignores.
                PlayOnIndex(UnityEngine.Random.Range(0, Animations.Length),false);
            }
            else if (_AutoPlayIntex == AutoPlayIndex.RandomOnce)
            {
                if (m_OnceRandomIndex == false)
                {
                    m_OnceRandomIndex = true;
                    PlayOnIndex(UnityEngine.Random.Range(0, Animations.Length),false);
                }
            }
        }

        void OnEnable()
        {
            // The resume comes first so a paused clip continues. Auto-play may then queue or
            // restart a clip, and the start time is applied now, or deferred to Update if no live
            // component exists.
            ContinueCurrentAnimation();

            PlayOnIndexByType();

            if (m_Animation.IsNullOrDestroyed())
            {
                m_SetStartTimeDelayed = true;
            }
            else
                SetStartTime();
        }

        void OnDisable()
        {
            PauseCurrentAnimation();
        }

        void OnDestroy()
        {
            // Looks the component up again because m_Animation may already be null, and clears the
            // queue so nothing is attached afterwards.
            m_Animation = GetComponent<Animation>();
            m_Animation.DestroySave();
            m_Animation = null;
            m_setDelayAnimationClip = null;
            m_Stop = false;
            m_DestoryLast = false;
        }
    }
}
