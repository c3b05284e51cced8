/*
 * Keeps the saved user profile and the definitions in step for soft currency, bets, experience,
 * spin stats, product pricing and the player's purchase tier. Profile changes go through
 * UserModel.Instance.UserProfileVo, are followed by Save, and are announced through the static
 * signals. AddSoftCurrency triggers RefreshBetInfo, which rebuilds the shared BetInfo from the bet
 * configs, the player level and the balance. AddExperience hands over to RecountLevelUp, which
 * stores the result in LastLevelUpInfo. ProcessValidPurchase prices credits through
 * GetCreditsValueByGameProductId, records the bought product and then calls RefreshPurchaseTier,
 * while AddImpressionBuySomething can lower that tier again. The GetActual methods pick offer
 * products by comparing each product's PurchaseTier with the stored tier.
 */
using Assets.Main.src.app.payments;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model.server.bets;
using Assets.Main.src.app.model.server.intervals;
using Assets.Main.src.app.model.user;
using Assets.Main.src.game;
using Assets.Main.src.app.screens.levelScreen;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.External_Assets.Utils;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src.app.model
{
    public static class ProfileHelper
    {
        /// <summary>
        /// Raised with no arguments after profile changes made here, such as soft currency changes
        /// and level recounts; subscribers read the profile themselves.
        /// </summary>
        public static Signal SIGNAL_USER_PROFILE_CHANGED = new Signal();
        public static Signal SIGNAL_PURCHASE_SUCCESS = new Signal();
        /// <summary>
        /// Carries the signed change, the dispatcher tag given to AddSoftCurrency and its
        /// onlyRealCurrency flag, so listeners can tell spin changes from shop credits.
        /// </summary>
        public static Signal<long, string, bool> SIGNAL_SOFTCURRENCY_BALANCE_CHANGED = new Signal<long, string, bool>();
        /// <summary>
        /// Replaced by RecountLevelUp whenever at least one level is gained; the count of its
        /// Levels is read on the next recount to set the firstLvlUpAfterPurchase flag.
        /// </summary>
        public static LevelUpVo LastLevelUpInfo = new LevelUpVo();
        /// <summary>
        /// Shared bet state that RefreshBetInfo rebuilds; GetLastUsedBet reads its limits to clamp
        /// the selected bet.
        /// </summary>
        public static BetInfoVo BetInfo = new BetInfoVo();
        /// <summary>
        /// Counts spins reported since the process started. It lives only in this static field and
        /// is never written to the saved profile, unlike the per-slot counts.
        /// </summary>
        private static long _SessionTotalSpins = 0;

        #region User

        /// <summary>
        /// Applies a signed credit change, then saves, sends the signals, recomputes bets and
        /// tracks analytics, in that order, so listeners and RefreshBetInfo already see the new
        /// balance.
        /// </summary>
        public static void AddSoftCurrency(long valueChange, string currencyDispatcher = "DEFAULT", bool onlyRealCurrency = false)
        {
            UserModel.Instance.UserProfileVo.SoftCurrency += valueChange;

            // Keeps the highest balance ever reached. Best-deal offers are priced and selected
            // from this peak, and this method only ever raises it.
            if (UserModel.Instance.UserProfileVo.SoftCurrency > UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved)
            {
                UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved = UserModel.Instance.UserProfileVo.SoftCurrency;
            }

            if (currencyDispatcher == "SLOT_SPIN")
            {
                // A spin passes a negative change, so negating it feeds the stake into the piggy
                // bank: a change of -200 adds 200.
                PiggyBankHelper.AddCreditsToPiggy(valueChange * (-1));
            }

            UserModel.Instance.UserProfileVo.Save();

            SIGNAL_USER_PROFILE_CHANGED.Dispatch();
            SIGNAL_SOFTCURRENCY_BALANCE_CHANGED.Dispatch(valueChange, currencyDispatcher, onlyRealCurrency);
            // Rebuilding bet info after the balance moves keeps the super bets in line with what
            // the player can now afford. The SHOP_CREDITS tag also makes the rebuild refresh the
            // level engine buttons.
            RefreshBetInfo(false, currencyDispatcher);

            // A zero change is tracked neither as earned nor as spent.
            if (valueChange > 0)
            {
                AnalyticsWrapper.TrackEarnVirtualCurrency("credits", valueChange, currencyDispatcher);
            }

            if (valueChange < 0)
            {
                AnalyticsWrapper.TrackSpendVirtualCurrency("credits", valueChange, currencyDispatcher);
            }
        }

        public static long GetSoftCurrency()
        {
            return UserModel.Instance.UserProfileVo.SoftCurrency;
        }

        public static int GetPlayerSession()
        {
            return UserModel.Instance.UserProfileVo.SessionCounter;
        }

        /// <summary>
        /// Fills BetInfo for the slot open in LevelScreenView, or for "default" when there is no
        /// level screen or slot definition. With onInit the full bet list is reloaded for that
        /// slot. Otherwise the cached list is kept unless it is null or empty, so a change of slot
        /// only takes effect on an init refresh.
        /// </summary>
        public static void RefreshBetInfo(bool onInit = false, string currencyDispatcher = "DEFAULT")
        {
            var slotDefinitionId = "default";
            if (!LevelScreenView.Instance.IsNullOrDestroyed() && !LevelScreenView.Instance._CurrentSlotsDefinition.IsNullOrDestroyed())
            {
                slotDefinitionId = LevelScreenView.Instance._CurrentSlotsDefinition._SlotId;
            }
            if (onInit)
            {
                ProfileHelper.BetInfo.SlotDefinitionId = slotDefinitionId;
                ProfileHelper.BetInfo.BetListAll = GetBetList(slotDefinitionId);
            }
            else
            {
                if (ProfileHelper.BetInfo.BetListAll.IsNullOrDestroyed() || ProfileHelper.BetInfo.BetListAll.Count <= 0)
                {
                    ProfileHelper.BetInfo.BetListAll = GetBetList(slotDefinitionId);
                }
            }

            // Min and max come from the last bet config whose level the player has reached. Both
            // values must be present in BetListAll, because BetListByLevel is cut out by their
            // indices.
            ProfileHelper.BetInfo.MinBet = GetMinBetByPlayerLevel(GetPlayerLevel(), slotDefinitionId);
            ProfileHelper.BetInfo.MaxBet = GetMaxBetByPlayerLevel(GetPlayerLevel(), slotDefinitionId);
            // Takes the inclusive slice between the two indices. With BetListAll
            // [50,100,250,500,1000], MinBet 100 and MaxBet 500, the indices 1 and 3 give a count
            // of 3 and the list [100,250,500].
            ProfileHelper.BetInfo.BetListByLevel = ProfileHelper.BetInfo.BetListAll.GetRange(ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MinBet), ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MaxBet) - ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MinBet) + 1);

            ProfileHelper.BetInfo.BetListSuperBet = new List<long>();
            // Super bets open only from level 20, and only when the balance covers MaxBet at least
            // ten times. The division is done on longs, so a balance of 4999 against MaxBet 500
            // gives 9 and fails.
            if (ProfileHelper.GetPlayerLevel() >= 20f && ProfileHelper.GetSoftCurrency() / ProfileHelper.BetInfo.MaxBet >= 10f)
            {
                // Walks up from MaxBet and skips bets already in the level range. Each higher bet
                // that the balance covers ten times is added; the first bet it does not cover is
                // added as well, and the walk stops. With balance 6000 and bets 600 and 1000 above
                // MaxBet: 6000/600 = 10 adds 600, then 6000/1000 = 6 adds 1000 and stops.
                for (int i = ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MaxBet); i < ProfileHelper.BetInfo.BetListAll.Count; i++)
                {
                    var bet = ProfileHelper.BetInfo.BetListAll[i];
                    if (ProfileHelper.BetInfo.BetListByLevel.IndexOf(bet) == -1)
                    {
                        if (ProfileHelper.GetSoftCurrency() / bet >= 10f)
                        {
                            ProfileHelper.BetInfo.BetListSuperBet.Add(bet);
                        }
                        else
                        {
                            ProfileHelper.BetInfo.BetListSuperBet.Add(bet);
                            break;
                        }
                    }
                }
            }

            // Falls back to MaxBet when no super bet qualifies. Super bets sit after MaxBet in the
            // sorted list, so MaxSuperBet never drops below MaxBet.
            ProfileHelper.BetInfo.MaxSuperBet = BetInfo.MaxBet;
            if (ProfileHelper.BetInfo.BetListSuperBet.Count > 0)
            {
                ProfileHelper.BetInfo.MaxSuperBet = ProfileHelper.BetInfo.BetListSuperBet[ProfileHelper.BetInfo.BetListSuperBet.Count - 1];
            }

            // refresh bet in levelEngine
            if (!LevelEngine.Instance.IsNullOrDestroyed())
            {
                // Only a shop credit change refreshes the level engine buttons here; other
                // dispatcher tags leave them alone.
                if (currencyDispatcher == "SHOP_CREDITS")
                {
                    LevelEngine.Instance.RefreshButtons();
                }
            }
        }

        /// <summary>
        /// Collects each distinct MinBet and MaxBet from the slot's bet configs into one ascending
        /// list: configs (50,100) and (100,500) give [50,100,500]. With no configs it falls back to
        /// the single bet 50, which matches the fallback of the min and max lookups.
        /// </summary>
        public static List<long> GetBetList(string slotDefinitionId)
        {
            //min bet pole
            List<long> betList = new List<long>();

            var betsConfigVo = AllDefinitions.GetBetsConfigList(slotDefinitionId);
            foreach (var vo in betsConfigVo)
            {
                if (!betList.Contains(vo.MinBet))
                {
                    betList.Add(vo.MinBet);
                }

                if (!betList.Contains(vo.MaxBet))
                {
                    betList.Add(vo.MaxBet);
                }
            }

            if (betList.Count <= 0)
            {
                betList.Add(50);
            }
            betList.Sort();
            return betList;
        }

        public static int GetPlayerLevel()
        {
            return UserModel.Instance.UserProfileVo.PlayerLevel;
        }

        /// <summary>
        /// The experience earned equals the bet itself, so a bet of 250 gives 250 experience.
        /// </summary>
        public static long GetRewardExperienceByBet(long bet)
        {
            long expPoints = bet;
            return expPoints;
        }

        /// <summary>
        /// Levels above MAX_PLAYER_LEVEL_DEFINED reuse the requirement of that top level.
        /// NEW_ECONOMY only chooses which set of four constants feeds the same curve and override
        /// step.
        /// </summary>
        public static long GetExperienceNeedForNextLevel(int currentPlayerLevel)
        {
            if (AllDefinitions.NEW_ECONOMY)
            {
                if (currentPlayerLevel > AllDefinitions.MAX_PLAYER_LEVEL_DEFINED)
                {
                    currentPlayerLevel = AllDefinitions.MAX_PLAYER_LEVEL_DEFINED;
                }

                var EXP_OFFSETx = AllDefinitions.EXP_OFFSET_TEST;
                var EXP_BASEx = AllDefinitions.EXP_BASE_TEST;
                var EXP_POINTx = AllDefinitions.EXP_POINT_TEST;
                var LEVEL_POINTx = AllDefinitions.LEVEL_POINT_TEST;

                // The curve is offset + (point - offset) * base^log10(level / levelPoint). When
                // level equals LEVEL_POINT the logarithm is 0, the power is 1 and the result is
                // exactly EXP_POINT. The cast truncates the double toward zero.
                var exprienceToNextLevel = (long)(EXP_OFFSETx + (EXP_POINTx - EXP_OFFSETx) * Math.Pow(EXP_BASEx, Math.Log((double)currentPlayerLevel / LEVEL_POINTx, 10)));
                List<LevelExpDefinition> LevelExperienceOverrideList = AllDefinitions.GetLevelExperienceOverrideList();
                // An override entry for the clamped level replaces the curve value. If several
                // entries share that level, the last one wins.
                foreach (var vo in LevelExperienceOverrideList)
                {
                    if (vo.Level == currentPlayerLevel)
                    {
                        exprienceToNextLevel = vo.ExperienceNeeded;
                    }
                }

                return exprienceToNextLevel;
            }
            else
            {
                if (currentPlayerLevel > AllDefinitions.MAX_PLAYER_LEVEL_DEFINED)
                {
                    currentPlayerLevel = AllDefinitions.MAX_PLAYER_LEVEL_DEFINED;
                }

                // Uses the same clamp, curve and overrides as the new-economy branch, fed by the
                // standard constants.
                var EXP_OFFSETx = AllDefinitions.EXP_OFFSET;
                var EXP_BASEx = AllDefinitions.EXP_BASE;
                var EXP_POINTx = AllDefinitions.EXP_POINT;
                var LEVEL_POINTx = AllDefinitions.LEVEL_POINT;

                var exprienceToNextLevel = (long)(EXP_OFFSETx + (EXP_POINTx - EXP_OFFSETx) * Math.Pow(EXP_BASEx, Math.Log((double)currentPlayerLevel / LEVEL_POINTx, 10)));
                List<LevelExpDefinition> LevelExperienceOverrideList = AllDefinitions.GetLevelExperienceOverrideList();
                foreach (var vo in LevelExperienceOverrideList)
                {
                    if (vo.Level == currentPlayerLevel)
                    {
                        exprienceToNextLevel = vo.ExperienceNeeded;
                    }
                }
                return exprienceToNextLevel;
            }
        }

        /// <summary>
        /// Returns the share of the current level's requirement already gained, e.g. 300 of 1200
        /// gives 0.25. It relies on RecountLevelUp carrying leftover experience into the next
        /// level.
        /// </summary>
        public static float GetLevelProgress()
        {
            return (float)UserModel.Instance.UserProfileVo.ExperienceCurrentLevel
                    /
                    (float)GetExperienceNeedForNextLevel(GetPlayerLevel());
        }

        /// <summary>
        /// Adds to both the lifetime total and the within-level counter and saves. RecountLevelUp
        /// then consumes the level counter and uses the amount passed here to decide whether the
        /// level-up is quiet.
        /// </summary>
        public static void AddExperience(long experience, string levelId)
        {
            UserModel.Instance.UserProfileVo.ExperienceTotal += experience;
            UserModel.Instance.UserProfileVo.ExperienceCurrentLevel += experience;

            UserModel.Instance.UserProfileVo.Save();

            RecountLevelUp(experience);
        }

        /// <summary>
        /// Turns accumulated level experience into level-ups and reward credits. The
        /// profile-changed signal is sent whether or not a level was gained.
        /// </summary>
        private static void RecountLevelUp(long lastExperience)
        {
            var experienceForLevelup = GetExperienceNeedForNextLevel(GetPlayerLevel());
            bool levelUp = UserModel.Instance.UserProfileVo.ExperienceCurrentLevel >= experienceForLevelup;
            // Integer division of the requirement by the last gain estimates how many such gains
            // the level needs. For example, a requirement of 1000 and a gain of 300 give 3, which
            // counts as quiet when LEVEL_UP_QUIET_MIN_SPINS is above 3. This value and the flag
            // below are fixed before the loop, from the level the player had before this gain.
            bool isQuietLvlUp = experienceForLevelup / lastExperience < AllDefinitions.LEVEL_UP_QUIET_MIN_SPINS; //if the next level is so close, there is no reason to show full lvl up popup
            // True when the previous level-up info holds no levels, as with the default LevelUpVo
            // that exists before any level-up.
            bool firstLvlUpAfterPurchase = LastLevelUpInfo.Levels.Count <= 0;
            if (levelUp)
            {
                // The loop subtracts each requirement and raises the level until the rest no
                // longer reaches the next requirement. Starting at level 4 with 2500 experience
                // and requirements of 1000, 1200 and 1500, the player reaches level 6, keeps 300,
                // and lvlList is [5,6].
                List<int> lvlList = new List<int>();
                long rewards = 0;
                // we may quickly skip multiple player levels with high bet/exp gain
                while (UserModel.Instance.UserProfileVo.ExperienceCurrentLevel >= experienceForLevelup)
                {
                    //level up
                    UserModel.Instance.UserProfileVo.ExperienceCurrentLevel -= experienceForLevelup;
                    UserModel.Instance.UserProfileVo.PlayerLevel++;
                    // Each reached level is listed and its reward is added, so skipping several
                    // levels in one gain pays the reward of every level.
                    lvlList.Add(UserModel.Instance.UserProfileVo.PlayerLevel);

                    // next level EXP needed
                    experienceForLevelup = GetExperienceNeedForNextLevel(GetPlayerLevel());

                    // add rewards
                    rewards += GetLevelUpRewardByPlayerLevel(UserModel.Instance.UserProfileVo.PlayerLevel);
                }

                //prepare vo
                LastLevelUpInfo = new LevelUpVo(true, lvlList, rewards, isQuietLvlUp, firstLvlUpAfterPurchase);

                // save level and level up signal
                UserModel.Instance.UserProfileVo.Save();
            }

            SIGNAL_USER_PROFILE_CHANGED.Dispatch();
        }

        /// <summary>
        /// Raises the spin counts for the slot and for the session, and counts down the
        /// post-purchase spin window set by ProcessValidPurchase, stopping at zero.
        /// </summary>
        public static void ReportSpin(string slotId)
        {
            // Returns the live entry from the profile list, creating it when missing, so the Save
            // below persists the increment.
            SlotsStatsVO slotStats = GetSlotsStats(slotId);
            slotStats.Spins++;
            _SessionTotalSpins++;
            if (UserModel.Instance.UserProfileVo.SpinsAfterPurchaseCounter > 0)
            {
                UserModel.Instance.UserProfileVo.SpinsAfterPurchaseCounter--;
            }

            UserModel.Instance.UserProfileVo.Save();
        }

        /// <summary>
        /// Sums the saved per-slot counts, so unlike GetTotalSpinsOnSession it also covers earlier
        /// sessions.
        /// </summary>
        public static long GetTotalSpins()
        {
            long total = 0;
            for (int i = 0; i < UserModel.Instance.UserProfileVo.SlotsStats.Count; i++)
            {
                total = total + UserModel.Instance.UserProfileVo.SlotsStats[i].Spins;
            }
            return total;
        }

        public static long GetTotalSpinsOnSession()
        {
            return _SessionTotalSpins;
        }

        /// <summary>
        /// Looks the entry up by SlotId. A missing slot gets a fresh entry that is added to the
        /// profile and saved at once, so later calls with the same id reuse that object.
        /// </summary>
        public static SlotsStatsVO GetSlotsStats(string slotId)
        {
            SlotsStatsVO slotStats = UserModel.Instance.UserProfileVo.SlotsStats.Find(x => x.SlotId == slotId);
            if (slotStats == null)
            {
                slotStats = new SlotsStatsVO();
                slotStats.SlotId = slotId;
                UserModel.Instance.UserProfileVo.SlotsStats.Add(slotStats);
                UserModel.Instance.UserProfileVo.Save();
            }

            return slotStats;
        }

        /// <summary>
        /// Picks the last config whose Level is at or below playerLevel; if none is reached, index
        /// 0 is used. Configs at levels 1, 10 and 30 with player level 12 select index 1. With no
        /// configs at all the result is 50.
        /// </summary>
        public static long GetMaxBetByPlayerLevel(int playerLevel, string slotDefinitionId = "default")
        {
            var betsConfigList = AllDefinitions.GetBetsConfigList(slotDefinitionId);
            if (betsConfigList.Any())
            {
                var j = 0;
                for (int i = 0; i < betsConfigList.Count; i++)
                {
                    if (betsConfigList[i].Level <= playerLevel)
                    {
                        j = i;
                    }
                }

                return betsConfigList[j].MaxBet;
            }
            return 50;
        }

        /// <summary>
        /// Uses the same selection as GetMaxBetByPlayerLevel but returns MinBet, so both limits
        /// come from the same config entry.
        /// </summary>
        public static long GetMinBetByPlayerLevel(int playerLevel, string slotDefinitionId = "default")
        {
            var betsConfigList = AllDefinitions.GetBetsConfigList(slotDefinitionId);
            if (betsConfigList.Any())
            {
                var j = 0;
                for (int i = 0; i < betsConfigList.Count; i++)
                {
                    if (betsConfigList[i].Level <= playerLevel)
                    {
                        j = i;
                    }
                }

                return betsConfigList[j].MinBet;
            }

            return 50;
        }

        /// <summary>
        /// Reward credits for reaching a level are read from the level-up income intervals.
        /// </summary>
        static long GetLevelUpRewardByPlayerLevel(int playerLevel)
        {
            return LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(playerLevel, AllDefinitions.GetIncomeLevelUpProgressIntervals());
        }

        /// <summary>
        /// Rebuilds BetInfo with an init refresh, then clamps the saved bet. A bet above
        /// MaxSuperBet drops to it, a bet below MinBet rises to it, and a value missing from the
        /// bet list is replaced by MaxBet. With bets [50,100,250,500], limits 100 to 500 and a
        /// saved bet of 2000, the result is 500. The result is written back and saved.
        /// </summary>
        public static long GetLastUsedBet(string slotDefinitionId)
        {
            RefreshBetInfo(true);
            var list = ProfileHelper.BetInfo.BetListAll;
            var currentBet = GameModel.Instance._GameStateVo.CurrentSelectedBet;
            var maxBet = ProfileHelper.BetInfo.MaxBet;
            var maxSuperBet = ProfileHelper.BetInfo.MaxSuperBet;
            var minBet = ProfileHelper.BetInfo.MinBet;

            if (currentBet > maxSuperBet)
            {
                currentBet = maxSuperBet;
            }

            if (currentBet < minBet)
            {
                currentBet = minBet;
            }

            if (!list.Contains(currentBet))
            {
                currentBet = maxBet;
            }

            GameModel.Instance._GameStateVo.CurrentSelectedBet = currentBet;
            GameModel.Instance.Save(false);
            return currentBet;
        }

        #endregion

        #region purchases

        /// <summary>
        /// Works out the credits a product grants. Best-deal products grant their PercBonus share
        /// of the highest balance ever reached, and piggy products grant the piggy contents; both
        /// are returned unrounded. The other listed categories scale their level interval value by
        /// BaseValue and, unless only the base is requested, by 1 + PercBonus, then round to three
        /// significant digits. Unknown products or categories give 0.
        /// </summary>
        public static long GetCreditsValueByGameProductId(string gameProductId, bool getOnlyBaseIntervalValue = false)

        {
            long result = 0;
            var playerLevel = GetPlayerLevel();
            var gameProduct = GetGameProductById(gameProductId);
            if (!gameProduct.IsNullOrDestroyed())
            {
                List<LevelProgressIntervalVo> levelProgressInterval;
                switch (gameProduct.CategoryId)
                {
                    case "CATEGORY_SHOP": levelProgressInterval = (AllDefinitions.GetShopProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_SPECIAL": levelProgressInterval = (AllDefinitions.GetDealOfFunProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_SPECIAL_BIG": levelProgressInterval = (AllDefinitions.GetDealOfFunProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_3_OPTION": levelProgressInterval = (AllDefinitions.GetOfferProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_BALLANCE": levelProgressInterval = (AllDefinitions.GetOfferProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_DEAL_OF_FUN": levelProgressInterval = (AllDefinitions.GetDealOfFunProgressIntervals());
                        break;
                    case "CATEGORY_OFFER_BEST_DEAL":
                        result = (long)(UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved * gameProduct.PercBonus);
                        return result;
                    case "CATEGORY_PIGGY":
                        result = PiggyBankHelper.GetCreditsInPiggy();
                        return result;
                    default: levelProgressInterval = null;
                        break;
                }

                if (!levelProgressInterval.IsNullOrDestroyed())
                {
                    if (getOnlyBaseIntervalValue)
                    {
                        result = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(playerLevel, levelProgressInterval) * gameProduct.BaseValue;
                        result = (long)MathHelper.RoundToSignificantDigits(result, 3);
                    }
                    else
                    {
                        // For example, an interval value of 1000, BaseValue 12 and PercBonus 0.25
                        // give 1000 * 12 * 1.25 = 15000 before rounding.
                        result = (long)(LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(playerLevel, levelProgressInterval) * gameProduct.BaseValue * (1 + gameProduct.PercBonus));
                        result = (long)MathHelper.RoundToSignificantDigits(result, 3);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the store's localised price when a store product is attached and the game is not
        /// running in the editor. Otherwise it formats BasePriceDynamic with a dollar sign and two
        /// decimals in invariant culture, so 4.99 becomes "$4.99". A missing game product or
        /// purchase product gives an empty string and is reported through TrackException.
        /// </summary>
        public static string GetLocalizedPriceStringByGameProcutId(string gameProductId)
        {
            string result = string.Empty;
            var gameProduct = GetGameProductById(gameProductId);
            if (!gameProduct.IsNullOrDestroyed())
            {
                var purchaseProduct = PurchaseScript.Instance.ProductFactory.GetPurchaseProductById(gameProduct.PurchaseProductId);

                if (purchaseProduct != null)
                {
                    if (purchaseProduct.StoreProduct != null && !Application.isEditor)
                    {
                        result = purchaseProduct.StoreProduct.metadata.localizedPriceString;
                    }
                    else
                    {
                        result = "$" + purchaseProduct.BasePriceDynamic.ToString("F", CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    AnalyticsWrapper.TrackException("ProfileHelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + gameProductId + " - purchaseProduct je null ");
                }
            }
            else
            {
                AnalyticsWrapper.TrackException("ProfileHelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + gameProductId + " - gameProduct je null ");
            }

            return result;
        }

        /// <summary>
        /// Uses the same lookup and fallback as the regular price, but through the product's
        /// SaleProductId.
        /// </summary>
        public static string GetLocalizedSalePriceStringByGameProcutId(string gameProductId)
        {
            string result = string.Empty;
            var gameProduct = GetGameProductById(gameProductId);
            if (!gameProduct.IsNullOrDestroyed())
            {
                var purchaseProduct = PurchaseScript.Instance.ProductFactory.GetPurchaseProductById(gameProduct.SaleProductId);

                if (purchaseProduct != null)
                {
                    if (purchaseProduct.StoreProduct != null && !Application.isEditor)
                    {
                        result = purchaseProduct.StoreProduct.metadata.localizedPriceString;
                    }
                    else
                    {
                        result = "$" + purchaseProduct.BasePriceDynamic.ToString("F", CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    AnalyticsWrapper.TrackException("ProfileHelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + gameProductId + " - purchaseProduct je null ");
                }
            }
            else
            {
                AnalyticsWrapper.TrackException("ProfileHelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: " + gameProductId + " - gameProduct je null ");
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when either the game product or its purchase product is missing. The value
        /// becomes the price stored on each bought-product record.
        /// </summary>
        public static double GetBasePriceDynamicByGameProductId(string gameProductId)
        {
            PurchaseProductVo purchaseProduct = null;
            var gameProduct = GetGameProductById(gameProductId);
            double basePrice = 0;
            if (!gameProduct.IsNullOrDestroyed())
            {
                purchaseProduct = PurchaseScript.Instance.ProductFactory.GetPurchaseProductById(gameProduct.PurchaseProductId);
                if (!purchaseProduct.IsNullOrDestroyed())
                {
                    basePrice = purchaseProduct.BasePriceDynamic;
                }
            }

            return basePrice;
        }

        /// <summary>
        /// Changes no profile state; it only reports the failure to the callback, if one is given.
        /// </summary>
        public static void ProcessFailedPurchase(GameProductVo gameProduct, Action<string, bool> callback = null, object customData = null)
        {
            if (callback != null) callback(gameProduct.GameProductId, false);
        }

        /// <summary>
        /// Applies a completed purchase: it works out the credits, grants them or breaks the piggy,
        /// records the bought product, resets the purchase counters, tracks the payment, updates
        /// the purchase tier, then calls back and sends the signal.
        /// </summary>
        public static void ProcessValidPurchase(GameProductVo gameProduct, Action<string, bool> callback = null, string purchaseToken = "")
        {
            // Read before any credits are added, so analytics receives the balance the player had
            // before this purchase.
            var previousCreditsBalance = GetSoftCurrency();
            long creditsValueByGameProductId = GetCreditsValueByGameProductId(gameProduct.GameProductId);
            if (gameProduct.CategoryId == "CATEGORY_SHOP")
            {
                creditsValueByGameProductId = GetCreditsValueByGameProductId(gameProduct.GameProductId);
            }

            // Deal-of-fun and respin purchases grant no credits here. A zero value also skips the
            // reward popup and the AddSoftCurrency call below.
            if (gameProduct.CategoryId == "CATEGORY_OFFER_DEAL_OF_FUN")
            {
                creditsValueByGameProductId = 0;
            }

            if (gameProduct.CategoryId == "CATEGORY_RESPIN")
            {
                creditsValueByGameProductId = 0;
            }
            // The piggy value goes only to BreakPiggy; the condition below keeps it out of
            // AddSoftCurrency.
            if (gameProduct.CategoryId == "CATEGORY_PIGGY")
            {
                PiggyBankHelper.BreakPiggy(creditsValueByGameProductId);
            }
            // credits se prelevglu v metode BreakPiggy, v piggy banke je j kompenzovane
            if ((creditsValueByGameProductId > 0) && gameProduct.CategoryId != "CATEGORY_PIGGY")

            {
                // The popup is shown before the credits are added. The SHOP_CREDITS tag makes the
                // bet refresh inside AddSoftCurrency also refresh the level engine buttons.
                ScreenHolder.Instance.ShowScreen("PurchaseRewardPopup", creditsValueByGameProductId);
                AddSoftCurrency(creditsValueByGameProductId, "SHOP_CREDITS");
            }

            // create BoughtGameProductVO
            var purchaseProductVo = PurchaseScript.Instance.ProductFactory.GetPurchaseProductById(gameProduct.PurchaseProductId);
            // The record stores the impression counter at the time of purchase.
            // RefreshPurchaseTier and AddImpressionBuySomething measure how recent purchases are
            // against it.
            BoughtGameProductVO boughtGameProductVO = new BoughtGameProductVO(gameProduct.GameProductId, gameProduct.CategoryId, gameProduct.PurchaseProductId, GetBasePriceDynamicByGameProductId(gameProduct.GameProductId), gameProduct.PurchaseTier, TimeManager.Instance.GetCurrentTime(), UserModel.Instance.UserProfileVo.SessionCounter, creditsValueByGameProductId, UserModel.Instance.UserProfileVo.ImpressionBuySomethingCounter);

            UserModel.Instance.UserProfileVo.ProductsOwnedList.Add(boughtGameProductVO);
            // Restarts the countdown that AddImpressionBuySomething uses before lowering the tier,
            // and the spin window that ReportSpin counts down.
            UserModel.Instance.UserProfileVo.ImpressionsToDecreasePurchaseTier = AllDefinitions.IMPRESSSIONS_PURCHASE_TIER_DECREASE;
            UserModel.Instance.UserProfileVo.SpinsAfterPurchaseCounter = AllDefinitions.LOOSE_BRAIN_OFF_SPINS_AFTER_PURCHASE;
            UserModel.Instance.UserProfileVo.Save();

            //Track purchase:
            AnalyticsWrapper.TrackRealPayment("GooglePlay", purchaseToken, gameProduct.PurchaseProductId, gameProduct.GameProductId,
                purchaseProductVo.StoreProduct.metadata.isoCurrencyCode, (double)purchaseProductVo.StoreProduct.metadata.localizedPrice, boughtGameProductVO.BasePrice, previousCreditsBalance);

            // Runs after the bought product was appended, so this purchase's record is already in
            // the list that the recent-purchase count inside reads.
            RefreshPurchaseTier(gameProduct);

            // callback
            if (callback != null) callback(gameProduct.GameProductId, true);

            SIGNAL_PURCHASE_SUCCESS.Dispatch();
        }

        /// <summary>
        /// The daily bonus is one and a half times the basic hourly credits at the current level:
        /// 1000 hourly gives 1500.
        /// </summary>
        public static long GetIncomecDailyBonussBasic()
        {
            return (long)(GetIncomecHourlyCreditsBasic() * 1.5f);
        }

        /// <summary>
        /// A level of 0 or below means the current player level. The interval value is scaled by
        /// the basic hourly percentage and truncated, e.g. 10000 at 0.1 gives 1000.
        /// </summary>
        public static long GetIncomecHourlyCreditsBasic(int playerLevel = 0)
        {
            long result = 0;
            var playerLevelx = playerLevel;
            if (playerLevelx <= 0)
            {
                playerLevelx = GetPlayerLevel();
            }

            var list = AllDefinitions.GetIncomeHourlyProgressIntervals();
            result = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(playerLevelx, list);
            result = (long)(result * AllDefinitions.GetIncomeHourlyPercBasic());
            return result;
        }

        /// <summary>
        /// The wheel base is the hourly interval value minus four basic hourly payouts: 10000 with
        /// a 0.1 share gives 10000 - 4 * 1000 = 6000.
        /// </summary>
        private static long GetIncomeCreditsLuckyWeheelBase()
        {
            long result = 0;
            var playerLevel = GetPlayerLevel();
            result = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(playerLevel, AllDefinitions.GetIncomeHourlyProgressIntervals());
            result = result - 4 * (long)(result * AllDefinitions.GetIncomeHourlyPercBasic());

            return result;
        }

        /// <summary>
        /// The set of wheel definitions depends on the profile's SpinCollected value. The chosen
        /// entry's multiplier scales the wheel base, rounded to two significant digits. An unknown
        /// id gives 0 and is reported.
        /// </summary>
        public static long GetIncomeCreditsLuckyWheelById(int id)
        {
            long result = 0;
            // get collect value from definition
            var luckyWheelDefinitionList = AllDefinitions.GetLuckyWheelDefinitionList(UserModel.Instance.UserProfileVo.SpinCollected);
            var luckyWheelDefinition = luckyWheelDefinitionList.Find(x => x._Id == id);
            if (luckyWheelDefinition != null)
            {
                result = (long)MathHelper.RoundToSignificantDigits(luckyWheelDefinition._BaseCreditsMultiplicator * GetIncomeCreditsLuckyWeheelBase(), 2);
            }
            else
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: selected id: " + id + "nemam definiciu kolesa");
            }

            return result;
        }

        /// <summary>
        /// Scales the credits of the current deal-of-fun product by the wheel entry's multiplier
        /// and rounds to two significant digits. GetActualDealOfFunProducts returns at most one
        /// product, so index 0 is the product on offer. A missing wheel entry or product gives 0
        /// and is reported.
        /// </summary>
        public static long GetIncomeCreditsDealOfFunById(int id)
        {
            long result = 0;
            // get collect value from definition
            var wheelDefinition = AllDefinitions.GetWheelDealOfFunDefinitionList().Find(x => x._Id == id);
            var listProduct = GetActualDealOfFunProducts();
            if ((wheelDefinition != null) && listProduct.Count > 0)
            {
                result = GetCreditsValueByGameProductId(listProduct[0].GameProductId);
                result = (long)(result * wheelDefinition._BaseCreditsMultiplicator);
                result = (long)MathHelper.RoundToSignificantDigits(result, 2);
            }
            else
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: selected id: " + id + "nemam definiciu kolesa alebo produktov deal odf fun");
            }

            return result;
        }

        /// <summary>
        /// Returns null when no product has the id; callers check the result with
        /// IsNullOrDestroyed.
        /// </summary>
        public static GameProductVo GetGameProductById(string gameProductId)
        {
            return AllDefinitions.GetAllGameProducts().FirstOrDefault(x => x.GameProductId == gameProductId);
        }

        /// <summary>
        /// Returns the shop products sorted by ascending PurchaseTier. A list of fewer than five is
        /// still returned after the shortfall is reported.
        /// </summary>
        public static List<GameProductVo> GetActualShopProductList()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_SHOP");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });

            if (list.Count < 5)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Shop prodktuov musi byt zadefinovanych aspon 5 aby to spravne fungovalo");
                return list;
            }

            return list;
        }

        /// <summary>
        /// Works like the shop list for three-option offers and reports when fewer than three
        /// exist.
        /// </summary>
        public static List<GameProductVo> GetActualOffer3OptionsProductList()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_OFFER_3_OPTION");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });
            if (list.Count < 3)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Offere 3 moznosti musia byt zadefinovane aspon 3 aby to spravne fungovalo");
                return list;
            }

            return list;
        }

        /// <summary>
        /// Works the same way for balance offers and reports when fewer than two exist.
        /// </summary>
        public static List<GameProductVo> GetActualOfferBallanceProductList()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_OFFER_BALLANCE");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });
            if (list.Count < 2)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error: Ballance offre musia byt zadefinovane aspon 2 aby to spravne fungovalo");
                return list;
            }

            return list;
        }

        /// <summary>
        /// Returns one special offer matched to the player's purchase tier. When none is defined,
        /// it reports this and returns the empty list.
        /// </summary>
        public static List<GameProductVo> GetActualSpecialOfferProducts()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_OFFER_SPECIAL");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });

            if (list.Count <= 0)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:Offer musi byt zadefinovany aspon 1 aby to spravne fungoval");
                return list;
            }

            var playerPurchaseTierMultiplied = UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
            // The target tier is the player's tier times the multiplier plus the addend, truncated
            // to int.
            playerPurchaseTierMultiplied = (int)(playerPurchaseTierMultiplied * AllDefinitions.PURCHASE_TIER_MULTIPLIER_SPECIAL_OFFER + AllDefinitions.PURCHASE_TIER_ADD_SPECIAL_OFFER);
            var lastIndex = list.Count - 1;
            // Scanning down the ascending list keeps the lowest index whose tier reaches the
            // target, which is the cheapest qualifying product. If none reaches it, the
            // highest-tier product stays selected. Tiers [1,2,4,6] pick tier 4 for a target of 3
            // and tier 6 for a target of 7.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].PurchaseTier >= playerPurchaseTierMultiplied)
                {
                    lastIndex = i;
                }
            }

            list = list.GetRange(lastIndex, 1);

            return list;
        }

        /// <summary>
        /// Uses the same selection as GetActualSpecialOfferProducts, with the big-offer multiplier
        /// and addend.
        /// </summary>
        public static List<GameProductVo> GetActualSpecialOfferBigProducts()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_OFFER_SPECIAL_BIG");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });

            if (list.Count <= 0)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:Offer musi byt zadefinovany aspon 1 aby to spravne fungoval");
                return list;
            }

            var playerPurchaseTierMultiplied = UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
            playerPurchaseTierMultiplied = (int)(playerPurchaseTierMultiplied * AllDefinitions.PURCHASE_TIER_MULTIPLIER_SPECIAL_OFFER_BIG + AllDefinitions.PURCHASE_TIER_ADD_SPECIAL_OFFER_BIG);
            var lastIndex = list.Count - 1;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].PurchaseTier >= playerPurchaseTierMultiplied)
                {
                    lastIndex = i;
                }
            }

            list = list.GetRange(lastIndex, 1);

            return list;
        }

        /// <summary>
        /// Uses the same selection again with the deal-of-fun constants. Its single result also
        /// prices GetIncomeCreditsDealOfFunById.
        /// </summary>
        public static List<GameProductVo> GetActualDealOfFunProducts()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_OFFER_DEAL_OF_FUN");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });

            if (list.Count <= 0)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:Offer musi byt zadefinovany aspon 1 aby to spravne fungoval");
                return list;
            }

            var playerPurchaseTierMultiplied = UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
            playerPurchaseTierMultiplied = (int)(playerPurchaseTierMultiplied * AllDefinitions.PURCHASE_TIER_MULTIPLIER_DEAL_OF_FUN + AllDefinitions.PURCHASE_TIER_ADD_DEAL_OF_FUN);
            var lastIndex = list.Count - 1;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].PurchaseTier >= playerPurchaseTierMultiplied)
                {
                    lastIndex = i;
                }
            }

            list = list.GetRange(lastIndex, 1);

            return list;
        }

        /// <summary>
        /// Chooses a best-deal product by comparing the player's peak balance with a credit limit
        /// that depends on level. Returns an empty list when no definition range matches or the
        /// matched product is missing.
        /// </summary>
        public static List<GameProductVo> GetActualOfferBestDealProducts()
        {
            var selectedGameProducts = new List<GameProductVo>();

            //get produktId
            var creditAchieved = UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved;
            var creditLimit = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(GetPlayerLevel(), AllDefinitions.GeBestDealCreditsLimitIntervals());
            var list = AllDefinitions.GetBestDealDefinitions();
            string gameProductSelectedId = null;
            foreach (var definition in list)
            {
                // Each definition covers limit * MultiplierMin to limit * MultiplierMax, both ends
                // included. With a limit of 10000 and multipliers 0.5 and 2, peaks from 5000 to
                // 20000 match. When ranges overlap, the last matching definition wins.
                var multiplierMin = (long)(creditLimit * definition.MultiplierMin);
                var multiplierMax = (long)(creditLimit * definition.MultiplierMax);
                if (creditAchieved >= multiplierMin && creditAchieved <= multiplierMax)
                {
                    gameProductSelectedId = definition.GameProductId;
                }
            }

            if (!gameProductSelectedId.IsNullOrDestroyed())
            {
                var selectedGameProduct = GetGameProductById(gameProductSelectedId);
                if (!selectedGameProduct.IsNullOrDestroyed())
                {
                    selectedGameProducts.Add(selectedGameProduct);
                }
                else
                {
                    AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "selectedGameProduct.IsNullOrDestroyed() gameProductSelectedId: " + gameProductSelectedId);
                }
            }

            return selectedGameProducts;
        }

        /// <summary>
        /// Picks one piggy product by purchase tier, as the special offers do, but the target tier
        /// is capped at one above the highest piggy tier bought so far.
        /// </summary>
        public static List<GameProductVo> GetActualPiggyProducts()
        {
            var list = AllDefinitions.GetAllGameProducts().FindAll(x => x.CategoryId == "CATEGORY_PIGGY");
            list.Sort(delegate (GameProductVo x, GameProductVo y)
            {
                return x.PurchaseTier.CompareTo(y.PurchaseTier);
            });

            if (list.Count <= 0)
            {
                AnalyticsWrapper.TrackException("Profilehelper/" + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:Piggy product  ProductCategoryIds.CATEGORY_PIGGY musi byt zadefinovany aspon 1 aby to spravne fungovalo");
                return list;
            }

            int playerPurchaseTierMultiplied = UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
            playerPurchaseTierMultiplied = (int)(playerPurchaseTierMultiplied * AllDefinitions.PURCHASE_TIER_MULTIPLIER_PIGGY + AllDefinitions.PURCHASE_TIER_ADD_PIGGY);

            // The baseline is the lowest piggy tier, raised to the highest tier among the piggy
            // purchases the player owns.
            int lastPiggyPurchaseTier = list[0].PurchaseTier;
            foreach (var vo in UserModel.Instance.UserProfileVo.ProductsOwnedList)
            {
                if (vo.CategoryId == "CATEGORY_PIGGY" && vo.PurchaseTier > lastPiggyPurchaseTier)
                {
                    lastPiggyPurchaseTier = vo.PurchaseTier;
                }
            }

            // Caps the target: a player target of 8 with a highest owned piggy tier of 3 becomes
            // 4, so piggy offers climb one tier per piggy purchase.
            playerPurchaseTierMultiplied = Mathf.Min(playerPurchaseTierMultiplied, lastPiggyPurchaseTier + 1);

            var lastIndex = list.Count - 1;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].PurchaseTier >= playerPurchaseTierMultiplied)
                {
                    lastIndex = i;
                }
            }

            list = list.GetRange(lastIndex, 1);

            return list;
        }

        /// <summary>
        /// Moves the stored purchase tier after a purchase. Respin purchases leave it untouched.
        /// </summary>
        private static void RefreshPurchaseTier(GameProductVo gameProduct)
        {
            if (gameProduct.CategoryId == "CATEGORY_RESPIN")
            {
                return;
            }
            var playerPurchaseTier = UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
            //check if user player can increase purchase tier
            if (gameProduct.PurchaseTier > playerPurchaseTier)
            {
                // Buying above the current tier raises the tier to that product's tier.
                UserModel.Instance.UserProfileVo.PlayerPurchaseTier = gameProduct.PurchaseTier;
            }
            else if (gameProduct.PurchaseTier < playerPurchaseTier)
            {
                //check if player can decrease purchase tier
                if (gameProduct.CategoryId == "CATEGORY_PIGGY" || gameProduct.CategoryId == "CATEGORY_OFFER_BEST_DEAL") //ak kupujes piggy, nechcem aby ti vedelo znizit purchaseTier
                {
                    // Piggy and best-deal purchases below the tier return here. They skip the
                    // decrease, the later increase check and the save.
                    return;
                }

                // A cheaper purchase lowers the tier to the product's tier, but not below the
                // rounded floor. With tier 10 and a decrease percentage of 0.7 the floor is 7, so
                // buying tier 5 sets 7 and buying tier 8 sets 8.
                var min = Mathf.RoundToInt(playerPurchaseTier * AllDefinitions.PURCHASE_TIER_DECREASE_PERCENT_MAX);
                if (gameProduct.PurchaseTier > min)
                {
                    UserModel.Instance.UserProfileVo.PlayerPurchaseTier = gameProduct.PurchaseTier;
                }
                else
                {
                    UserModel.Instance.UserProfileVo.PlayerPurchaseTier = min;
                }
            }
            else if (gameProduct.PurchaseTier == playerPurchaseTier)
            {
                UserModel.Instance.UserProfileVo.PlayerPurchaseTier = gameProduct.PurchaseTier;
            }

            // if still equals after high increase, check multiple increases
            if (gameProduct.PurchaseTier <= playerPurchaseTier)
            {
                // The check uses the tier read at the start, so it also runs after a decrease. It
                // counts owned products bought within the last IMPRESSSIONS_PURCHASE_TIER_INCREASE
                // impressions; if there are enough of them, the tier rises by one on top of any
                // change above.
                List<BoughtGameProductVO> list = new List<BoughtGameProductVO>();
                for (var i = UserModel.Instance.UserProfileVo.ProductsOwnedList.Count - 1; i >= 0; i--)
                {
                    if (UserModel.Instance.UserProfileVo.ProductsOwnedList[i].ImpressionBuySomethingNumber >= UserModel.Instance.UserProfileVo.ImpressionBuySomethingCounter - AllDefinitions.IMPRESSSIONS_PURCHASE_TIER_INCREASE)
                    {
                        list.Add(UserModel.Instance.UserProfileVo.ProductsOwnedList[i]);
                    }
                }

                if (list.Count >= AllDefinitions.TRANSACTIONS_PURCHASE_TIER_INCREASE)
                {
                    UserModel.Instance.UserProfileVo.PlayerPurchaseTier++;
                }
            }

            // Reached on every path except the respin return and the piggy or best-deal early
            // return.
            UserModel.Instance.UserProfileVo.Save();
        }

        public static int GetCurrentPurchaseTier()
        {
            return UserModel.Instance.UserProfileVo.PlayerPurchaseTier;
        }

        /// <summary>
        /// Counts one offer impression and, after a long enough stretch without purchases, lowers
        /// the tier.
        /// </summary>
        public static void AddImpressionBuySomething()
        {
            UserModel.Instance.UserProfileVo.ImpressionBuySomethingCounter++;
            UserModel.Instance.UserProfileVo.ImpressionsToDecreasePurchaseTier--;

            long lastPurchaseImpression = 0;
            if (UserModel.Instance.UserProfileVo.ProductsOwnedList.Count > 0)
            {
                // ProductsOwnedList is appended in purchase order, so its last entry is the latest
                // purchase. With no purchases the gap is measured from 0.
                lastPurchaseImpression = UserModel.Instance.UserProfileVo.ProductsOwnedList[UserModel.Instance.UserProfileVo.ProductsOwnedList.Count - 1].ImpressionBuySomethingNumber;
            }

            long impressionsBetweenPurchasesAndNow = UserModel.Instance.UserProfileVo.ImpressionBuySomethingCounter - lastPurchaseImpression;
            // Both conditions must hold: the gap since the last purchase reaches the decrease
            // threshold, and the countdown has run out. The countdown is then restarted, so a
            // further drop needs at least that many more impressions.
            if (impressionsBetweenPurchasesAndNow >= AllDefinitions.IMPRESSSIONS_PURCHASE_TIER_DECREASE && UserModel.Instance.UserProfileVo.ImpressionsToDecreasePurchaseTier <= 0)
            {
                UserModel.Instance.UserProfileVo.ImpressionsToDecreasePurchaseTier = AllDefinitions.IMPRESSSIONS_PURCHASE_TIER_DECREASE;

                // Mathf.RoundToInt rounds to the nearest integer with halves going to even: tier
                // 10 with 0.7 gives 7, and a product of 2.5 gives 2.
                var newPurchaseTier = Mathf.RoundToInt(UserModel.Instance.UserProfileVo.PlayerPurchaseTier * AllDefinitions.PURCHASE_TIER_DECREASE_PERCENT_MAX);
                UserModel.Instance.UserProfileVo.PlayerPurchaseTier = newPurchaseTier;
            }

            UserModel.Instance.UserProfileVo.Save();
        }

        #endregion

        /// <summary>
        /// Logs the requirement for levels 0 through 1000, which is 1001 lines, through the same
        /// clamped curve.
        /// </summary>
        public static void TestLog()
        {
            for (int i = 0; i <= 1000; i++)
            {
                Debug.Log("level " + i + " exp:" + GetExperienceNeedForNextLevel(i));
            }
        }

    }
}
