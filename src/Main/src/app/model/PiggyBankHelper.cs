/*
 * Keeps the piggy bank balance and its PiggyDefinition on UserModel.Instance.UserProfileVo and
 * saves after each change. AddCreditsToPiggy takes a share of each bet that shrinks linearly as
 * the bank fills and is clipped at the cap. A full bank starts a TimeManager timer, and the first
 * GetCurrentPiggyDefinition after that timer expires moves to the next PiggyLevel. BreakPiggy pays
 * out and restarts at the lowest level, and the start and cap amounts are scaled by a multiplier
 * looked up from the player's level.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model.server.intervals;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens.components;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.model
{
    public static class PiggyBankHelper
    {
        private const String PIGGY_LEVEL_UP_TIMER_ID = "PIGGY_LEVEL_UP_TIMER_ID";

        /// <summary>
        /// Set to true by AddCreditsToPiggy when an add fills the bank; nothing in this class sets
        /// it back to false.
        /// </summary>
        public static bool _isWaitingToShowOffer = false;

        public static Signal SIGNAL_PIGGY_BREAK = new Signal();

        /// <summary>
        /// Lifts the stored balance to the floor of StartCredits times the multiplier and saves, so
        /// after BreakPiggy zeroes the balance the next read reports the start amount.
        /// </summary>
        public static long GetCreditsInPiggy()
        {
            long levelMultiplier = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(ProfileHelper.GetPlayerLevel(), AllDefinitions.GetPiggyLevelIntervals());
            if (UserModel.Instance.UserProfileVo.CreditsInPiggyBank < (GetCurrentPiggyDefinition().StartCredits * levelMultiplier))
            {
                UserModel.Instance.UserProfileVo.CreditsInPiggyBank = GetCurrentPiggyDefinition().StartCredits * levelMultiplier;
                UserModel.Instance.UserProfileVo.Save();
            }
            return UserModel.Instance.UserProfileVo.CreditsInPiggyBank;
        }

        public static void AddCreditsToPiggy(long betCredits)
        {
            PiggyDefinition currPiggyDef = GetCurrentPiggyDefinition();
            long levelMultiplier = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(ProfileHelper.GetPlayerLevel(), AllDefinitions.GetPiggyLevelIntervals());
            //y = kx + q

            float k = (currPiggyDef.CapPercent - currPiggyDef.StartPercent) / ((currPiggyDef.CapCredits * levelMultiplier) - (currPiggyDef.StartCredits * levelMultiplier));
            // Line through (StartCredits*m, StartPercent) and (CapCredits*m, CapPercent). For
            // example, with Start 100, Cap 1000, m 1 and percents 0.1 and 0.01: k = -0.0001 and q
            // = 99/900 = 0.11, so a bank of 550 gives a ratio of 0.055.
            float q = ((currPiggyDef.StartPercent * currPiggyDef.CapCredits * levelMultiplier) - (currPiggyDef.CapPercent * currPiggyDef.StartCredits * levelMultiplier)) / ((currPiggyDef.CapCredits * levelMultiplier) - (currPiggyDef.StartCredits * levelMultiplier));

            float ratio = k * GetCreditsInPiggy() + q;

            // The cast truncates toward zero, so a bet of 1000 at ratio 0.055 adds 55, and a small
            // enough bet adds 0.
            long creditsToAdd = (long) (betCredits * ratio);
            // Clips the add so the bank lands exactly on the cap. With cap 1000, balance 980 and
            // 55 to add, creditsToAdd becomes 55 + (1000 - 1035) = 20; a bank already at the cap
            // gets 0.
            if (creditsToAdd + UserModel.Instance.UserProfileVo.CreditsInPiggyBank > (currPiggyDef.CapCredits * levelMultiplier))
            {
                creditsToAdd += (currPiggyDef.CapCredits * levelMultiplier) - (creditsToAdd + UserModel.Instance.UserProfileVo.CreditsInPiggyBank);
            }

            if (creditsToAdd>0)
            {
                // Any real add cancels a running level-up countdown, so the countdown only
                // finishes while no credits arrive.
                if (TimeManager.Instance.IsExist(PIGGY_LEVEL_UP_TIMER_ID))
                {
                    TimeManager.Instance.RemoveTimer(PIGGY_LEVEL_UP_TIMER_ID);
                }

                ListaTopScript.Instace.AnimationAddCoinsToPigy();

                UserModel.Instance.UserProfileVo.CreditsInPiggyBank += creditsToAdd;
                UserModel.Instance.UserProfileVo.Save();

                if ( IsPiggyBankFull())
                {
                    _isWaitingToShowOffer = true;
                    ActivateSleepingPig();
                }
            }
            else
            {
                // Reached when nothing is added, for example when the bank is at the cap or the
                // bet rounds down to zero.
                ActivateSleepingPig();
            }
        }

        /// <summary>
        /// Leaves an existing timer untouched, so repeated calls while the bank is full do not
        /// restart it. A TimeToLevelUpAfterCapSecs of zero or less starts no timer, and the
        /// animation plays on every call.
        /// </summary>
        private static void ActivateSleepingPig()
        {
            if (!TimeManager.Instance.IsExist(PIGGY_LEVEL_UP_TIMER_ID) && GetCurrentPiggyDefinition().TimeToLevelUpAfterCapSecs>0)
            {
                TimeManager.Instance.CreateTimer(PIGGY_LEVEL_UP_TIMER_ID, GetCurrentPiggyDefinition().TimeToLevelUpAfterCapSecs);
            }
            ListaTopScript.Instace.AnimationPigyFull();
        }

        public static PiggyDefinition GetCurrentPiggyDefinition()
        {
            if (UserModel.Instance.UserProfileVo.CurrentPiggydefinition.IsNullOrDestroyed() || !UserModel.Instance.UserProfileVo.CurrentPiggydefinition.IsDefinedCorrectly())
            {
                RegenPiggyDefinition();
            }
            // PiggyLevelUp calls back into this method, so removing the timer first keeps those
            // inner calls from seeing it expired and leveling up again.
            if (TimeManager.Instance.IsExpired(PIGGY_LEVEL_UP_TIMER_ID))
            {
                TimeManager.Instance.RemoveTimer(PIGGY_LEVEL_UP_TIMER_ID);
                PiggyLevelUp();
            }

            return UserModel.Instance.UserProfileVo.CurrentPiggydefinition;
        }

        /// <summary>
        /// Maps the four PIGGY_BANK_BREAK ids to 0 through 3; a null definition or any other id
        /// gives 0.
        /// </summary>
        public static int GetPiggyIndexDefinition()
        {
            PiggyDefinition piggyDef = GetCurrentPiggyDefinition();
            if (piggyDef==null)
            {
                return 0;
            }

            if (piggyDef.GameProductId=="PIGGY_BANK_BREAK1")
            {
                return 0;
            }

            if (piggyDef.GameProductId == "PIGGY_BANK_BREAK2")
            {
                return 1;
            }

            if (piggyDef.GameProductId == "PIGGY_BANK_BREAK3")
            {
                return 2;
            }

            if (piggyDef.GameProductId == "PIGGY_BANK_BREAK4")
            {
                return 3;
            }

            return 0;
        }

        /// <summary>
        /// Takes the lowest PiggyLevel above the current one among definitions of the same product;
        /// at the top level nothing qualifies and the current definition stays.
        /// </summary>
        private static void PiggyLevelUp()
        {
            List<PiggyDefinition> getplayerpyggydefitions =  AllDefinitions.GetPiggyDefinitions().FindAll(x => x.GameProductId == GetCurrentPiggyDefinition().GameProductId);
            getplayerpyggydefitions.Sort((x, y) => x.PiggyLevel.CompareTo(y.PiggyLevel));

            for (int i = 0; i < getplayerpyggydefitions.Count; i++)
            {
                if (getplayerpyggydefitions[i].PiggyLevel > GetCurrentPiggyDefinition().PiggyLevel)
                {
                    UserModel.Instance.UserProfileVo.CurrentPiggydefinition = getplayerpyggydefitions[i];
                    UserModel.Instance.UserProfileVo.Save();
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the lowest-level definition of the first actual piggy product. If no definition
        /// matches that product, indexing the empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public static void RegenPiggyDefinition()
        {
            GameProductVo gameproductPiggy = ProfileHelper.GetActualPiggyProducts()[0];
            List<PiggyDefinition> getplayerpyggydefitions = AllDefinitions.GetPiggyDefinitions().FindAll(x => x.GameProductId == gameproductPiggy.GameProductId);
            getplayerpyggydefitions.Sort((x, y) => x.PiggyLevel.CompareTo(y.PiggyLevel));

            UserModel.Instance.UserProfileVo.CurrentPiggydefinition = getplayerpyggydefitions[0];
            UserModel.Instance.UserProfileVo.Save();
        }

        public static bool IsPiggyBankFull()
        {
            long levelMultiplier = LevelProgressIntervalVo.GetIntervalValueByPlayerLevel(ProfileHelper.GetPlayerLevel(), AllDefinitions.GetPiggyLevelIntervals());
            return GetCreditsInPiggy() >= (GetCurrentPiggyDefinition().CapCredits* levelMultiplier) ;
        }

        public static void BreakPiggy(long credits)
        {
            // Read before the definition is cleared and regenerated, so the popup shows the index
            // of the pig that was broken.
            int piggyIndexDef = GetPiggyIndexDefinition();

            ProfileHelper.AddSoftCurrency(credits, "SHOP_CREDITS",false);
            TimeManager.Instance.RemoveTimer(PIGGY_LEVEL_UP_TIMER_ID);
            
            UserModel.Instance.UserProfileVo.CreditsInPiggyBank = 0;
            UserModel.Instance.UserProfileVo.CurrentPiggydefinition = null;
            UserModel.Instance.UserProfileVo.Save();

            ListaTopScript.Instace.AnimationAddCoinsToPigy();
            RegenPiggyDefinition();

            ScreenHolder.Instance.ShowScreen("PiggyCrashPopup", credits, piggyIndexDef);
            SIGNAL_PIGGY_BREAK.Dispatch();
        }
    }
}
