/*
 * Keeps, for each level, pools of recorded win and lose prototype samples. It loads those pools
 * from binary Resources assets and hands out a random sample that fits a wanted outcome. Awake
 * publishes the component through Instance. Start then builds the per-level lists of allowed
 * multipliers and the brain-type expectation tables. During play, InitWinData loads a level's
 * pools once. GetPrototypeByBrainType rolls a number, turns it into a multiplier through the
 * expectation table, and then takes a win sample from GetRandomByWinMultiplier or a lose sample
 * from GetRandomLoosePrototype. While building data, AddPrototype filters and caps incoming
 * samples, and GenerateBinaryFilesByLevelId writes them to the files that InitWinData later reads.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Assets.Main.src.game.common
{
    /// <summary>
    /// Meant to sit on a scene object. Start fills the WantedMultiplier lists and the expectation
    /// tables, so AddPrototype must not run before Start: its IndexOf calls would hit a null list.
    /// Every public method picks its pools by comparing the levelId against exact strings such as
    /// "Levels/Sizzling".
    /// </summary>
    public class WinPrototypes : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. If two instances exist, the one that wakes later is the one other
        /// code reaches.
        /// </summary>
        public static WinPrototypes Instance;

        /// <summary>
        /// Write-side paths used by GenerateBinaryFilesByLevelId, resolved against the process
        /// working directory. InitWinData reads the same data back through Resources.Load by bare
        /// name, with no folder and no extension.
        /// </summary>
        public const string SizzlingWinFilePath = "Assets/Resources/SizzlingWinData.txt";
        /// <summary>
        /// Lose counterpart of the path above, written and read the same way.
        /// </summary>
        public const string SizzlingLoseFilePath = "Assets/Resources/SizzlingLoseData.txt";

        /// <summary>
        /// Win samples for Sizzling, filled either by InitWinData from the binary asset or by
        /// AddPrototype while recording. An empty list is what tells InitWinData that the level has
        /// not been loaded yet.
        /// </summary>
        public List<WinPrototypeVo> SizzlingWinPrototypesList = new List<WinPrototypeVo>();
        /// <summary>
        /// Lose samples for Sizzling. They are replaced together with the win list on load and are
        /// capped at 2000 entries while recording.
        /// </summary>
        public List<WinPrototypeVo> SizzlingLosePrototypesList = new List<WinPrototypeVo>();
        /// <summary>
        /// Replaced in Start by the table built in WinExpectationVo. Until then it is empty, so
        /// every brain-type lookup for this level yields 0 and therefore a loss.
        /// </summary>
        public List<WinExpectationVo> SizzlingWinExpectationsList = new List<WinExpectationVo>();
        /// <summary>
        /// Null until Start. While recording, a plain win is kept only when its BetWinMultiplier
        /// equals an entry here exactly. Logguj prints one count per entry.
        /// </summary>
        public List<float> WantedMultiplierSizzling;

        /// <summary>
        /// Books file pair, read back by InitWinData under the names BooksWinData and
        /// BooksLoseData.
        /// </summary>
        public const string BooksWinFilePath = "Assets/Resources/BooksWinData.txt";
        public const string BooksLoseFilePath = "Assets/Resources/BooksLoseData.txt";

        /// <summary>
        /// Holds plain samples matched by BetWinMultiplier and also PadliKnihy samples grouped by
        /// PocetKnih. The PocetKnih groups are served when GetRandomByWinMultiplier receives -1.
        /// </summary>
        public List<BooksWinPrototypeVo> BooksWinPrototypesList = new List<BooksWinPrototypeVo>();
        public List<BooksWinPrototypeVo> BooksLosePrototypesList = new List<BooksWinPrototypeVo>();
        public List<WinExpectationVo> BooksWinExpectationsList = new List<WinExpectationVo>();
        /// <summary>
        /// Used both ways while recording. A plain win needs a multiplier from this list, but a
        /// PadliKnihy win whose multiplier is in this list is not recorded.
        /// </summary>
        public List<float> WantedMultiplierBooks;

        /// <summary>
        /// ChipRunner file pair, read back by the bare names ChipRunnerWinData and
        /// ChipRunnerLoseData.
        /// </summary>
        public const string ChipRunnerWinFilePath = "Assets/Resources/ChipRunnerWinData.txt";
        public const string ChipRunnerLoseFilePath = "Assets/Resources/ChipRunnerLoseData.txt";

        /// <summary>
        /// Mixes plain samples with IsChipChance samples. Lookups keep the two apart, and the -1
        /// request takes only IsChipChance samples whose BetWinMultiplier is 2.
        /// </summary>
        public List<ChipRunnerWinPrototypeVo> ChipRunnerWinPrototypesList = new List<ChipRunnerWinPrototypeVo>();
        public List<ChipRunnerWinPrototypeVo> ChipRunnerLosePrototypesList = new List<ChipRunnerWinPrototypeVo>();
        public List<WinExpectationVo> ChipRunnerWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierChipRunner;

        /// <summary>
        /// Multiplay81 file pair, read back under the names Multiplay81WinData and
        /// Multiplay81LoseData.
        /// </summary>
        public const string Multiplay81WinFilePath = "Assets/Resources/Multiplay81WinData.txt";
        public const string Multiplay81LoseFilePath = "Assets/Resources/Multiplay81LoseData.txt";

        /// <summary>
        /// Plain samples only. Lookups match on BetWinMultiplier and have no special negative
        /// request values.
        /// </summary>
        public List<WinPrototypeVo> Multiplay81WinPrototypesList = new List<WinPrototypeVo>();
        public List<WinPrototypeVo> Multiplay81LosePrototypesList = new List<WinPrototypeVo>();
        public List<WinExpectationVo> Multiplay81WinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierMultiplay81;

        /// <summary>
        /// Lucky file pair, read back by the bare names LuckyWinData and LuckyLoseData.
        /// </summary>
        public const string LuckyWinFilePath = "Assets/Resources/LuckyWinData.txt";
        public const string LuckyLoseFilePath = "Assets/Resources/LuckyLoseData.txt";

        /// <summary>
        /// Also holds IsFeature samples, served for the -1 request. While recording, these are
        /// capped by how many of their SymbolTypes entries equal 10.
        /// </summary>
        public List<LuckyWinPrototypeVo> LuckyWinPrototypesList = new List<LuckyWinPrototypeVo>();
        /// <summary>
        /// Capped at 1000 entries while recording, unlike the 2000 used for every other level's
        /// lose list.
        /// </summary>
        public List<LuckyWinPrototypeVo> LuckyLosePrototypesList = new List<LuckyWinPrototypeVo>();
        public List<WinExpectationVo> LuckyWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierLucky;

        /// <summary>
        /// JokerPlus2 file pair, read back under the names JokerPlus2WinData and
        /// JokerPlus2LoseData.
        /// </summary>
        public const string JokerPlus2WinFilePath = "Assets/Resources/JokerPlus2WinData.txt";
        public const string JokerPlus2LoseFilePath = "Assets/Resources/JokerPlus2LoseData.txt";

        /// <summary>
        /// Plain samples only, matched on BetWinMultiplier like Sizzling and Multiplay81.
        /// </summary>
        public List<WinPrototypeVo> JokerPlus2WinPrototypesList = new List<WinPrototypeVo>();
        public List<WinPrototypeVo> JokerPlus2LosePrototypesList = new List<WinPrototypeVo>();
        public List<WinExpectationVo> JokerPlus2WinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierJokerPlus2;

        /// <summary>
        /// JokerStrong file pair, read back by the bare names JokerStrongWinData and
        /// JokerStrongLoseData.
        /// </summary>
        public const string JokerStrongWinFilePath = "Assets/Resources/JokerStrongWinData.txt";
        public const string JokerStrongLoseFilePath = "Assets/Resources/JokerStrongLoseData.txt";

        /// <summary>
        /// Holds IsFeatureLow samples (request -1), IsFeatureHigh samples (request -2) and plain
        /// samples. Plain lookups exclude both feature kinds.
        /// </summary>
        public List<JokerStrongWinPrototypeVo> JokerStrongWinPrototypesList = new List<JokerStrongWinPrototypeVo>();
        public List<JokerStrongWinPrototypeVo> JokerStrongLosePrototypesList = new List<JokerStrongWinPrototypeVo>();
        public List<WinExpectationVo> JokerStrongWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierJokerStrong;

        /// <summary>
        /// Tigers file pair, read back under the names TigersWinData and TigersLoseData.
        /// </summary>
        public const string TigersWinFilePath = "Assets/Resources/TigersWinData.txt";
        public const string TigersLoseFilePath = "Assets/Resources/TigersLoseData.txt";

        /// <summary>
        /// IsBonusGame samples serve both -1 and -2. Plain samples are further split by IsTigerEye,
        /// chosen from the user's TigersEyeNextCounter.
        /// </summary>
        public List<TigersWinPrototypeVo> TigersWinPrototypesList = new List<TigersWinPrototypeVo>();
        /// <summary>
        /// Lose samples are split by IsTigerEye in the same way, and GetRandomLoosePrototype draws
        /// only from the subset matching the counter.
        /// </summary>
        public List<TigersWinPrototypeVo> TigersLosePrototypesList = new List<TigersWinPrototypeVo>();
        public List<WinExpectationVo> TigersWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierTigers;

        /// <summary>
        /// Hunters file pair, read back by the bare names HuntersWinData and HuntersLoseData.
        /// </summary>
        public const string HuntersWinFilePath = "Assets/Resources/HuntersWinData.txt";
        public const string HuntersLoseFilePath = "Assets/Resources/HuntersLoseData.txt";

        /// <summary>
        /// Like Tigers without the eye split: IsBonusGame samples answer -1 and -2, and plain
        /// samples are matched by multiplier.
        /// </summary>
        public List<HuntersWinPrototypeVo> HuntersWinPrototypesList = new List<HuntersWinPrototypeVo>();
        public List<HuntersWinPrototypeVo> HuntersLosePrototypesList = new List<HuntersWinPrototypeVo>();
        public List<WinExpectationVo> HuntersWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierHunters;

        /// <summary>
        /// MegaJoker file pair, read back under the names MegaJokerWinData and MegaJokerLoseData.
        /// </summary>
        public const string MegaJokerWinFilePath = "Assets/Resources/MegaJokerWinData.txt";
        public const string MegaJokerLoseFilePath = "Assets/Resources/MegaJokerLoseData.txt";

        /// <summary>
        /// IsFeature samples are drawn for some multiplier requests and then stamped with the
        /// requested value in FeatureBetWinMultiplier.
        /// </summary>
        public List<MegaJokerWinPrototypeVo> MegaJokerWinPrototypesList = new List<MegaJokerWinPrototypeVo>();
        public List<MegaJokerWinPrototypeVo> MegaJokerLosePrototypesList = new List<MegaJokerWinPrototypeVo>();
        public List<WinExpectationVo> MegaJokerWinExpectationsList = new List<WinExpectationVo>();
        public List<float> WantedMultiplierMegaJoker;

        /// <summary>
        /// Unity runs Awake on the objects of a loaded scene before any of their Start methods, so
        /// other components can already reach Instance from their own Start.
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // Each list holds the multipliers a plain win sample may carry for its level; samples
            // with other values are dropped by the matching DecideAddPrototype method. If an
            // expectation table draws a multiplier that has no recorded sample,
            // GetRandomByWinMultiplier falls back to the first win sample.
            WantedMultiplierSizzling = new List<float> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 100 };
            WantedMultiplierBooks = new List<float> { 0.5f, 1, 1.5f, 2, 2.5f, 3, 4, 5, 10, 15, 20 };
            WantedMultiplierChipRunner = new List<float> { 2, 4, 8, 12, 16, 20, 24, 32, 40, 60 };
            WantedMultiplierMultiplay81 = new List<float> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 35, 40, 60 };
            // Lucky's list is the only one containing 0. A 0 drawn from an expectation table never
            // reaches the win pools, because GetPrototypeByBrainType treats 0 as a loss.
            WantedMultiplierLucky = new List<float> { 0, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1, 1.5f, 2, 4, 6, 8, 10, 12, 16, 20, 30, 40 };
            WantedMultiplierJokerPlus2 = new List<float> { 1, 2, 3, 4, 6, 9, 12, 18, 20, 27, 30, 54, 66 };
            WantedMultiplierJokerStrong = new List<float> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 30, 40, 100 };
            WantedMultiplierTigers = new List<float> { 0.5f, 1, 1.5f, 2, 3, 4, 5, 6, 9, 10, 12, 15, 20, 40, 60 };
            WantedMultiplierHunters = new List<float> { 0.5f, 1, 1.5f, 2, 3, 4, 5, 6, 8, 9, 10, 12, 15, 20, 24, 30, 40, 60 };
            WantedMultiplierMegaJoker = new List<float> { 0.5f, 1, 1.5f, 2, 3, 4, 5, 6, 8, 9, 10, 12, 15, 20, 25, 30, 40, 50, 60, 80 };

            // Runs after the multiplier lists are set but reads none of them. The expectation
            // tables come entirely from WinExpectationVo.
            PrepareWinExpectations();
        }

        /// <summary>
        /// Swaps each level's expectation list for a freshly built one. Each WinExpectationVo pairs
        /// a BrainType with a MultiplierChanceList, which
        /// GetWinMultiplierByBrainTypeAndRandomNumber walks by SumCount.
        /// </summary>
        void PrepareWinExpectations()
        {
            SizzlingWinExpectationsList = WinExpectationVo.CreateWinExpectationsSizzling();
            BooksWinExpectationsList = WinExpectationVo.CreateWinExpectationsBooks();
            ChipRunnerWinExpectationsList = WinExpectationVo.CreateWinExpectationsChipRunner();
            Multiplay81WinExpectationsList = WinExpectationVo.CreateWinExpectationsMultiplay81();
            LuckyWinExpectationsList = WinExpectationVo.CreateWinExpectationsLucky();
            JokerPlus2WinExpectationsList = WinExpectationVo.CreateWinExpectationsJokerPlus2();
            JokerStrongWinExpectationsList = WinExpectationVo.CreateWinExpectationsJokerStrong();
            TigersWinExpectationsList = WinExpectationVo.CreateWinExpectationsTigers();
            HuntersWinExpectationsList = WinExpectationVo.CreateWinExpectationsHunters();
            MegaJokerWinExpectationsList = WinExpectationVo.CreateWinExpectationsMegaJoker();
        }

        /// <summary>
        /// Loads a level's win and lose pools from Resources the first time that level is asked
        /// for. An unknown levelId falls to the default branch and changes nothing.
        /// </summary>
        public void InitWinData(string levelId)
        {
            switch (levelId)
            {
                case "Levels/Sizzling":
                    // The win list's count serves as the loaded flag. Once it has entries, later
                    // calls skip the load, so samples added by AddPrototype are not overwritten.
                    // If the asset is missing or unreadable, BinaryDeserialize returns an empty
                    // list and the next call tries again.
                    if (SizzlingWinPrototypesList.Count == 0)
                    {
                        // The bare names map to the Assets/Resources .txt files written by
                        // GenerateBinaryFilesByLevelId. The lose list is reloaded together with
                        // the win list, even if it already had entries.
                        SizzlingWinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("SizzlingWinData");
                        SizzlingLosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("SizzlingLoseData");
                    }
                    break;
                case "Levels/Books":
                    if (BooksWinPrototypesList.Count == 0)
                    {
                        // Same load-once rule. Both Books lists are typed as BooksWinPrototypeVo,
                        // so the asset must hold a list of that exact element type or the cast in
                        // BinaryDeserialize throws.
                        BooksWinPrototypesList = BinaryDeserialize<List<BooksWinPrototypeVo>>("BooksWinData");
                        BooksLosePrototypesList = BinaryDeserialize<List<BooksWinPrototypeVo>>("BooksLoseData");
                    }
                    break;
                case "Levels/ChipRunner":
                    if (ChipRunnerWinPrototypesList.Count == 0)
                    {
                        ChipRunnerWinPrototypesList = BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerWinData");
                        ChipRunnerLosePrototypesList = BinaryDeserialize<List<ChipRunnerWinPrototypeVo>>("ChipRunnerLoseData");
                    }
                    break;
                case "Levels/Multiplay81":
                    if (Multiplay81WinPrototypesList.Count == 0)
                    {
                        Multiplay81WinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("Multiplay81WinData");
                        Multiplay81LosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("Multiplay81LoseData");
                    }
                    break;
                case "Levels/Lucky":
                    if (LuckyWinPrototypesList.Count == 0)
                    {
                        LuckyWinPrototypesList = BinaryDeserialize<List<LuckyWinPrototypeVo>>("LuckyWinData");
                        LuckyLosePrototypesList = BinaryDeserialize<List<LuckyWinPrototypeVo>>("LuckyLoseData");
                    }
                    break;
                case "Levels/JokerPlus2":
                    if (JokerPlus2WinPrototypesList.Count == 0)
                    {
                        JokerPlus2WinPrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("JokerPlus2WinData");
                        JokerPlus2LosePrototypesList = BinaryDeserialize<List<WinPrototypeVo>>("JokerPlus2LoseData");
                    }
                    break;
                case "Levels/JokerStrong":
                    if (JokerStrongWinPrototypesList.Count == 0)
                    {
                        JokerStrongWinPrototypesList = BinaryDeserialize<List<JokerStrongWinPrototypeVo>>("JokerStrongWinData");
                        JokerStrongLosePrototypesList = BinaryDeserialize<List<JokerStrongWinPrototypeVo>>("JokerStrongLoseData");
                    }
                    break;
                case "Levels/Tigers":
                    if (TigersWinPrototypesList.Count == 0)
                    {
                        TigersWinPrototypesList = BinaryDeserialize<List<TigersWinPrototypeVo>>("TigersWinData");
                        TigersLosePrototypesList = BinaryDeserialize<List<TigersWinPrototypeVo>>("TigersLoseData");
                    }
                    break;
                case "Levels/Hunters":
                    if (HuntersWinPrototypesList.Count == 0)
                    {
                        HuntersWinPrototypesList = BinaryDeserialize<List<HuntersWinPrototypeVo>>("HuntersWinData");
                        HuntersLosePrototypesList = BinaryDeserialize<List<HuntersWinPrototypeVo>>("HuntersLoseData");
                    }
                    break;
                case "Levels/MegaJoker":
                    if (MegaJokerWinPrototypesList.Count == 0)
                    {
                        MegaJokerWinPrototypesList = BinaryDeserialize<List<MegaJokerWinPrototypeVo>>("MegaJokerWinData");
                        MegaJokerLosePrototypesList = BinaryDeserialize<List<MegaJokerWinPrototypeVo>>("MegaJokerLoseData");
                    }
                    break;
                // Any other levelId leaves every list untouched.
                default:
                    break;
            }
        }

        //dany nasobic
        public IWinPrototypeVo GetRandomByWinMultiplier(float winmultiplier, string levelId)
        {
            // Picks a random win sample whose BetWinMultiplier matches winmultiplier within
            // Mathf.Approximately. Some levels treat negative values as requests for feature or
            // bonus samples. When nothing matches, it logs through AnalyticsWrapper and returns
            // the level's first win sample, so that list must be loaded and non-empty or the
            // fallback index throws. For a levelId that no branch handles, it returns null.
            IWinPrototypeVo result = null;
            if (levelId == "Levels/Sizzling")
            {
                // Filters the whole list on every call, so the cost grows with the pool; recording
                // allows up to 250 samples per multiplier.
                List<WinPrototypeVo> prototypes = SizzlingWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier)).ToList();
                if (prototypes.Count > 0)
                {
                    // The int overload of Random.Range excludes its upper bound, so the index
                    // always lies inside the filtered list.
                    result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                }
                // Reached only when no sample matched. The fallback returns a sample whose
                // multiplier may differ from the one asked for, and the log records both the
                // multiplier and the level.
                if (result == null)
                {
                    AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    result = SizzlingWinPrototypesList[0];
                }

            }
            else if (levelId == "Levels/Books")
            {
                // -1 is not matched against any multiplier. It picks a group by PocetKnih instead,
                // with fixed odds.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    List<BooksWinPrototypeVo> prototypes;
                    // Range(0, 100) yields 0 to 99. Rolls 0–79 (80 %) ask for PocetKnih 3, rolls
                    // 80–89 (10 %) for 4, and rolls 90–99 (10 %) for 5. For example, a roll of 85
                    // takes the PocetKnih 4 samples.
                    int random = UnityEngine.Random.Range(0, 100);
                    if (random < 80)
                    {
                        prototypes = BooksWinPrototypesList.Where(x => x.PocetKnih == 3).ToList();
                    }
                    else if (random < 90)
                    {
                        prototypes = BooksWinPrototypesList.Where(x => x.PocetKnih == 4).ToList();
                    }
                    else
                    {
                        prototypes = BooksWinPrototypesList.Where(x => x.PocetKnih == 5).ToList();
                    }
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        // The roll goes into the log, so the empty PocetKnih group can be told
                        // apart from the others.
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: nemam prototyp s knihami random " + random + " levelId: " + levelId);
                        result = BooksWinPrototypesList[0];
                    }
                 
                }
                else
                {
                    // Any value other than -1, including other negatives, is matched against
                    // BetWinMultiplier as a plain request.
                    List<BooksWinPrototypeVo> prototypes = BooksWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = BooksWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/ChipRunner")
            {
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    // Only IsChipChance samples recorded with BetWinMultiplier 2 qualify; Logguj
                    // reports the same count under ChipChance. The requested -1 itself plays no
                    // part in the filter.
                    List<ChipRunnerWinPrototypeVo> prototypes = ChipRunnerWinPrototypesList.Where(x => x.IsChipChance && Mathf.Approximately(x.BetWinMultiplier, 2f)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s cc nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = ChipRunnerWinPrototypesList[0];
                    }

                }
                else
                {
                    // Excludes IsChipChance samples, so a plain request for 2 never returns one of
                    // them.
                    List<ChipRunnerWinPrototypeVo> prototypes = ChipRunnerWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && !x.IsChipChance).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = ChipRunnerWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/Multiplay81")
            {
                // Plain matching only. A negative request finds nothing here and falls back to the
                // first sample.
                List<WinPrototypeVo> prototypes = Multiplay81WinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier)).ToList();
                if (prototypes.Count > 0)
                {
                    result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                }
                if (result == null)
                {
                    AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    result = Multiplay81WinPrototypesList[0];
                }
            }
            else if (levelId == "Levels/Lucky")
            {
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    // Any IsFeature sample qualifies, whatever its own BetWinMultiplier.
                    List<LuckyWinPrototypeVo> prototypes = LuckyWinPrototypesList.Where(x => x.IsFeature).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        // Unlike the other branches, this case writes to the Unity console rather
                        // than AnalyticsWrapper before taking the same first-entry fallback.
                        Debug.LogError("ERROR nemam f prototyp s feature game nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = LuckyWinPrototypesList[0];
                    }
                }
                else
                {
                    // Excludes IsFeature samples, so a feature sample is returned only through the
                    // -1 request.
                    List<LuckyWinPrototypeVo> prototypes = LuckyWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (!x.IsFeature)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = LuckyWinPrototypesList[0];
                    }
                }

            }
            else if (levelId == "Levels/JokerPlus2")
            {
                // Plain matching only, as for Sizzling.
                List<WinPrototypeVo> prototypes = JokerPlus2WinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier)).ToList();
                if (prototypes.Count > 0)
                {
                    result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                }
                if (result == null)
                {
                    AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                    result = JokerPlus2WinPrototypesList[0];
                }
            }
            else if (levelId == "Levels/JokerStrong")
            {
                // JokerStrong uses two request values: -1 for IsFeatureLow samples and -2 for
                // IsFeatureHigh samples. Neither looks at BetWinMultiplier.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    List<JokerStrongWinPrototypeVo> prototypes = JokerStrongWinPrototypesList.Where(x => x.IsFeatureLow).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = JokerStrongWinPrototypesList[0];
                    }

                }
                else if (Mathf.Approximately(winmultiplier, -2))
                {
                    List<JokerStrongWinPrototypeVo> prototypes = JokerStrongWinPrototypesList.Where(x => x.IsFeatureHigh).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = JokerStrongWinPrototypesList[0];
                    }
                }
                else
                {
                    // Plain requests skip both feature kinds, so a multiplier match never yields a
                    // feature sample.
                    List<JokerStrongWinPrototypeVo> prototypes = JokerStrongWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (!x.IsFeatureHigh) && (!x.IsFeatureLow)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = JokerStrongWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/Tigers")
            {
                // For Tigers, -1 and -2 both draw from the same IsBonusGame pool. The request
                // value only decides the IsLow flag written onto the chosen sample.
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    List<TigersWinPrototypeVo> prototypes = TigersWinPrototypesList.Where(x => x.IsBonusGame).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                        // The cast only compiles for a reference type, so IsLow is written onto
                        // the object stored in TigersWinPrototypesList. The flag stays on that
                        // entry until a later pick of it overwrites it.
                        if (result != null)
                        {
                            ((TigersWinPrototypeVo)result).IsLow = true;
                        }
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = TigersWinPrototypesList[0];
                    }
                }
                else if (Mathf.Approximately(winmultiplier, -2))
                {
                    List<TigersWinPrototypeVo> prototypes = TigersWinPrototypesList.Where(x => x.IsBonusGame).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                        if (result != null)
                        {
                            ((TigersWinPrototypeVo)result).IsLow = false;
                        }
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = TigersWinPrototypesList[0];
                    }
                }
                else
                {
                    List<TigersWinPrototypeVo> prototypes;
                    // A TigersEyeNextCounter of 0 switches to IsTigerEye samples; any other value
                    // uses the non-eye ones. Bonus samples are excluded either way. The call reads
                    // UserModel.Instance, so the user profile must exist before any plain Tigers
                    // request.
                    if (UserModel.Instance.UserProfileVo.TigersEyeNextCounter == 0)
                    {
                        prototypes = TigersWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (x.IsTigerEye) && (!x.IsBonusGame)).ToList();
                    }
                    else
                    {
                        prototypes = TigersWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (!x.IsTigerEye) && (!x.IsBonusGame)).ToList();
                    }

                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = TigersWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/Hunters")
            {
                if (Mathf.Approximately(winmultiplier, -1))
                {
                    // Same scheme as Tigers: -1 and -2 share the IsBonusGame pool and differ only
                    // in the IsLow flag set on the shared entry.
                    List<HuntersWinPrototypeVo> prototypes = HuntersWinPrototypesList.Where(x => x.IsBonusGame).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                        if (result != null)
                        {
                            ((HuntersWinPrototypeVo)result).IsLow = true;
                        }
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam feature prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = HuntersWinPrototypesList[0];
                    }
                }
                else if (Mathf.Approximately(winmultiplier, -2))
                {
                    List<HuntersWinPrototypeVo> prototypes = HuntersWinPrototypesList.Where(x => x.IsBonusGame).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                        if (result != null)
                        {
                            ((HuntersWinPrototypeVo)result).IsLow = false;
                        }
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = HuntersWinPrototypesList[0];
                    }
                }
                else
                {
                    // Plain Hunters requests skip bonus samples and have no eye split.
                    List<HuntersWinPrototypeVo> prototypes = HuntersWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (!x.IsBonusGame)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = HuntersWinPrototypesList[0];
                    }
                }
            }
            else if (levelId == "Levels/MegaJoker")
            {
                // Drawn before the condition so every MegaJoker call uses exactly one extra roll.
                // For the listed multipliers, a roll above 0.5 (about half the time) serves a
                // feature sample instead of a plain one; the feature forced by LevelEngineBoss always does.
                float random = UnityEngine.Random.value;
                // Only requests of 10, 20, 30, 40 or 50 can take the feature path. Every other
                // value goes straight to the plain branch, which also handles those five when
                // neither the roll nor the LevelEngineBoss flag selects the feature. For example,
                // a request for 20 with a roll of 0.3 and the flag off returns a plain 20 sample.
                if ((Mathf.Approximately(winmultiplier, 10) || Mathf.Approximately(winmultiplier, 20) || Mathf.Approximately(winmultiplier, 30) || Mathf.Approximately(winmultiplier, 40) || Mathf.Approximately(winmultiplier, 50)) &&
                    (random > 0.5f || components.simulator.LevelEngineBoss.Instance._testZadelFeatureGame))
                {
                    // Any IsFeature sample qualifies, regardless of its own multiplier.
                    List<MegaJokerWinPrototypeVo> prototypes = MegaJokerWinPrototypesList.Where(x => x.IsFeature).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                        // The request is then stored in FeatureBetWinMultiplier on the shared list
                        // entry, so the entry carries the most recent requested value.
                        if (result != null)
                        {
                            ((MegaJokerWinPrototypeVo)result).FeatureBetWinMultiplier = winmultiplier;
                        }
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam f prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = MegaJokerWinPrototypesList[0];
                    }
                }
                else
                {
                    // Excludes feature samples, so a plain request gets a plain sample or the
                    // first-entry fallback.
                    List<MegaJokerWinPrototypeVo> prototypes = MegaJokerWinPrototypesList.Where(x => Mathf.Approximately(x.BetWinMultiplier, winmultiplier) && (!x.IsFeature)).ToList();
                    if (prototypes.Count > 0)
                    {
                        result = prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
                    }
                    if (result == null)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
                        result = MegaJokerWinPrototypesList[0];
                    }
                }
            }
            // Each level branch ends in a first-entry fallback, so this check fires for a levelId
            // none of them handles, or when the stored first entry is itself null. Null is then
            // returned to the caller.
            if (result == null)
            {
                AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:nemam prototyp s danym nasobicom :" + winmultiplier + " levelId: " + levelId);
            }
            return result;
        }

        //nahodny pre prehru
        public WinPrototypeVo GetRandomLoosePrototype(string levelId)
        {
            // Returns a random lose sample for the level, typed as WinPrototypeVo, so every
            // level's sample type must convert to it. There is no empty-list fallback:
            // Random.Range(0, 0) returns 0 and indexing an empty list throws, so InitWinData must
            // have loaded the level's lose pool first.
            if (levelId == "Levels/Sizzling")
            {
                return SizzlingLosePrototypesList[UnityEngine.Random.Range(0, SizzlingLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Books")
            {
                return BooksLosePrototypesList[UnityEngine.Random.Range(0, BooksLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/ChipRunner")
            {
                return ChipRunnerLosePrototypesList[UnityEngine.Random.Range(0, ChipRunnerLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Multiplay81")
            {
                return Multiplay81LosePrototypesList[UnityEngine.Random.Range(0, Multiplay81LosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Lucky")
            {
                return LuckyLosePrototypesList[UnityEngine.Random.Range(0, LuckyLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                return JokerPlus2LosePrototypesList[UnityEngine.Random.Range(0, JokerPlus2LosePrototypesList.Count)];
            }
            else if (levelId == "Levels/JokerStrong")
            {
                return JokerStrongLosePrototypesList[UnityEngine.Random.Range(0, JokerStrongLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/Tigers")
            {
                // Uses the same TigersEyeNextCounter rule as the plain win path, so for a given
                // counter value the win and lose samples agree on the eye variant. If the chosen
                // subset is empty, the index throws.
                List<TigersWinPrototypeVo> prototypes;
                if (UserModel.Instance.UserProfileVo.TigersEyeNextCounter == 0)
                {
                    prototypes = TigersLosePrototypesList.Where(x => x.IsTigerEye).ToList();
                }
                else
                {
                    prototypes = TigersLosePrototypesList.Where(x => !x.IsTigerEye).ToList();
                }

                return prototypes[UnityEngine.Random.Range(0, prototypes.Count)];
            }
            else if (levelId == "Levels/Hunters")
            {
                return HuntersLosePrototypesList[UnityEngine.Random.Range(0, HuntersLosePrototypesList.Count)];
            }
            else if (levelId == "Levels/MegaJoker")
            {
                return MegaJokerLosePrototypesList[UnityEngine.Random.Range(0, MegaJokerLosePrototypesList.Count)];
            }
            else
            {
                // An unknown levelId is logged and answered with a Sizzling lose sample, which
                // throws if the Sizzling pools were never loaded.
                AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:- unexpected return levelId:" + levelId);
                return SizzlingLosePrototypesList[UnityEngine.Random.Range(0, SizzlingLosePrototypesList.Count)];
            }
        }

        //dany brainType
        public IWinPrototypeVo GetPrototypeByBrainType(int brainType, string levelId)
        {
            // Range(0, 2000) yields 0 to 1999. This roll is compared with the SumCount values in
            // the level's expectation table.
            int random = UnityEngine.Random.Range(0, 2000);
            float wantedWinMultiplier = GetWinMultiplierByBrainTypeAndRandomNumber(brainType, random, levelId);
            // A result of 0 means the roll fell outside every band or no table entry matched the
            // brain type, and it leads to a lose sample. Any non-zero result, including a negative
            // request code, is passed on unchanged as the wanted multiplier.
            if (!Mathf.Approximately(wantedWinMultiplier, 0))
            {
                return GetRandomByWinMultiplier(wantedWinMultiplier, levelId);
            }
            else
            {
                return GetRandomLoosePrototype(levelId);
            }
        }

        //vypocitej si spravny nasobic pre dany levelId aby som vyhovel brainType urcitemu cislu uz v called metode GetPrototypeByBrainType
        private float GetWinMultiplierByBrainTypeAndRandomNumber(int brainType, int random, string levelId)
        {
            // Maps a roll to a multiplier through the level's expectation table. It finds the
            // first WinExpectationVo with the given BrainType and returns the Multiplier of the
            // band containing the roll. A band runs from the previous entry's SumCount (inclusive)
            // to its own SumCount (exclusive); the first band starts at 0 for the non-negative
            // rolls supplied here.
            List<WinExpectationVo> winExpectationsList;

            if (levelId == "Levels/Sizzling")
            {
                winExpectationsList = SizzlingWinExpectationsList;
            }
            else if (levelId == "Levels/Books")
            {
                winExpectationsList = BooksWinExpectationsList;
            }
            else if (levelId == "Levels/ChipRunner")
            {
                winExpectationsList = ChipRunnerWinExpectationsList;
            }
            else if (levelId == "Levels/Multiplay81")
            {
                winExpectationsList = Multiplay81WinExpectationsList;
            }
            else if (levelId == "Levels/Lucky")
            {
                winExpectationsList = LuckyWinExpectationsList;
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                winExpectationsList = JokerPlus2WinExpectationsList;
            }
            else if (levelId == "Levels/JokerStrong")
            {
                winExpectationsList = JokerStrongWinExpectationsList;
            }
            else if (levelId == "Levels/Tigers")
            {
                winExpectationsList = TigersWinExpectationsList;
            }
            else if (levelId == "Levels/Hunters")
            {
                winExpectationsList = HuntersWinExpectationsList;
            }
            else if (levelId == "Levels/MegaJoker")
            {
                winExpectationsList = MegaJokerWinExpectationsList;
            }
            else
            {
                // An unknown levelId is logged and falls back to the Sizzling table, so a roll
                // still yields a multiplier.
                AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:- unexpected else levelId: " + levelId);
                winExpectationsList = SizzlingWinExpectationsList;
            }

            // Only the first entry with a matching BrainType is used. If none matches, the loop
            // ends and 0 is returned.
            foreach (WinExpectationVo winExpectation in winExpectationsList)
            {
                if (winExpectation.BrainType == brainType)
                {
                    // Walks from the last band down. With SumCount rising by index, for example
                    // 1000, 1500 and 1800 for multipliers 1, 2 and 5: a roll of 1600 stops at
                    // index 2 and returns 5, 1200 returns 2, 400 returns 1, and 1900 matches
                    // nothing and yields 0.
                    for (int i = winExpectation.MultiplierChanceList.Count - 1; i >= 0; i--)
                    {
                        // The first band has no predecessor, so it is tested alone. When this test
                        // fails at index 0, the next condition's first operand is false as well,
                        // so && stops before reading index -1.
                        if (i == 0 && random < winExpectation.MultiplierChanceList[i].SumCount)
                        {
                            return winExpectation.MultiplierChanceList[i].Multiplier;
                        }

                        if (random < winExpectation.MultiplierChanceList[i].SumCount && random >= winExpectation.MultiplierChanceList[i - 1].SumCount)
                        {
                            return winExpectation.MultiplierChanceList[i].Multiplier;
                        }
                    }
                    // A roll at or above every SumCount, or an empty MultiplierChanceList, gives
                    // 0, which the caller turns into a loss.
                    return 0;
                }
            }
            return 0;
        }
    
        //vytvorenie a add prototypu do serializovanych poli
        public void AddPrototype(IWinPrototypeVo prototypeVo, string levelId)
        {
            // Routes a recorded sample to its level's filter through an as-cast. If the runtime
            // type does not match, the cast gives null and the filter throws on its first property
            // read. Unknown level ids are ignored.
            if (levelId == "Levels/Sizzling")
            {
                DecideAddPrototypeSizzling(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/Books")
            {
                DecideAddPrototypeBooks(prototypeVo as BooksWinPrototypeVo);
            }
            else if (levelId == "Levels/ChipRunner")
            {
                DecideAddPrototypeChipRunner(prototypeVo as ChipRunnerWinPrototypeVo);
            }
            else if (levelId == "Levels/Multiplay81")
            {
                DecideAddPrototypeMultiplay81(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/Lucky")
            {
                DecideAddPrototypeLucky(prototypeVo as LuckyWinPrototypeVo);
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                DecideAddPrototypeJokerPlus2(prototypeVo as WinPrototypeVo);
            }
            else if (levelId == "Levels/JokerStrong")
            {
                DecideAddPrototypeJokerStrong(prototypeVo as JokerStrongWinPrototypeVo);
            }
            else if (levelId == "Levels/Tigers")
            {
                DecideAddPrototypeTigers(prototypeVo as TigersWinPrototypeVo);
            }
            else if (levelId == "Levels/Hunters")
            {
                DecideAddPrototypeHunters(prototypeVo as HuntersWinPrototypeVo);
            }
            else if (levelId == "Levels/MegaJoker")
            {
                DecideAddPrototypeMegaJoker(prototypeVo as MegaJokerWinPrototypeVo);
            }
        }


        /// <summary>
        /// Limit on stored samples per multiplier, and per feature or bonus group for JokerStrong,
        /// Tigers, Hunters and MegaJoker. The Books PocetKnih groups and the Lucky groups keyed on
        /// SymbolTypes use 50 instead.
        /// </summary>
        private const int _maxPocetJednehoMultiplieru = 250;
        /// <summary>
        /// A win must carry a wanted multiplier and fit under the 250 limit for that multiplier. A
        /// loss is kept while the lose list holds fewer than 2000. Samples that fail either test
        /// are dropped without any log.
        /// </summary>
        private void DecideAddPrototypeSizzling(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                // IndexOf uses exact float equality, while the count below uses
                // Mathf.Approximately. A multiplier must therefore equal a listed value exactly to
                // be accepted: 2 passes, 2.0000002 does not.
                if (WantedMultiplierSizzling.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                // Counts stored samples with the same multiplier. With 250 already present, the
                // new sample is skipped.
                int count = SizzlingWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                if (count >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                SizzlingWinPrototypesList.Add(prototypeVo);
            }
            else if (SizzlingLosePrototypesList.Count < 2000)
            {
                // Lose samples are not filtered at all; they only count against the 2000 limit.
                SizzlingLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Plain wins follow the Sizzling rules. PadliKnihy wins are limited to 50 for each
        /// PocetKnih value of 3, 4 or 5 and never face the 250 check.
        /// </summary>
        private void DecideAddPrototypeBooks(BooksWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.PadliKnihy)
                {
                    // Each PocetKnih group has its own limit. A PocetKnih value other than 3, 4 or
                    // 5 passes all three checks and goes straight to the multiplier test.
                    if (prototypeVo.PocetKnih == 3)
                    {
                        // The group count includes every stored sample with that PocetKnih,
                        // whether or not its PadliKnihy flag is set.
                        if (BooksWinPrototypesList.Count(x => x.PocetKnih == 3) >= 50)
                        {
                            return;
                        }
                    }
                    if (prototypeVo.PocetKnih == 4)
                    {
                        if (BooksWinPrototypesList.Count(x => x.PocetKnih == 4) >= 50)
                        {
                            return;
                        }
                    }
                    if (prototypeVo.PocetKnih == 5)
                    {
                        if (BooksWinPrototypesList.Count(x => x.PocetKnih == 5) >= 50)
                        {
                            return;
                        }
                    }
                    // The opposite of the plain path's test: a PadliKnihy sample whose multiplier
                    // appears in WantedMultiplierBooks is not recorded.
                    if (WantedMultiplierBooks.IndexOf(prototypeVo.BetWinMultiplier) != -1)
                    {
                        return;
                    }

                    BooksWinPrototypesList.Add(prototypeVo);
                }
                else
                {
                    if (WantedMultiplierBooks.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    // Same per-multiplier limit of 250 as Sizzling, counted across all Books win
                    // samples with that multiplier.
                    int count = BooksWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }

                    BooksWinPrototypesList.Add(prototypeVo);
                }
            }
            else if (BooksLosePrototypesList.Count < 2000)
            {
                // Books keeps at most 2000 lose samples.
                BooksLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// IsChipChance samples pass through the same multiplier filter and limit as plain ones, so
        /// they share the 250 slots for their multiplier with the plain samples.
        /// </summary>
        private void DecideAddPrototypeChipRunner(ChipRunnerWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (WantedMultiplierChipRunner.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                int count = ChipRunnerWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                if (count >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                ChipRunnerWinPrototypesList.Add(prototypeVo);
            }
            else if (ChipRunnerLosePrototypesList.Count < 2000)
            {
                // Lose samples are only counted against the 2000 limit.
                ChipRunnerLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Same rules as Sizzling, applied to the Multiplay81 lists and wanted multipliers.
        /// </summary>
        private void DecideAddPrototypeMultiplay81(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (WantedMultiplierMultiplay81.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                int count = Multiplay81WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                if (count >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                Multiplay81WinPrototypesList.Add(prototypeVo);
            }
            else if (Multiplay81LosePrototypesList.Count < 2000)
            {
                Multiplay81LosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Feature wins are limited to 50 for each count (3, 4 or 5) of SymbolTypes entries equal
        /// to 10. They still need a wanted multiplier but skip the 250 check. Plain wins use the
        /// standard filter and limit.
        /// </summary>
        private void DecideAddPrototypeLucky(LuckyWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsFeature)
                {
                    // Counts the entries equal to 10 in this sample. A count outside 3 to 5
                    // bypasses all three group limits.
                    int pocetScatru = prototypeVo.SymbolTypes.Count(x => x == 10);
                    if (pocetScatru == 3)
                    {
                        // The group count scans every stored sample, feature or not, whose
                        // SymbolTypes hold exactly three entries equal to 10.
                        if (LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 3) >= 50)
                        {
                            return;
                        }
                    }
                    if (pocetScatru == 4)
                    {
                        if (LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 4) >= 50)
                        {
                            return;
                        }
                    }
                    if (pocetScatru == 5)
                    {
                        if (LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 5) >= 50)
                        {
                            return;
                        }
                    }
                    // The multiplier test comes after the group limits, so a feature sample must
                    // pass both to be stored.
                    if (WantedMultiplierLucky.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    LuckyWinPrototypesList.Add(prototypeVo);
                }
                else
                {
                    if (WantedMultiplierLucky.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    // The count includes feature samples with the same multiplier, so feature and
                    // plain samples share the 250 slots.
                    int count = LuckyWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }

                    LuckyWinPrototypesList.Add(prototypeVo);
                }

            }
            else if (LuckyLosePrototypesList.Count < 1000)
            {
                // Lucky keeps at most 1000 lose samples.
                LuckyLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Same rules as Sizzling, applied to the JokerPlus2 lists and wanted multipliers.
        /// </summary>
        private void DecideAddPrototypeJokerPlus2(WinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (WantedMultiplierJokerPlus2.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                {
                    return;
                }

                int count = JokerPlus2WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                if (count >= _maxPocetJednehoMultiplieru)
                {
                    return;
                }

                JokerPlus2WinPrototypesList.Add(prototypeVo);
            }
            else if (JokerPlus2LosePrototypesList.Count < 2000)
            {
                JokerPlus2LosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Feature samples are limited by kind, 250 low and 250 high, with no multiplier check;
        /// only plain wins need a wanted multiplier. IsFeatureLow is tested first, so a sample with
        /// both flags counts only against the low limit.
        /// </summary>
        private void DecideAddPrototypeJokerStrong(JokerStrongWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsFeatureLow)
                {
                    int count = JokerStrongWinPrototypesList.Count(x => x.IsFeatureLow);
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else if (prototypeVo.IsFeatureHigh)
                {
                    int count = JokerStrongWinPrototypesList.Count(x => x.IsFeatureHigh);
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else
                {
                    if (WantedMultiplierJokerStrong.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    // This count includes feature samples that share the multiplier.
                    int count = JokerStrongWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }

                // Reached only when the selected check passed, since every branch above returns
                // early on failure.
                JokerStrongWinPrototypesList.Add(prototypeVo);
            }
            else if (JokerStrongLosePrototypesList.Count < 2000)
            {
                JokerStrongLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Bonus-game samples share one 250 limit whatever their IsTigerEye value. Plain wins are
        /// limited per multiplier, also counting eye and non-eye samples together; the eye split
        /// only matters at lookup time.
        /// </summary>
        private void DecideAddPrototypeTigers(TigersWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsBonusGame)
                {
                    int count = TigersWinPrototypesList.Count(x => x.IsBonusGame);
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else
                {
                    if (WantedMultiplierTigers.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    int count = TigersWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }

                TigersWinPrototypesList.Add(prototypeVo);
            }
            else if (TigersLosePrototypesList.Count < 2000)
            {
                // Lose samples of both eye kinds share the 2000 limit.
                TigersLosePrototypesList.Add(prototypeVo);

            }
        }

        /// <summary>
        /// Same structure as Tigers: one 250 limit for all bonus samples, and a wanted multiplier
        /// plus the per-multiplier limit for plain wins.
        /// </summary>
        private void DecideAddPrototypeHunters(HuntersWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsBonusGame)
                {
                    int count = HuntersWinPrototypesList.Count(x => x.IsBonusGame);
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else
                {
                    if (WantedMultiplierHunters.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    int count = HuntersWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }

                HuntersWinPrototypesList.Add(prototypeVo);
            }
            else if (HuntersLosePrototypesList.Count < 2000)
            {
                // Hunters keeps at most 2000 lose samples.
                HuntersLosePrototypesList.Add(prototypeVo);
            }
        }

        /// <summary>
        /// IsFeature wins share one 250 limit with no multiplier check, matching how the lookup
        /// ignores their multiplier. Plain wins use the standard filter and limit.
        /// </summary>
        private void DecideAddPrototypeMegaJoker(MegaJokerWinPrototypeVo prototypeVo)
        {
            if (prototypeVo.IsWin)
            {
                if (prototypeVo.IsFeature)
                {
                    int count = MegaJokerWinPrototypesList.Count(x => x.IsFeature);
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }
                else
                {
                    if (WantedMultiplierMegaJoker.IndexOf(prototypeVo.BetWinMultiplier) == -1)
                    {
                        return;
                    }

                    int count = MegaJokerWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, prototypeVo.BetWinMultiplier));
                    if (count >= _maxPocetJednehoMultiplieru)
                    {
                        return;
                    }
                }

                MegaJokerWinPrototypesList.Add(prototypeVo);
            }
            else if (MegaJokerLosePrototypesList.Count < 2000)
            {
                // MegaJoker keeps at most 2000 lose samples.
                MegaJokerLosePrototypesList.Add(prototypeVo);
            }
        }

        /// <summary>
        /// Writes both lists of each requested level to its Assets/Resources file pair, replacing
        /// earlier files. Unknown ids are skipped, and a null or empty argument writes nothing.
        /// </summary>
        public void GenerateBinaryFilesByLevelId(params string[] levelIds)
        {
            if (levelIds != null && levelIds.Length > 0)
            {
                foreach (string s in levelIds)
                {
                    if (s == "Levels/Sizzling")
                    {
                        // Writes the lists as they currently stand, including anything loaded
                        // earlier by InitWinData as well as samples added by AddPrototype.
                        BinarySerialize(SizzlingWinPrototypesList, SizzlingWinFilePath);
                        BinarySerialize(SizzlingLosePrototypesList, SizzlingLoseFilePath);
                    }
                    else if (s == "Levels/Books")
                    {
                        BinarySerialize(BooksWinPrototypesList, BooksWinFilePath);
                        BinarySerialize(BooksLosePrototypesList, BooksLoseFilePath);
                    }
                    else if (s == "Levels/ChipRunner")
                    {
                        BinarySerialize(ChipRunnerWinPrototypesList, ChipRunnerWinFilePath);
                        BinarySerialize(ChipRunnerLosePrototypesList, ChipRunnerLoseFilePath);
                    }
                    else if (s == "Levels/Multiplay81")
                    {
                        BinarySerialize(Multiplay81WinPrototypesList, Multiplay81WinFilePath);
                        BinarySerialize(Multiplay81LosePrototypesList, Multiplay81LoseFilePath);
                    }
                    else if (s == "Levels/Lucky")
                    {
                        BinarySerialize(LuckyWinPrototypesList, LuckyWinFilePath);
                        BinarySerialize(LuckyLosePrototypesList, LuckyLoseFilePath);
                    }
                    else if (s == "Levels/JokerPlus2")
                    {
                        BinarySerialize(JokerPlus2WinPrototypesList, JokerPlus2WinFilePath);
                        BinarySerialize(JokerPlus2LosePrototypesList, JokerPlus2LoseFilePath);
                    }
                    else if (s == "Levels/JokerStrong")
                    {
                        BinarySerialize(JokerStrongWinPrototypesList, JokerStrongWinFilePath);
                        BinarySerialize(JokerStrongLosePrototypesList, JokerStrongLoseFilePath);
                    }
                    else if (s == "Levels/Tigers")
                    {
                        BinarySerialize(TigersWinPrototypesList, TigersWinFilePath);
                        BinarySerialize(TigersLosePrototypesList, TigersLoseFilePath);
                    }
                    else if (s == "Levels/Hunters")
                    {
                        BinarySerialize(HuntersWinPrototypesList, HuntersWinFilePath);
                        BinarySerialize(HuntersLosePrototypesList, HuntersLoseFilePath);
                    }
                    else if (s == "Levels/MegaJoker")
                    {
                        BinarySerialize(MegaJokerWinPrototypesList, MegaJokerWinFilePath);
                        BinarySerialize(MegaJokerLosePrototypesList, MegaJokerLoseFilePath);
                    }

                }
            }
        }

        /// <summary>
        /// Serializes with BinaryFormatter into a file created or truncated by FileMode.Create.
        /// Only SerializationException is caught and logged, and the file may then be partly
        /// written. Other exceptions propagate; an exception from the FileStream constructor
        /// happens before the try, so no stream needs closing.
        /// </summary>
        public void BinarySerialize(object serializedObject, string path)
        {
            FileStream stream = new FileStream(path, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                bf.Serialize(stream, serializedObject);
            }
            catch (SerializationException e)
            {
                AnalyticsWrapper.TrackException(GetType().Name + MethodBase.GetCurrentMethod().Name + "/ error:Failed to serialize. Reason: " + e.Message);
            }
            finally
            {
                // Runs on every path through the try, so the file handle is released even when
                // serialization fails.
                stream.Close();
            }
        }

        /// <summary>
        /// Loads a TextAsset by a Resources path, given without extension and relative to a
        /// Resources folder, then deserializes its bytes. A missing asset or a
        /// SerializationException yields new T(), which for the callers here is an empty list. An
        /// absent file therefore looks like a level with no samples, while a failed cast to T
        /// propagates.
        /// </summary>
        public T BinaryDeserialize<T>(string path) where T : new()
        {
            TextAsset asset = (TextAsset)Resources.Load(path, typeof(TextAsset));

            if (asset != null)
            {
                // Uses asset.bytes, the raw file content, because the data is BinaryFormatter
                // output rather than text.
                Stream stream = new MemoryStream(asset.bytes);
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    return (T)bf.Deserialize(stream);
                }
                catch (SerializationException e)
                {
                    AnalyticsWrapper.TrackException(GetType().Name + MethodBase.GetCurrentMethod().Name + "/ error:Failed to deserialize. Reason: " + e.Message);
                }
                finally
                {
                    // The finally still runs after the return inside the try, closing the stream
                    // before the value leaves the method.
                    stream.Close();
                }
            }
            // Reached when the asset is missing or deserialization raised SerializationException.
            return new T();
        }

        //debug log potrebnych confdata
        public void Logguj(string levelId)
        {
            // Writes to the Unity console how many win samples each wanted multiplier has for the
            // level, plus group counts and totals, to compare a recording run with the limits used
            // in the DecideAddPrototype methods. An unknown levelId logs nothing.
            if (levelId == "Levels/Sizzling")
            {
                foreach (float wm in WantedMultiplierSizzling)
                {
                    // Each lambda uses the copy taken for its own iteration, and Count runs at
                    // once, so each line reports that iteration's multiplier.
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + SizzlingWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // The total covers every win sample, including feature samples and those whose
                // multiplier is not in the wanted list.
                Debug.Log("CELKOM: " + SizzlingWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Books")
            {
                foreach (float wm in WantedMultiplierBooks)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + BooksWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // The PocetKnih groups, each limited to 50 while recording.
                Debug.Log("knihy 3 -  " +BooksWinPrototypesList.Count(x => x.PocetKnih == 3));
                Debug.Log("knihy 4 -  " + BooksWinPrototypesList.Count(x => x.PocetKnih == 4));
                Debug.Log("knihy 5 -  " + BooksWinPrototypesList.Count(x => x.PocetKnih == 5));
                Debug.Log("CELKOM: " + BooksWinPrototypesList.Count);
            }
            else if (levelId == "Levels/ChipRunner")
            {
                foreach (float wm in WantedMultiplierChipRunner)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + ChipRunnerWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // Uses the same filter as the -1 ChipRunner lookup, so this is the pool that
                // request draws from.
                Debug.Log("ChipChance: " + ChipRunnerWinPrototypesList.Count(x => x.IsChipChance && Mathf.Approximately(x.BetWinMultiplier, 2f)));
                Debug.Log("CELKOM: " + ChipRunnerWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Multiplay81")
            {
                foreach (float wm in WantedMultiplierMultiplay81)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + Multiplay81WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                Debug.Log("CELKOM: " + Multiplay81WinPrototypesList.Count);
            }
            else if (levelId == "Levels/Lucky")
            {
                foreach (float wm in WantedMultiplierLucky)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + LuckyWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // Counts over all win samples, the same test the Lucky recording limit applies.
                Debug.Log("scattre 3 -  " + LuckyWinPrototypesList.Count(x =>  x.SymbolTypes.Count(y => y == 10) == 3));
                Debug.Log("scattre 4 -  " + LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 4));
                Debug.Log("scattre 5 -  " + LuckyWinPrototypesList.Count(x => x.SymbolTypes.Count(y => y == 10) == 5));
                Debug.Log("CELKOM: " + LuckyWinPrototypesList.Count);
            }
            else if (levelId == "Levels/JokerPlus2")
            {
                foreach (float wm in WantedMultiplierJokerPlus2)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + JokerPlus2WinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                Debug.Log("CELKOM: " + JokerPlus2WinPrototypesList.Count);
            }
            else if (levelId == "Levels/JokerStrong")
            {
                foreach (float wm in WantedMultiplierJokerStrong)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " -  " + JokerStrongWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // The two feature pools that the -1 and -2 JokerStrong requests draw from.
                Debug.Log("Feature game low  -  " + JokerStrongWinPrototypesList.Count(x => x.IsFeatureLow));
                Debug.Log("Feature game high  -  " + JokerStrongWinPrototypesList.Count(x => x.IsFeatureHigh));
                Debug.Log("CELKOM: " + JokerStrongWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Tigers")
            {
                foreach (float wm in WantedMultiplierTigers)
                {
                    float wm1 = wm;
                    // Splits each multiplier by IsTigerEye, as the plain win lookup does, although
                    // the recording limit counts both kinds together.
                    Debug.Log(wm + " classic - " + TigersWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1) && !x.IsTigerEye));
                    Debug.Log(wm + " eye -  " + TigersWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1) && x.IsTigerEye));
                }
                // Bonus samples split by eye kind, although the -1 and -2 lookups ignore the
                // split.
                Debug.Log("Bonus game classic -  " + TigersWinPrototypesList.Count(x => x.IsBonusGame && !x.IsTigerEye));
                Debug.Log("Bonus game eye -  " + TigersWinPrototypesList.Count(x => x.IsBonusGame && x.IsTigerEye));
                // Lose samples by eye kind. GetRandomLoosePrototype throws if the kind it needs
                // has none.
                Debug.Log("Neyvherne classic -  " + TigersLosePrototypesList.Count(x => !x.IsTigerEye));
                Debug.Log("Neyvherne eye -  " + TigersLosePrototypesList.Count(x => x.IsTigerEye));
                Debug.Log("CELKOM: " + TigersWinPrototypesList.Count);
            }
            else if (levelId == "Levels/Hunters")
            {
                foreach (float wm in WantedMultiplierHunters)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " - " + HuntersWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // The IsBonusGame pool that both Hunters feature requests draw from.
                Debug.Log("Bonus game classic -  " + HuntersWinPrototypesList.Count(x => x.IsBonusGame));
                Debug.Log("CELKOM: " + HuntersWinPrototypesList.Count);

                // Lose total. Hunters lose lookups do not split these samples.
                Debug.Log("Neyvherne celkom -  " + HuntersLosePrototypesList.Count());
            }
            else if (levelId == "Levels/MegaJoker")
            {
                foreach (float wm in WantedMultiplierMegaJoker)
                {
                    float wm1 = wm;
                    Debug.Log(wm + " - " + MegaJokerWinPrototypesList.Count(x => Mathf.Approximately(x.BetWinMultiplier, wm1)));
                }
                // The IsFeature pool that the MegaJoker feature path draws from, whatever each
                // sample's own multiplier.
                Debug.Log("Bonus game classic -  " + MegaJokerWinPrototypesList.Count(x => x.IsFeature));
                Debug.Log("CELKOM: " + MegaJokerWinPrototypesList.Count);

                // Lose total, the single pool MegaJoker lose lookups draw from.
                Debug.Log("Neyvherne celkom -  " + MegaJokerLosePrototypesList.Count());
            }
        }

    }
}
