/*
 * Chooses the win prototype for each slot spin. Each call to GetWinPrototypeVoByBet first updates
 * a sticky loose-brain flag from the player's coins, purchases and level. It then asks
 * WinPrototypes for a prototype of the matching brain type, and may replace that prototype with a
 * scripted big win, mega win or feature game. The scripted wins come from per-level experience
 * thresholds rolled once at Start. A threshold fires on the spin whose experience reward would
 * carry the player across it, and is then removed. The flag and the threshold lists live on the
 * single Instance and persist between spins.
 */
using System.Collections.Generic;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using UnityEngine;
using Assets.Main.src.game.common;

namespace Assets.Main.src.app.components
{
    public class BrainScript : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the component that woke last is the one other code reaches.
        /// </summary>
        public static BrainScript Instance;

        /// <summary>
        /// Brain type ids passed to WinPrototypes.GetPrototypeByBrainType; NORMAL is the default,
        /// LOOSE is used while the flag is on, and TUTORIAL is referenced nowhere else in this
        /// class.
        /// </summary>
        public const int WIN_EXPECTATION_BRAIN_NORMAL = 1;
        public const int WIN_EXPECTATION_BRAIN_LOOSE = 2;
        public const int WIN_EXPECTATION_BRAIN_TUTORIAL = 3;

        /// <summary>
        /// Brain used whenever the loose brain is off; it is a public serialized field, so a scene
        /// can override it in the Inspector.
        /// </summary>
        public int _defaultBrainType = WIN_EXPECTATION_BRAIN_NORMAL;

        /// <summary>
        /// Sticky between spins: once DecideIfLooseBrainActive turns it on, it stays on until an
        /// off rule applies. Start and ClearMe reset it.
        /// </summary>
        public bool IsLooseBrainActive;

        /// <summary>
        /// Each entry is a two-item list [player level, experience threshold within that level]. An
        /// entry is removed when its scripted win fires, so it fires at most once for the lifetime
        /// of this component.
        /// </summary>
        public List<List<int>> BIGWIN_LEVEL_EXPERIENCE_LIST = new List<List<int>>();
        public List<List<int>> MEGAWIN_LEVEL_EXPERIENCE_LIST = new List<List<int>>();
        public List<List<int>> FEATURE_GAME_LEVEL_EXPERIENCE_LIST = new List<List<int>>();

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            IsLooseBrainActive = false;
            // The thresholds are rolled only here, and nothing in this class refills the lists.
            GenerateTutorialWinExperiences();
        }

        public void ClearMe()
        {
            IsLooseBrainActive = false;
        }

        /// <summary>
        /// For every level in each win-level table, stores [level, threshold], where the threshold
        /// comes from integer Random.Range between 0 and the experience needed to finish that level
        /// (upper bound excluded). Example: a level 4 that needs 1200 experience might get [4,
        /// 731]. If the needed experience casts to 0, Range(0, 0) returns 0.
        /// </summary>
        void GenerateTutorialWinExperiences()
        {
            foreach (int x in AllDefinitions.BIGWIN_LEVELS)
            {
                List<int> z = new List<int> {x, Random.Range(0, (int) ProfileHelper.GetExperienceNeedForNextLevel(x))};
                BIGWIN_LEVEL_EXPERIENCE_LIST.Add(z);
            }

            foreach (int x in AllDefinitions.MEGAWIN_LEVELS)
            {
                List<int> z = new List<int> {x, Random.Range(0, (int) ProfileHelper.GetExperienceNeedForNextLevel(x))};
                MEGAWIN_LEVEL_EXPERIENCE_LIST.Add(z);
            }

            foreach (int x in AllDefinitions.FEATURE_GAME_LEVELS)
            {
                List<int> z = new List<int> {x, Random.Range(0, (int) ProfileHelper.GetExperienceNeedForNextLevel(x))};
                FEATURE_GAME_LEVEL_EXPERIENCE_LIST.Add(z);
            }
        }

        /// <summary>
        /// The flag is updated before it is read. The scripted-win check runs last, so it can
        /// override the choice made by either brain. levelId selects both the prototype set and the
        /// scripted multiplier table.
        /// </summary>
        public IWinPrototypeVo GetWinPrototypeVoByBet(long bet, string levelId)
        {
            DecideIfLooseBrainActive(bet);

            IWinPrototypeVo prot;

            if (IsLooseBrainActive)
            {
                prot = WinPrototypes.Instance.GetPrototypeByBrainType(WIN_EXPECTATION_BRAIN_LOOSE, levelId);
            }
            else
            {
                prot = WinPrototypes.Instance.GetPrototypeByBrainType(_defaultBrainType, levelId);
            }


            prot = PredstavenieSlotov(bet, levelId, prot);

            return prot;
        }

        /// <summary>
        /// Checks the big, mega and feature lists in that order and returns on the first match. So
        /// at most one scripted win replaces prot per spin, and a big win takes precedence when
        /// several thresholds fall in the same spin. Example: pair [5, 437] at level 5 with
        /// experience 400 and a bet reward of 50 matches, because 400 &lt; 437 and 450 &gt;= 437.
        /// When nothing matches, the passed prototype comes back unchanged.
        /// </summary>
        private IWinPrototypeVo PredstavenieSlotov(long bet, string levelId, IWinPrototypeVo prot)
        {
            for (int i = BIGWIN_LEVEL_EXPERIENCE_LIST.Count - 1; i >= 0; i--)
            {
                List<int> r = BIGWIN_LEVEL_EXPERIENCE_LIST[i];
                if (r[0] == ProfileHelper.GetPlayerLevel() //на этом уровне
                    && UserModel.Instance.UserProfileVo.ExperienceCurrentLevel < r[1] // но опыт меньше, чем нужно по сценарию
                    && (UserModel.Instance.UserProfileVo.ExperienceCurrentLevel + ProfileHelper.GetRewardExperienceByBet(bet)) >= r[1] // но если я прокручу, то опыт станет больше
                    )
                {
                    prot = GetBigWinPrototypeByLevelId(levelId);
                    // Remove compares the inner lists by reference, so it drops exactly this pair.
                    // The return right after it stops the loop from running over the shortened
                    // list.
                    BIGWIN_LEVEL_EXPERIENCE_LIST.Remove(r);
                    return prot;
                }
            }

            for (int i = MEGAWIN_LEVEL_EXPERIENCE_LIST.Count - 1; i >= 0; i--)
            {
                List<int> r = MEGAWIN_LEVEL_EXPERIENCE_LIST[i];
                if (r[0] == ProfileHelper.GetPlayerLevel() //на этом уровне
                    && UserModel.Instance.UserProfileVo.ExperienceCurrentLevel < r[1] // но опыт меньше, чем нужно по сценарию
                    && (UserModel.Instance.UserProfileVo.ExperienceCurrentLevel + ProfileHelper.GetRewardExperienceByBet(bet)) >= r[1] // но если я прокручу, то опыт станет больше
                    )
                {
                    prot = GetMegaWinPrototypeByLevelId(levelId);
                    MEGAWIN_LEVEL_EXPERIENCE_LIST.Remove(r);
                    return prot;
                }
            }


            for (int i = FEATURE_GAME_LEVEL_EXPERIENCE_LIST.Count - 1; i >= 0; i--)
            {
                List<int> r = FEATURE_GAME_LEVEL_EXPERIENCE_LIST[i];
                if (r[0] == ProfileHelper.GetPlayerLevel() //на этом уровне 
                    && UserModel.Instance.UserProfileVo.ExperienceCurrentLevel < r[1] // но опыт меньше, чем нужно по сценарию
                    && (UserModel.Instance.UserProfileVo.ExperienceCurrentLevel + ProfileHelper.GetRewardExperienceByBet(bet)) >= r[1] // но если я прокручу, то опыт станет больше
                    )
                {
                    prot = GetFeatureGamePrototypeByLevelId(levelId);
                    FEATURE_GAME_LEVEL_EXPERIENCE_LIST.Remove(r);
                    return prot;
                }
            }

            return prot;
        }

        /// <summary>
        /// Starts from a random loose prototype, which is kept only for level ids outside the
        /// switch. Each known level instead requests one of two win multipliers with roughly even
        /// odds from Random.value. Example: on Levels/ChipRunner a roll of 0.7 requests 12 and a
        /// roll of 0.3 requests 16.
        /// </summary>
        public IWinPrototypeVo GetBigWinPrototypeByLevelId(string levelId)
        {
            IWinPrototypeVo prot = WinPrototypes.Instance.GetRandomLoosePrototype(levelId);


            switch (levelId)
            {
                case "Levels/Sizzling":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
                case "Levels/Books":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
                case "Levels/ChipRunner":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 12 : 16, levelId);
                    break;
                case "Levels/Multiplay81":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 25, levelId);
                    break;
                case "Levels/Lucky":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 16, levelId);
                    break;
                case "Levels/JokerPlus2":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 12 : 18, levelId);
                    break;
                case "Levels/JokerStrong":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
                case "Levels/Tigers":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
                case "Levels/Hunters":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
                case "Levels/MegaJoker":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 10 : 15, levelId);
                    break;
            }


            return prot;
        }

        /// <summary>
        /// Same scheme as the big-win table with larger multipliers; Levels/Books always requests
        /// 20, with no random choice.
        /// </summary>
        public IWinPrototypeVo GetMegaWinPrototypeByLevelId(string levelId)
        {
            IWinPrototypeVo prot = WinPrototypes.Instance.GetRandomLoosePrototype(levelId);


            switch (levelId)
            {
                case "Levels/Sizzling":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/Books":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(20, levelId);
                    break;
                case "Levels/ChipRunner":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 32, levelId);
                    break;
                case "Levels/Multiplay81":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/Lucky":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/JokerPlus2":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/JokerStrong":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/Tigers":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 40, levelId);
                    break;
                case "Levels/Hunters":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
                case "Levels/MegaJoker":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 20 : 30, levelId);
                    break;
            }

            return prot;
        }

        /// <summary>
        /// Same fallback as the other tables. Each level's value is passed unchanged to
        /// GetRandomByWinMultiplier, negative ones included, and three levels pick between two
        /// values with even odds.
        /// </summary>
        public IWinPrototypeVo GetFeatureGamePrototypeByLevelId(string levelId)
        {
            IWinPrototypeVo prot = WinPrototypes.Instance.GetRandomLoosePrototype(levelId);


            switch (levelId)
            {
                case "Levels/Sizzling":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(100, levelId);
                    break;
                case "Levels/Books":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(-1, levelId);
                    break;
                case "Levels/ChipRunner":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(-1, levelId);
                    break;
                case "Levels/Multiplay81":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(60, levelId);
                    break;
                case "Levels/Lucky":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(-1, levelId);
                    break;
                case "Levels/JokerPlus2":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(66, levelId);
                    break;
                case "Levels/JokerStrong":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? -1 : -2, levelId);
                    break;
                case "Levels/Tigers":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(-2, levelId);
                    break;
                case "Levels/Hunters":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? -1 : -2, levelId);
                    break;
                case "Levels/MegaJoker":
                    prot = WinPrototypes.Instance.GetRandomByWinMultiplier(Random.value > 0.5f ? 40 : 50, levelId);
                    break;
            }

            return prot;
        }

        /// <summary>
        /// Recomputes the flag in a fixed order, and later rules win. The flag turns on when coins
        /// reach the on multiple of this level's max bet, or stays on if it is already on. It turns
        /// off below the off multiple, and is then forced off after a purchase or at a low player
        /// level. If the on multiple is the higher one, the gap keeps small balance changes from
        /// flipping the flag. Example: with a max bet of 1000, it switches on at 1000 ×
        /// LOOSE_BRAIN_ON_MULTIPLIER coins.
        /// </summary>
        void DecideIfLooseBrainActive(long bet)
        {
            //--расчитываем сколько максимум может поставить пользователь, и используем эту цифру в дальнейшем
            long maxBetForCurrentLevel = ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel(), "default");
            if (ProfileHelper.GetSoftCurrency() >= maxBetForCurrentLevel * AllDefinitions.LOOSE_BRAIN_ON_MULTIPLIER || IsLooseBrainActive)
            {
                IsLooseBrainActive = true;
            }

            if (ProfileHelper.GetSoftCurrency() < maxBetForCurrentLevel * AllDefinitions.LOOSE_BRAIN_OFF_MULTIPLIER)
            {
                IsLooseBrainActive = false;
            }

            //если купили что-то отключаемся от слабого мозга
            if (UserModel.Instance.UserProfileVo.SpinsAfterPurchaseCounter > 0)
            {
                // A positive after-purchase spin counter forces the default brain and overrides
                // both coin rules above.
                IsLooseBrainActive = false;
            }

            if (ProfileHelper.GetPlayerLevel() <= AllDefinitions.LOOSE_BRAIN_OFF_UNTIL_LEVEL)
            {
                // Players at or below the cutoff level never get the loose brain, whatever their
                // balance.
                IsLooseBrainActive = false;
            }
        }
    }
}
