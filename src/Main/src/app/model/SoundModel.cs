/*
 * Scene-persistent component that holds every game sound as an AudioClip field and applies the
 * saved sound and music switches. Awake swaps each listed clip field for a one-sample silent
 * placeholder and remembers its Resources path. The real clip loads only when Inicialize is called
 * with that placeholder, which writes it back into the field. The two Set methods mute
 * SoundManager channels, store the flag on GameModel's state and save, and Start runs them once
 * with the saved values.
 */
using UnityEngine;
using Assets.Main.src.app.components;
using System.Collections.Generic;
using System;

namespace Assets.Main.src.app.model
{
    public class SoundModel : MonoBehaviour
    {
        /// <summary>
        /// Clips whose current value is in this list keep their assigned clip in Awake, even if
        /// their field name is listed for lazy loading.
        /// </summary>
        public List<AudioClip> _IgnoreListOnBuild;

        public bool _Release;
        [SerializeField, HideInInspector]
        bool m_Release;

        /// <summary>
        /// Set in Awake, so the component awoken last becomes the shared instance.
        /// </summary>
        public static SoundModel Instance;

        public AudioClip SoundtrackOutgame;
        public AudioClip SoundtrackIngame;
        public AudioClip FeatureGameSoundtrack;
        public AudioClip MegaWinMusic;

		public AudioClip ButtonClick;
        public AudioClip ValecSpining;
        public AudioClip ValecStop;
        
        public AudioClip SizzlingAnimCeresne2;
        public AudioClip SizzlingAnimCeresne3;
        public AudioClip SizzlingAnimCeresne4;
        public AudioClip SizzlingAnimCeresne5;
        public AudioClip SizzlingAnimMelon3;
        public AudioClip SizzlingAnimMelon4;
        public AudioClip SizzlingAnimMelon5;
        public AudioClip SizzlingAnimSedma3;
        public AudioClip SizzlingAnimSedma4;
        public AudioClip SizzlingAnimSedma5;
        
        
        public AudioClip Books10JQKA3;
        public AudioClip Books10JQKA4;
        public AudioClip Books10JQKA5;
        public AudioClip BooksSfingyChrobaciVtaci2;
        public AudioClip BooksSfingyChrobaciVtaci3;
        public AudioClip BooksSfingyChrobaciVtaci4;
        public AudioClip BooksSfingyChrobaciVtaci5;
        public AudioClip BooksPajac2;
        public AudioClip BooksPajac3;
        public AudioClip BooksPajac4;
        public AudioClip BooksPajac5;
        public AudioClip BooksKnihyUniverzal345;
        public AudioClip BooksAnimLosovanieSymbolu;
        public AudioClip BooksAnimFeatureDoplnSymbol;
        public AudioClip BooksAnimFeatureWin2;
        public AudioClip BooksAnimFeatureWin3;
        public AudioClip BooksAnimFeatureWin4;
        public AudioClip BooksAnimFeatureWin5;
        public AudioClip BooksPadlaKnihaLine1;
        public AudioClip BooksPadlaKnihaLine2;
        public AudioClip BooksPadlaKnihaLine3;
        public AudioClip BooksPadlaKnihaLine4;
        public AudioClip BooksPadlaKnihaLine5;
        
        public AudioClip ChipChanceFeatureGame;
        public AudioClip ChipChanceCeresneSlivky3;
        public AudioClip ChipChanceZvonceHrusky3;
        public AudioClip ChipChanceMelonyBary3;
        public AudioClip ChipChanceSedma3;
        public AudioClip ChipChanceChips3;
        
        public AudioClip Multiplay81AnimGrid;
        public AudioClip MultiplaySlivkyPomaranceCitronCeresna3;
        public AudioClip MultiplaySlivkyPomaranceCitronCeresna4;
        public AudioClip MultiplayMelonHrozno3;
        public AudioClip MultiplayMelonHrozno4;
        public AudioClip MultiplaySedma3;
        public AudioClip MultiplaySedma4;
        public AudioClip MultiplayJokerMultipleAnim;
        public AudioClip MultiplayPadolJokerLine1;
        public AudioClip MultiplayPadolJokerLine2;
        public AudioClip MultiplayPadolJokerLine3;
        public AudioClip MultiplayPadolJokerLine4;
        
        public AudioClip LuckyLuckValecDotacanie;
        public AudioClip LuckyLuckWinCink1;
        public AudioClip LuckyLuckWinCink2;
        public AudioClip LuckyLuckWinCink3;
        public AudioClip LuckyLuckWinCink4;
        public AudioClip LuckyLuckWinCink5;
        public AudioClip LuckyLuckWinCink6;
        public AudioClip LuckyLuckWinCink7;
        public AudioClip LuckyLuckWinCink8;
        public AudioClip LuckyLuckWinCink9;
        public AudioClip LuckyLuckWinCink10;
        public AudioClip LuckyLuckWinCink11;
        public AudioClip LuckyLuckWinCink12;
        public AudioClip LuckyLuckWinCink13;
        public AudioClip LuckyLuckWinCink14;
        public AudioClip LuckyLuckWinCink15;
        public AudioClip LuckyLuckWinCink16;
        public AudioClip LuckyLuckWinCink17;
        public AudioClip LuckyLuckWinCink18;
        public AudioClip LuckyLuckWinCink19;
        public AudioClip LuckyLuckWinCink20;
        public AudioClip LuckyLuckScattre;
        public AudioClip LuckyLuckWinEnd1;
        public AudioClip LuckyLuckWinEnd2;
        public AudioClip LuckyLuckWinEnd3;
        
        public AudioClip JokerPlus2PadolJoker;
        public AudioClip JokerPlus2CeresnaSPomarancSlivka;
        public AudioClip JokerPlus2BarHroznoZvonec;
        public AudioClip JokerPlus2Sedma;
        public AudioClip JokerPlus2ZelenyBar;
        public AudioClip JokerPlus2WinX2;
        
        public AudioClip JokerStrongPosuvanieBaru;
        
        public AudioClip TigersPadolBonus;
        public AudioClip TigersBonusWin;
        public AudioClip TigersWinLow;
        public AudioClip TigersWinHigh;
        public AudioClip TigersTigerSound;
        public AudioClip TigersWildSwitch;
        
        public AudioClip HuntersQJ109;
        public AudioClip HuntersAK;
        public AudioClip HuntersOrol;
        public AudioClip HuntersBizon;
        public AudioClip HuntersVlk;
        public AudioClip HuntersPolovnik;
        public AudioClip HuntersChata;
        public AudioClip HuntersWinX2;
        
        public AudioClip MinigameMegaJokerKosikTap;
        public AudioClip MinigameMegaJokerFruitWin;
        
        public AudioClip CollectOrGamble;
        
        public AudioClip DoubleUpCardAdd;
        public AudioClip DoubleUpCardFlip;
        public AudioClip DoubleUpCardWin;
        public AudioClip DoubleUpCardLoose;
        
        public AudioClip LevelUpFanfare;
        public AudioClip CoinsPick;
        public AudioClip BigWinFanfare;
        public AudioClip BigWin;
        public AudioClip MegaWin;
        public AudioClip MegaWinStart;
        public AudioClip LuckyWheelSpin;
        public AudioClip HotWheelSpin;
        public AudioClip LuckyWheelSpinStop;
        public AudioClip LuckyWheelSpinMultiply;
        public AudioClip WheelSwitch;
        public AudioClip ChipRunnerClip;
        public AudioClip OpenCredits;
        public AudioClip BuildingCancel;
        public AudioClip BuildingUpgrade;
        public AudioClip BuildingUpgrade2;
        public AudioClip BuildingBuy;
        public AudioClip BuildingClick2;
        public AudioClip PiggySleep;
        public AudioClip FireWin;
        
        /// <summary>
        /// Parallel to m_AudioUrl: the field name at index i is loaded from the Resources path at
        /// the same index, so both lists must stay the same length and order.
        /// </summary>
        public List<string> m_AudioPropertyName = new List<string>();
        public List<string> m_AudioUrl = new List<string>();

        /// <summary>
        /// Maps each placeholder clip object made in Awake to its Resources path; lookups use the
        /// clip instance, not its name, since every placeholder is named the same.
        /// </summary>
        Dictionary<AudioClip, string> m_EmptyAudioAndUrl = new Dictionary<AudioClip, string>();

        /// <summary>
        /// Passing false mutes sound effects; the flag is written to the game state and saved right
        /// away.
        /// </summary>
        public void SetIsSoundEnabled(bool isSoundEnabled)
        {
            SoundManager.MuteSFX(!isSoundEnabled);
			GameModel.Instance._GameStateVo.IsSoundEnabled = isSoundEnabled;
            GameModel.Instance.Save(false);
        }

        /// <summary>
        /// Same pattern as SetIsSoundEnabled, but for the music channel and IsMusicEnabled.
        /// </summary>
        public void SetIsMusicEnabled(bool isMusicEnabled)
        {
            SoundManager.MuteMusic(!isMusicEnabled);
            GameModel.Instance._GameStateVo.IsMusicEnabled = isMusicEnabled;
            GameModel.Instance.Save(false);
        }

        void Awake()
        {
            Instance = this;
            // Keeps this component's GameObject alive across scene loads, so placeholders and
            // loaded clips survive.
            DontDestroyOnLoad(this);

            System.Type type = base.GetType();
            // GetFields with no flags returns public fields only, so only public AudioClip fields
            // can be loaded lazily.
            var prop = type.GetFields();
            foreach (var item in prop)
            {
                AudioClip audioClip = item.GetValue(this) as AudioClip;
                // The field type is checked first, so the ignore list is consulted only for
                // AudioClip fields; for other fields the cast above just yields null.
                if (item.FieldType == typeof(AudioClip) && !_IgnoreListOnBuild.Contains(audioClip))
                {
                    // A field is replaced only when its exact name appears in m_AudioPropertyName;
                    // for example, a listed BigWin field is swapped, while an unlisted one keeps
                    // its clip.
                    int index = m_AudioPropertyName.IndexOf(item.Name);
                    if(index != -1)
                    {
                        // Creates a clip of one sample, one channel at 1 Hz, not streamed; the
                        // zeroed one-element array makes that sample silent.
                        AudioClip emptyClip = AudioClip.Create("empty", 1, 1, 1, false);
                        float[] data = new float[1];
                        emptyClip.SetData(data, 0);
                        m_EmptyAudioAndUrl[emptyClip] = m_AudioUrl[index];
                        item.SetValue(this, emptyClip);
                    }
                }
            }
        }

        /// <summary>
        /// Expects the exact placeholder currently in a field; any other clip is not a dictionary
        /// key, and the indexer throws KeyNotFoundException.
        /// </summary>
        public AudioClip Inicialize(AudioClip audio)
        {
            string url = m_EmptyAudioAndUrl[audio];
            // IndexOf returns the first match, so the field chosen is the one paired with the
            // first occurrence of this path.
            int index = m_AudioUrl.IndexOf(url);

            System.Type type = base.GetType();
            // Finds the public field by the stored name, so the loaded clip replaces the
            // placeholder there and later reads of that field get the real clip.
            var prop = type.GetField(m_AudioPropertyName[index]);

            // If nothing exists at that Resources path, Load returns null and the field is set to
            // null.
            audio = Resources.Load<AudioClip>(url);
            prop.SetValue(this, audio);
            
            return audio; 
        }

		/// <summary>
		/// Runs after Awake and needs GameModel.Instance and its state loaded; the two calls save
		/// the game twice.
		/// </summary>
		void Start()
		{
            SetIsSoundEnabled(GameModel.Instance._GameStateVo.IsSoundEnabled);
            SetIsMusicEnabled(GameModel.Instance._GameStateVo.IsMusicEnabled);
		}
    }
}
