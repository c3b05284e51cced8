/*
 * Holds the serializable player profile that UserModel stores locally and on the server, with
 * defaults for a new player. Version is the change counter: Save only increments it, and UserModel
 * uses it to decide when to write and to pick between local and server copies. Creating a profile
 * for a user id migrates progress from the old game state at most once and then marks that state
 * migrated.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.definitions;
using UnityEngine;

namespace Assets.Main.src.app.model.user
{
    [Serializable]
    public class UserProfileVo
    {
        #region SERIALIZABLE

        public string UserId;
        public string AdvertisingId;
        /// <summary>
        /// Compared with the server copy on load; ForceOverrideVersion makes the server copy win
        /// even when it is older.
        /// </summary>
        public long Version;
        public bool ForceOverrideVersion;
        public bool IsAnonymous = true;
        public long SoftCurrency = AllDefinitions.WELCOME_BONUS;
        public int PlayerLevel = 1;
        public int SessionCounter;
        public int CrossPromoLastEndSession;
        public List<BoughtGameProductVO> ProductsOwnedList = new List<BoughtGameProductVO>();
        public List<SpecialOfferVO> SpecialOffers = new List<SpecialOfferVO>();
        public List<CrossPromoAppVO> CrossPromoApps = new List<CrossPromoAppVO>();
        public List<SlotsStatsVO> SlotsStats = new List<SlotsStatsVO>();

        public int LuckySpinPointer;
        public long ExperienceCurrentLevel;
        public long ExperienceTotal;
        public int RateUsDialogShowCount;
        public int RateUsDialogRated;
        public int TutorialListaTopStep;

        public int TutorialStep;
        public DateTime ApplicationFirstTimeStart;

        public long TigersJackpot;
        public int TigersJackpotCounter;
        public int TigersEyeNextCounter;

        public int SpinCollected;
        public int HourlyCollected;
        public int WelcomeBonusCollected;
        public int ShopBonusCollected;

        public long CreditBestDealMaxAchieved;
        public long CreditsInPiggyBank;
        public PiggyDefinition CurrentPiggydefinition;

        public long ImpressionBuySomethingCounter;
        public int SpinsAfterPurchaseCounter;
        public TimeManagerVO TimeManagerState = new TimeManagerVO();
        public CheckUpdateVO CheckUpdateState = new CheckUpdateVO();
        public int PlayerPurchaseTier = AllDefinitions.DEFAULT_PURCHASE_TIER;
        public long ImpressionsToDecreasePurchaseTier = AllDefinitions.IMPRESSSIONS_PURCHASE_TIER_DECREASE;
        /// <summary>
        /// -1 means no group yet; UserModel.SetTestGroupsConstants assigns one.
        /// </summary>
        public int TestGroup = -1;

        #endregion


        /// <summary>
        /// Leaves every field at its declared default.
        /// </summary>
        public UserProfileVo()
        {

        }

        public UserProfileVo(string userId)
        {
            UserId = userId;
            ApplicationFirstTimeStart = InternetChecker.Instance.ServerTimeUtc;
            // Migration runs only for an old state that has sessions and is not yet migrated.
            if (GameModel.Instance._GameStateVoOld.IsUserProfileMigrated == false && GameModel.Instance._GameStateVoOld.SessionCounter > 0)
            {
                int endLevelCount = GameModel.Instance._GameStateVoOld.CurrentLevel.LevelID;
                // Above 60 the old level becomes a third rounded up, capped at 30; otherwise a
                // half rounded up. 45 gives 23, 75 gives 25, and 95 gives 32, capped to 30.
                if (endLevelCount > 60)
                {
                    endLevelCount = (int)(Math.Ceiling(endLevelCount / 3f));
                    if (endLevelCount > 30)
                    {
                        endLevelCount = 30;
                    }
                }
                else
                {
                    endLevelCount = (int)(Math.Ceiling(endLevelCount / 2f));
                }

                PlayerLevel = endLevelCount;
                ExperienceCurrentLevel = 0;
                ExperienceTotal = 0;

                // Starts from WELCOME_BONUS, then adds three times the old currency plus each old
                // lucky spin valued at the basic hourly credits for the new level.
                SoftCurrency += GameModel.Instance._GameStateVoOld.SoftCurrency * 3;
                SoftCurrency += GameModel.Instance._GameStateVoOld.LuckySpins * ProfileHelper.GetIncomecHourlyCreditsBasic(PlayerLevel); //hruba aproximacia
                TigersJackpot += GameModel.Instance._GameStateVoOld.TigersJackpot;
                TigersJackpotCounter += GameModel.Instance._GameStateVoOld.TigersJackpotCounter;
                TigersEyeNextCounter += GameModel.Instance._GameStateVoOld.TigersEyeNextCounter;

                // The tier becomes the highest rounded old base price, never below 1.
                int maxValue = 1;
                foreach (var productVo in GameModel.Instance._GameStateVoOld.ProductOwnedIdListAdvanced)
                {
                    ProductsOwnedList.Add(new BoughtGameProductVO(productVo._ProductId, "old_products", productVo._ProductId, productVo._BasePrice, (int)Math.Round(productVo._BasePrice), productVo._DateTime, productVo._Session, 1, 1));
                    if (maxValue < (int)Math.Round(productVo._BasePrice))
                    {
                        maxValue = (int)Math.Round(productVo._BasePrice);
                    }
                }

                PlayerPurchaseTier = maxValue;
            }
            // Marked migrated even when nothing was copied, so later profiles skip migration.
            GameModel.Instance._GameStateVoOld.IsUserProfileMigrated = true;
            GameModel.Instance.SaveOldGameState();
        }

        /// <summary>
        /// Only bumps Version; the write itself happens in UserModel.SaveUserProfile.
        /// </summary>
        public void Save()
        {
            Version++;
        }
    }
}
