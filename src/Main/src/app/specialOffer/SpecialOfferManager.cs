/*
 * Picks, creates and reshows promotional popups at app events. Each Action method hands an ordered
 * id list to CreateShowFirstOfferIfPossible, which shows the first offer that hits a special case,
 * is already running or has a passing condition group, and queues the later ids that may continue.
 * Closing an offer's popup resets best-deal counters and, when that popup belongs to the last
 * shown offer, lets ContinueInAction try the queue. Lasting impression counts live in the
 * profile's SpecialOfferVO entries, session counts in m_sessionInfos, and durations and cooldowns
 * in TimeManager timers named by prefix plus id.
 */
using System;
using System.Collections.Generic;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens.specialOffer.condition;
using UnityEngine;
using System.Linq;
using Assets.Main.src.app.components;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.specialOffer
{
    public class SpecialOfferManager
    {
        //Ids        
        public const string TUTORIAL_SELECT_GAME = "TutorialSelectGame";
        public const string TUTORIAL_COLLECT_FREE_COINS = "TutorialCollectFreeCoins";
        public const string TUTORIAL_COLLECT_DAILY_SHOP_BONUS = "TutorialDailyShopBonus";
        public const string WELCOME_BONUS = "WelcomeBonus";
        public const string CROSS_PROMO = "CrossPromo";
        public const string CROSS_PROMO_REWARD = "CrossPromoReward";
        public const string BEST_DEAL = "bestDeal";
        public const string SPECIAL_OFFER = "specialOffer";
        public const string SPECIAL_OFFER_BIG = "specialOfferBig";
        public const string RESPIN_OFFER = "respinOffer";
        public const string DEAL_OF_FUN = "dealOfFun";
        public const string BALLANCE_2 = "balance2";
        public const string CHOOSE_3 = "choose3";
        public const string PIGGY_FULL = "piggyFull";

        /// <summary>
        /// Three timer families: a per-offer cooldown, the running duration of a timed offer, and a
        /// cooldown shared by every offer with the same time group id.
        /// </summary>
        private const string SPECIAL_OFFER_SAVE_TIME_ID = "SpecialOfferSaveTimeID_";
        private const string SPECIAL_OFFER_TIMER_ID = "SpecialOfferTimerID_";
        private const string SPECIAL_OFFER_TIME_GROUP_ID = "SpecialOfferTimeGroupID_";

        private List<SpecialOfferDefinition> m_Definitions;
        /// <summary>
        /// Session impression counts are kept only in memory, so they start at zero each time the
        /// manager is constructed.
        /// </summary>
        private Dictionary<string, SpecialOfferSessionInfo> m_sessionInfos = new Dictionary<string, SpecialOfferSessionInfo>();
        /// <summary>
        /// Set by CreateOffer for timed offers and cleared by ClosePopUp, so the after-close signal
        /// fires once for each timed offer created.
        /// </summary>
        public string m_lastTimeOfferCreated = null;
        public Signal SIGNAL_NEW_TIME_OFFER = new Signal();
        public Signal SIGNAL_NEW_TIME_OFFER_AFTER_CLOSE_POPUP = new Signal();

        /// <summary>
        /// The delay, last shown id and remaining queue of the current action chain.
        /// ContinueInAction reads them and CancelAllContinueActions clears them.
        /// </summary>
        private float m_LastDelay;
        private string m_LastSpecialOffer;
        private List<string> m_OffersInQueue = new List<string>();
        public bool AutoShowPiggy = false;

        /// <summary>
        /// Builds a session counter for every definition and adds a SpecialOfferVO to the profile
        /// for any id that lacks one. Later code calls Find on the profile list without a null
        /// check and relies on that entry. The profile is saved once after the loop.
        /// </summary>
        public SpecialOfferManager()
        {
            m_Definitions = AllDefinitions.GetSpecialOfferDefinitions();
            for (int i = 0; i < m_Definitions.Count; i++)
            {
                string specialOfferId = m_Definitions[i]._SpecialOfferId;
                m_sessionInfos[specialOfferId] = new SpecialOfferSessionInfo();
                var offerVO = UserModel.Instance.UserProfileVo.SpecialOffers.Find(x => x._SpecialOfferId == specialOfferId);
                if (offerVO == null)
                {
                    UserModel.Instance.UserProfileVo.SpecialOffers.Add(new SpecialOfferVO() { _SpecialOfferId = specialOfferId });
                }
            }
            UserModel.Instance.UserProfileVo.Save();
            // Every popup close is routed to ClosePopUp, which is how queued offers continue.
            ScreenHolder.Instance.SIGNAL_CLOSE_POPUP.AddListener(ClosePopUp);
        }

        /// <summary>
        /// Buys through PurchaseScript. The offer bookkeeping runs only on success, but the
        /// callback is invoked on both success and failure, and also for an unknown offer id.
        /// </summary>
        public void BuySpecialOffer(string gameProductId, string specialOfferId, Action<string, bool> callback = null)
        {
            PurchaseScript.Instance.BuyProductById(gameProductId, (string gameProcutId, bool success) =>
            {
                if (success)
                {
                    SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == specialOfferId);
                    if (definition != null)
                    {
                        // The condition groups are evaluated again here. The ConditionBasic chance
                        // is rolled again as well, so the group found can differ from the one that
                        // allowed creation.
                        List<ConditionBestDeal> bestDeal = Condition.GetConditions<ConditionBestDeal>(GetFirstAllowConditions(definition._Condition, specialOfferId));
                        if (bestDeal.Count > 0)
                        {
                            ClearDealOfFun(definition);
                        }
                        // A bought timed offer has its duration timer expired, which ends its
                        // running state for IsRunning and GetFirstIdOfTimeOffer.
                        if (IsRunning(specialOfferId) || definition._TimeDuration != 0)
                        {
                            string timerId = SPECIAL_OFFER_TIMER_ID + specialOfferId;
                            TimeManager.Instance.SetExpiredIfRunning(timerId);
                        }
                    }
                }
                if (callback != null)
                {
                    callback(gameProcutId, success);
                }
            });
        }

        /// <summary>
        /// Resets the counters once the offer has been seen enough times. Only the first best-deal
        /// condition of the first passing group counts. With the default _ClearImpresion of 3, a
        /// profile at 3 impressions is reset to 0, while one at 2 is left unchanged.
        /// </summary>
        private void ClearDealOfFun(SpecialOfferDefinition definition)
        {
            var offerVO = UserModel.Instance.UserProfileVo.SpecialOffers.Find(x => x._SpecialOfferId == definition._SpecialOfferId);

            List<ConditionBestDeal> bestDeal = Condition.GetConditions<ConditionBestDeal>(GetFirstAllowConditions(definition._Condition, definition._SpecialOfferId));
            if (bestDeal.Count > 0)
            {
                ConditionBestDeal bestDealCondition = bestDeal[0];
                if (bestDealCondition._ClearImpresion <= offerVO._Impresions)
                {
                    offerVO._Impresions = 0;
                    m_sessionInfos[definition._SpecialOfferId]._SessionImpresion = 0;
                    UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved = 0;
                    UserModel.Instance.UserProfileVo.Save();
                }
            }
        }

        /// <summary>
        /// Screens that do not belong to any definition are ignored.
        /// </summary>
        private void ClosePopUp(string screenId, bool actionCloseAll)
        {
            SpecialOfferDefinition offerDefinition = m_Definitions.Find(x => x._ScreenId == screenId);
            if (offerDefinition == null)
            {
                return;
            }
            // The marker is cleared before dispatch, so a second close does not signal again. The
            // 0.1 second callback lets the signal fire after the close completes.
            if (m_lastTimeOfferCreated != null && offerDefinition._TimeDuration != 0)
            {
                m_lastTimeOfferCreated = null;
                CallBackManager.Instance.AddCallBack(0.1f, () =>
                SIGNAL_NEW_TIME_OFFER_AFTER_CLOSE_POPUP.Dispatch());
            }

            // Runs for every offer popup. It has no effect unless the first passing group has a
            // best-deal condition whose impression threshold has been reached.
            ClearDealOfFun(offerDefinition);
            // The chain continues only for a normal close of the popup shown by the current chain.
            // A close-all leaves the queue in place without advancing it.
            if (!actionCloseAll && m_LastSpecialOffer != null)
            {
                SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == m_LastSpecialOffer);

                if (definition != null && definition._ScreenId == screenId)
                {
                    ContinueInAction();
                }
            }
        }

        /// <summary>
        /// Returns false for an unknown id or for a timed offer that is already running, since such
        /// an offer is reshown and not recreated. Returns true when there are no conditions.
        /// Otherwise it returns true when some group passes.
        /// </summary>
        public bool CanCreate(string specialOfferId)
        {
            SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == specialOfferId);
            if (definition == null)
            {
                return false;
            }
            if (definition._TimeDuration != 0 && IsRunning(specialOfferId))
            {
                return false;
            }
            if (definition._Condition == null || definition._Condition.Count == 0)
            {
                return true;
            }


            return GetFirstAllowConditions(definition._Condition, specialOfferId).Count > 0;
        }

        /// <summary>
        /// Groups are alternatives, and the conditions within a group must all pass. Types are
        /// checked in a fixed order: basic, product, best deal, piggy, lucky wheel, cross promo,
        /// player. Once success turns false, later checks are skipped, including random rolls and
        /// Randomizer calls. Only these exact types are evaluated. Returns the first passing group,
        /// or an empty list when none passes, and callers treat an empty list as not allowed.
        /// </summary>
        private List<Condition> GetFirstAllowConditions(List<List<Condition>> conditions, string specialOfferId) 
        {
            for (int i = 0; i < conditions.Count; i++)
            {
                List<Condition> item = conditions[i];
                bool success = true;

                Condition.GetConditions<ConditionBasic>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(specialOfferId, x);
                });

                Condition.GetConditions<ConditionProduct>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(x);
                });

                Condition.GetConditions<ConditionBestDeal>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(x);
                });

                Condition.GetConditions<ConditionPiggyFull>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(x);
                });

                Condition.GetConditions<ConditionLuckyWheelPointer>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(x);
                });
                
                Condition.GetConditions<ConditionCrossPromo>(item).ForEach(x =>
                {
                    if (success)
                        success = IsConditionTrue(x);
                });
                
                   
                Condition.GetConditions<ConditionPlayer>(item).ForEach(x =>
                    {
                        if (success)
                            success = IsConditionTrue(x);
                    });

                if (success)
                {
                    return item;
                }
            }

            return new List<Condition>();
        }

        /// <summary>
        /// Counts an impression, starts the cooldown and duration timers, saves the profile and
        /// then shows the screen.
        /// </summary>
        public void CreateOffer(string specialOfferId, float showDelay = 0)
        {
            SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == specialOfferId);
            if (definition == null)
            {
                return;
            }
            var offerVO = UserModel.Instance.UserProfileVo.SpecialOffers.Find(x => x._SpecialOfferId == specialOfferId);
            // Both counts are incremented before the groups are evaluated again. The
            // ConditionBasic checks below therefore see the new session count and roll their
            // chance again. For example, with _SessionMaxImpresion 1 the count is now 1, 1 > 1
            // fails, and that group's timers are not started.
            offerVO._Impresions += 1;
            m_sessionInfos[specialOfferId]._SessionImpresion += 1;


            List<ConditionBasic> conditionsBasic = Condition.GetConditions<ConditionBasic>(GetFirstAllowConditions(definition._Condition, specialOfferId));

            conditionsBasic.ForEach(basicCondition =>
                {
                    // Passes the same key, offer id plus session group id, that IsConditionTrue
                    // gives to Randomizer.SanceInTime.
                    if (basicCondition._SessionTimeSaveZone != 0)
                    {
                        Randomizer.SanceInTimeSetExpired(specialOfferId + basicCondition._SessionTimeGroupId);
                    }
                    // While either timer runs, IsConditionTrue fails for this offer, and the group
                    // timer also blocks every offer that shares _TimeGroupId.
                    if (basicCondition._TimeSaveZone != 0)
                    {
                        string timerIdOffer = SPECIAL_OFFER_SAVE_TIME_ID + specialOfferId;
                        string timerIdGroup = SPECIAL_OFFER_TIME_GROUP_ID + basicCondition._TimeGroupId;
                        TimeManager.Instance.CreateTimer(timerIdOffer, basicCondition._TimeSaveZone);
                        TimeManager.Instance.CreateTimer(timerIdGroup, basicCondition._TimeSaveZone);
                    }
                }
            );

            // Only timed offers get a duration timer. IsRunning, the time-left getters and
            // ShowOfferIfRuning all depend on it.
            if (definition._TimeDuration != 0)
            {
                string timerId = SPECIAL_OFFER_TIMER_ID + specialOfferId;
                TimeManager.Instance.CreateTimer(timerId, definition._TimeDuration);
                m_lastTimeOfferCreated = specialOfferId;
                SIGNAL_NEW_TIME_OFFER.Dispatch();
            }
            UserModel.Instance.UserProfileVo.Save();

            ShowScreen(definition._ScreenId, showDelay);
        }

        /// <summary>
        /// A delay of zero shows the screen immediately. Any other value schedules the show through
        /// CallBackManager.
        /// </summary>
        private void ShowScreen(string screenId, float showDelay)
        {
            if (showDelay != 0)
            {
                CallBackManager.Instance.AddCallBack(showDelay, () => ScreenHolder.Instance.ShowScreen(screenId));
            }
            else
            {
                ScreenHolder.Instance.ShowScreen(screenId);
            }
        }

        /// <summary>
        /// Follows the order of the profile's SpecialOffers list and returns the first offer whose
        /// duration timer is running, or null when none is.
        /// </summary>
        public string GetFirstIdOfTimeOffer()
        {
            List<SpecialOfferVO> offerVos = UserModel.Instance.UserProfileVo.SpecialOffers;
            for (int i = 0; i < offerVos.Count; i++)
            {
                var item = offerVos[i];
                if (IsRunning(item._SpecialOfferId))
                {
                    return item._SpecialOfferId;
                }
            }
            return null;
        }

        public string GetTimeLeftTimeOffer(string specialOfferId)
        {
            string timerId = SPECIAL_OFFER_TIMER_ID + specialOfferId;
            return TimeManager.Instance.GetTimerInfoExpireteTimeFormat(timerId);
        }

        public float GetTimeLeftTimeOfferFloat(string specialOfferId)
        {
            string timerId = SPECIAL_OFFER_TIMER_ID + specialOfferId;
            return TimeManager.Instance.GetTimerInfoExpireteTimeFormatFloat(timerId);
        }

        public bool IsRunning(string specialOfferId)
        {
            return TimeManager.Instance.IsRunning(SPECIAL_OFFER_TIMER_ID + specialOfferId);
        }

        /// <summary>
        /// Returns true when something was handled, which stops the caller's search. The special
        /// cases are checked first. If one of them does not apply, the same id falls through to the
        /// generic path. For example, WELCOME_BONUS with the bonus already collected goes on to
        /// IsRunning and CanCreate.
        /// </summary>
        private bool CreateOfferIfPossible(float showDelay, string specialOfferId)
        {
            // Shows the welcome popup directly, without counting an impression or starting timers.
            if (specialOfferId == WELCOME_BONUS && !LuckyWheelButtonScript.IsReady() && UserModel.Instance.UserProfileVo.WelcomeBonusCollected == 0)
            {
                ShowScreen("WelcomeBonusPopup", showDelay);
                return true;
            }

            // Reports the id as handled without showing anything here, so the chain stops at this
            // id.
            if (specialOfferId == TUTORIAL_SELECT_GAME && TutorialController.Instance.IsTutorialSelectGameAvaiable())
            {
                return true;
            }

            // The popup opens only on LevelScreen, but the id counts as handled on any screen.
            if (specialOfferId == TUTORIAL_COLLECT_FREE_COINS && TutorialController.Instance.IsTutorialCollectFreeSpinAvaiable())
            {
                if (ScreenHolder.Instance._currentScreenItem.ScreenId == "LevelScreen")
                {
                    ScreenHolder.Instance.ShowScreen("CollectFreeCoinsPopup");
                }
                return true;
            }
            
            // This case also requires the user to be in at least their second session.
            if (specialOfferId == TUTORIAL_COLLECT_DAILY_SHOP_BONUS && DailyShopBonusScript.IsReady() && UserModel.Instance.UserProfileVo.ShopBonusCollected == 0 && UserModel.Instance.UserProfileVo.SessionCounter >= 2)
            {
                if (ScreenHolder.Instance._currentScreenItem.ScreenId == "LevelScreen")
                {
                    TutorialController.Instance.ShowTutorialGameObject("Prefabs/Tutorial/TutorialFirstCollectShopBonus");
                }
                return true;
            }
            
            if (specialOfferId == CROSS_PROMO_REWARD && CrossPromo.Instance.TryToGetReward())
            {
                return true;
            }
            
            // A running timed offer is shown again without a new impression or new timers.
            if (IsRunning(specialOfferId))
            {
                SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == specialOfferId);
                ShowScreen(definition._ScreenId, showDelay);
                return true;
            }
            if (CanCreate(specialOfferId))
            {
                CreateOffer(specialOfferId, showDelay);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the first running timed offer with no delay, leaving the action queue unchanged.
        /// </summary>
        public bool ShowOfferIfRuning()
        {
            string id = GetFirstIdOfTimeOffer();
            if (id != null)
            {
                SpecialOfferDefinition definition = m_Definitions.Find(x => x._SpecialOfferId == id);
                if (definition != null)
                {
                    ShowScreen(definition._ScreenId, 0);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resets the chain, then tries the ids in the given order. On the first success the queue
        /// keeps the ids after it, minus those whose definition has _ContinueAction false. Ids with
        /// no definition stay in the queue. For example, if ActionShopClose shows SPECIAL_OFFER_BIG
        /// at index 0, the queue becomes SPECIAL_OFFER and CROSS_PROMO, filtered. Returns false
        /// with an empty queue when nothing is shown.
        /// </summary>
        public bool CreateShowFirstOfferIfPossible(float delay, params string[] initParams)
        {
            m_LastDelay = delay;
            m_OffersInQueue = new List<string>();
            m_LastSpecialOffer = null;
            for (int i = 0; i < initParams.Length; i++)
            {
                string specialOfferId = initParams[i];
                bool createdNewOffer = CreateOfferIfPossible(delay, specialOfferId);
                if (createdNewOffer)
                {
                    m_LastSpecialOffer = specialOfferId;
                    m_OffersInQueue = initParams.ToList();
                    m_OffersInQueue.RemoveRange(0, i + 1);
                    m_OffersInQueue.RemoveAll(
                        x => m_Definitions.Any(y => y._SpecialOfferId == x) && m_Definitions.Find(y => y._SpecialOfferId == x)._ContinueAction == false);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the chain's delay plus 0.1 seconds. On success it drops the shown id and every id
        /// tried before it, so a queue of A, B, C where A fails and B shows becomes C. If nothing
        /// shows, the chain is cleared.
        /// </summary>
        public bool ContinueInAction()
        {
            for (int i = 0; i < m_OffersInQueue.Count; i++)
            {
                bool createdNewOffer = CreateOfferIfPossible(m_LastDelay + 0.1f, m_OffersInQueue[i]);
                if (createdNewOffer)
                {
                    m_LastSpecialOffer = m_OffersInQueue[i];
                    m_OffersInQueue.RemoveRange(0, i + 1);
                    return true;
                }
            }

            m_OffersInQueue = new List<string>();
            m_LastSpecialOffer = null;
            return false;
        }

        public void CancelAllContinueActions()
        {
            m_OffersInQueue = new List<string>();
            m_LastSpecialOffer = null;
            m_LastDelay = 0;
        }

        #region Conditions

        /// <summary>
        /// Passes only when all of these hold: the session counter is at least _SessionEnabled, the
        /// session impressions are below the cap, and the chance is at least Random.value. Neither
        /// cooldown timer may be running. When a session save zone is set, Randomizer.SanceInTime
        /// must also pass. The defaults (1, int.MaxValue, 1) pass whenever no timer runs. A chance
        /// of 0.3 passes on about 30% of evaluations.
        /// </summary>
        private bool IsConditionTrue(string specialOfferId, ConditionBasic condition)
        {
            SpecialOfferSessionInfo offerSessionInfo = m_sessionInfos[specialOfferId];
            int session = UserModel.Instance.UserProfileVo.SessionCounter;
            if (condition._SessionEnabled <= session && condition._SessionMaxImpresion > offerSessionInfo._SessionImpresion && condition._SanceToShow >= UnityEngine.Random.value)
            {
                string timerGroupId = SPECIAL_OFFER_TIME_GROUP_ID + condition._TimeGroupId;
                string timerOfferId = SPECIAL_OFFER_SAVE_TIME_ID + specialOfferId;
                bool runningGroup = TimeManager.Instance.IsRunning(timerGroupId);
                bool runningOffer = TimeManager.Instance.IsRunning(timerOfferId);
                if (!runningGroup && !runningOffer)
                {
                    if (condition._SessionTimeSaveZone != 0 && !Randomizer.SanceInTime(
                        specialOfferId + condition._SessionTimeGroupId,
                        condition._SessionTimeSaveZone,
                        1,
                        true))
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// _Level is the threshold on the player's level. GREAT with _Level 5 passes from level 6
        /// upward, and GREAT_EQ passes from level 5. Any other comparison value returns false.
        /// </summary>
        private bool IsConditionTrue(ConditionPlayer condition)
        {
            if (condition._Compare == ConditionPlayer.Compare.GREAT)
            {
                if (condition._Level < UserModel.Instance.UserProfileVo.PlayerLevel)
                {
                    return true;
                }
            }
            else if (condition._Compare == ConditionPlayer.Compare.GREAT_EQ)
            {
                if (condition._Level <= UserModel.Instance.UserProfileVo.PlayerLevel)
                {
                    return true;
                }
            }
            else if (condition._Compare == ConditionPlayer.Compare.LESS)
            {
                if (condition._Level > UserModel.Instance.UserProfileVo.PlayerLevel)
                {
                    return true;
                }
            }
            else if (condition._Compare == ConditionPlayer.Compare.LESS_EQ)
            {
                if (condition._Level >= UserModel.Instance.UserProfileVo.PlayerLevel)
                {
                    return true;
                }
            }
            else if (condition._Compare == ConditionPlayer.Compare.EQUALS)
            {
                if (condition._Level == UserModel.Instance.UserProfileVo.PlayerLevel)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsConditionTrue(ConditionPiggyFull condition)
        {
            return PiggyBankHelper.IsPiggyBankFull();
        }

        private bool IsConditionTrue(ConditionCrossPromo condition)
        {
            return CrossPromo.Instance.CanShowCrossPromo();
        }
        
        /// <summary>
        /// SpinCollected must lie between _PrerequisiteSpinCollected and _LimitSpinCollected, both
        /// inclusive. The current LuckySpinPointer must also appear in _Pointer, so an empty list
        /// never passes.
        /// </summary>
        private bool IsConditionTrue(ConditionLuckyWheelPointer condition)
        {
            if (UserModel.Instance.UserProfileVo.SpinCollected < condition._PrerequisiteSpinCollected)
            {
                return false;
            }
            if (condition._LimitSpinCollected < UserModel.Instance.UserProfileVo.SpinCollected)
            {
                return false;
            }
            
            for (int i = 0; i < condition._Pointer.Count; i++)
            {
                if (condition._Pointer[i] == UserModel.Instance.UserProfileVo.LuckySpinPointer)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Needs at least one current best-deal product and looks only at the first. The three
        /// named product ids always pass. Any other id passes only if no owned entry with that id
        /// has the current session number.
        /// </summary>
        private bool IsConditionTrue(ConditionBestDeal condition)
        {
            if (ProfileHelper.GetActualOfferBestDealProducts().Count > 0)
            {
                string currentProduct = ProfileHelper.GetActualOfferBestDealProducts()[0].GameProductId;
                if (currentProduct == "OFFER_SPECIAL_DEAL5" ||
                    currentProduct == "OFFER_SPECIAL_DEAL6" ||
                    currentProduct == "OFFER_SPECIAL_DEAL7" ||
                    !UserModel.Instance.UserProfileVo.ProductsOwnedList.Any(x => x.GameProductId == currentProduct && UserModel.Instance.UserProfileVo.SessionCounter == x.Session))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsConditionTrue(ConditionProduct condition)
        {
            // ToList copies the list, so the filters below never alter the profile's owned
            // products.
            var filteredProductData = UserModel.Instance.UserProfileVo.ProductsOwnedList.ToList();

            if (condition._Filter != null)
            {
                // Category and product filters are applied in turn. An inclusive filter keeps the
                // matching purchases and an exclusive one removes them.
                FilterConditionCategory filterCategory = condition._Filter as FilterConditionCategory;
                FilterConditionProduct filterProduct = condition._Filter as FilterConditionProduct;
                if (filterCategory != null)
                {

                    if (condition._Filter._Inclusive)
                    {
                        filteredProductData = filteredProductData.FindAll(x => filterCategory._CategoriesIds.Any(y => y == x.CategoryId));
                    }
                    else
                    {
                        filteredProductData.RemoveAll(x => filterCategory._CategoriesIds.Any(y => y == x.CategoryId));
                    }
                }
                if (filterProduct != null)
                {
                    if (condition._Filter._Inclusive)
                    {
                        filteredProductData = filteredProductData.FindAll(x => filterProduct._GameProductIds.Any(y => y == x.GameProductId));
                    }
                    else
                    {
                        filteredProductData.RemoveAll(x => filterProduct._GameProductIds.Any(y => y == x.GameProductId));
                    }
                }
            }
            // Restricts the count to purchases made in the current session.
            if (condition._OnlySession)
            {
                filteredProductData.RemoveAll(x => x.Session != UserModel.Instance.UserProfileVo.SessionCounter);
            }

            // PREREQUISITE needs at least _Bought matching purchases. LIMIT needs fewer than _Bought.
            if (condition._CondtionType == ConditionProduct.ConditionType.PREREQUISITE)
            {
                if (filteredProductData.Count >= condition._Bought)
                {
                    return true;
                }
            }
            else if (condition._CondtionType == ConditionProduct.ConditionType.LIMIT)
            {
                if (filteredProductData.Count < condition._Bought)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Conditions

        #region Actions

        /// <summary>
        /// Records the analytics events first, then tries the offers in order from tutorials to
        /// CHOOSE_3 with no delay.
        /// </summary>
        public bool ActionNoCredits()
        {
            AnalyticsWrapper.TrackActionNoCredits();
            AnalyticsWrapper.TrackSpinEnd("action_no_credit");
            return CreateShowFirstOfferIfPossible(0, TUTORIAL_COLLECT_FREE_COINS, TUTORIAL_COLLECT_DAILY_SHOP_BONUS, BEST_DEAL, CROSS_PROMO, SPECIAL_OFFER_BIG, SPECIAL_OFFER, CHOOSE_3);
        }

        public bool ActionOfferChoose3Close()
        {
            return false;
        }

        public bool ActionShopClose()
        {
            return CreateShowFirstOfferIfPossible(0, SPECIAL_OFFER_BIG, SPECIAL_OFFER, CROSS_PROMO);
        }

        /// <summary>
        /// The delay of 2 seconds is also reused, plus 0.1, for any offer continued from this
        /// chain.
        /// </summary>
        public bool ActionCollectHourlyBonus()
        {
            return CreateShowFirstOfferIfPossible(2, BALLANCE_2);
        }
        
        public bool ActionAfterSpin()
        {
            return CreateShowFirstOfferIfPossible(1, DEAL_OF_FUN);
        }
        
        public bool ActionAfterReSpin()
        {
            return CreateShowFirstOfferIfPossible(1, DEAL_OF_FUN);
        }
        
        public bool ActionDealOfFunButttonClick()
        {
            return CreateShowFirstOfferIfPossible(0, DEAL_OF_FUN);

        }        
        
        public bool ActionRespinButttonClick()
        {
            return CreateShowFirstOfferIfPossible(0, RESPIN_OFFER);

        }

        /// <summary>
        /// Offers are tried in priority order with a delay of 1 second. The tutorial and welcome
        /// ids are handled by the special cases in CreateOfferIfPossible.
        /// </summary>
        public bool ActionStartApplication()
        {
            return CreateShowFirstOfferIfPossible(1, TUTORIAL_SELECT_GAME, TUTORIAL_COLLECT_FREE_COINS, CROSS_PROMO_REWARD, WELCOME_BONUS, SPECIAL_OFFER);
        }
        
        /// <summary>
        /// Tracks a virtual session start, then runs the same chain as a real start.
        /// </summary>
        public bool ActionStartApplicationVirtual()
        {
            AnalyticsWrapper.TrackSessionStartVirtual();
            return ActionStartApplication();
        }
        
        /// <summary>
        /// AutoShowPiggy is set before the attempt and stays true even when no offer is shown.
        /// </summary>
        public bool ActionPigyFull()
        {
            AutoShowPiggy = true;
            return CreateShowFirstOfferIfPossible(0, PIGGY_FULL);
        }
        
        public bool ActionFocusedApplication()
        {
            return CreateShowFirstOfferIfPossible(1, CROSS_PROMO_REWARD);
        }

        /// <summary>
        /// Returns true when the user owns no product in category CATEGORY_SHOP.
        /// </summary>
        public bool IsFirstTimeDealShop()
        {
            var product = UserModel.Instance.UserProfileVo.ProductsOwnedList.Find(x => x.CategoryId == "CATEGORY_SHOP");
            return product == null;
        }

        #endregion Actions

        #region Singelton
        private static SpecialOfferManager m_Instance;
        /// <summary>
        /// The first read constructs the manager, which reads and saves the user profile, so
        /// UserModel must be ready by then.
        /// </summary>
        public static SpecialOfferManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new SpecialOfferManager();
                }
                return m_Instance;
            }
        }

        #endregion Singelton
    }

    /// <summary>
    /// Impressions shown in the current session. CreateOffer increments this count, ClearDealOfFun
    /// zeroes it, and it is compared against _SessionMaxImpresion.
    /// </summary>
    public class SpecialOfferSessionInfo
    {
        public int _SessionImpresion;
    }
}
