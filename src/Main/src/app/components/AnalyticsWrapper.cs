/*
 * Collects gameplay and purchase analytics and forwards them to Infinario, Firebase Analytics,
 * Google Analytics and AppsFlyer. InitializeAnalytics on the component sets up the SDKs, and the
 * static Track methods send individual events; InfinarioTrack and FirebaseTrack add shared player
 * properties once the profile is initialized. The Report methods are called around each spin and
 * update two sets of static counters. The first set covers one spinning session and is reset by
 * ReportSpinStart after the previous session was reported; the second set holds the g_
 * process-wide values, which are never reset. TrackSpinEnd sends the session counters at most once
 * per spinning session, and TrackSessionEnd sends the global ones with process_end.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External_Assets.Utils.extensions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.levelScreen;
using Firebase.Analytics;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Derives from MonoBehaviour because InitializeAnalytics uses gameObject.AddComponent; all
    /// tracking state lives in static fields, so every instance and caller shares one set of
    /// counters.
    /// </summary>
    public class AnalyticsWrapper : MonoBehaviour
    {
        /// <summary>
        /// Assigned only in InitializeAnalytics; TrackScreenOpen and TrackException dereference it,
        /// so they must not run before initialization.
        /// </summary>
        static GoogleAnalyticsV4 GoogleAnalyticsV4;
        /// <summary>
        /// Fields of the most recent real payment, kept so TrackOfferConversion can attach them to
        /// a later "buy" conversion; null until the first payment.
        /// </summary>
        public static Dictionary<string, object> _LastRealPaymentData = null;
        /// <summary>
        /// Category of the last ended spin ("win", "fire", "big", "mega" or "lose") and its
        /// multiplier, set by ReportSpinEnd and sent by both TrackSpinEnd and TrackSessionEnd; the
        /// category stays null until a spin has ended.
        /// </summary>
        static string last_spin = null;
        static float last_spin_multiplier = 0;

        
        //Game Variables
        static int spins_won = 0;
        /// <summary>
        /// Counters for the current spinning session: ReportSpinStart resets them when a new
        /// session opens, the Report methods update them, and TrackSpinEnd sends them.
        /// </summary>
        static int spins_lost = 0;
            
        static int wins_low = 0;
        static int wins_fire = 0;
        static int wins_big = 0;
        static int wins_mega = 0;

        static int streak_losing = 0;
        static int streak_wining = 0;
        static int streak_losing_longest = 0;
        static int streak_winning_longest = 0;

        static int spins_autoplay = 0;
        static int feature_games_count = 0;

        static int risks_possible = 0;
        static int risks_taken = 0;
        /// <summary>
        /// Starts at 1 and is sent minus one, so a session with no successful risk reports 0.
        /// </summary>
        static int risk_level_achieved = 1;
        static long risk_coins_earned = 0;
        static long risk_coins_lost = 0;
        static long risk_coins_bet = 0;
        static long level_up_reward = 0;
        static long coins_starting = 0;
        static long coins_min = 0;
        static long coins_max = 0;
        static long coins_earned = 0;
        static long coins_bet = 0;

        static string slot_type = "None";
        static float highest_multiplier_reached = 0;

        //Global
        static int g_spins_won = 0;
        /// <summary>
        /// Process-wide counterparts of the session counters; no shown code resets them, and
        /// TrackSessionEnd sends them with process_end.
        /// </summary>
        static int g_spins_lost = 0;
            
        static int g_wins_low = 0;
        static int g_wins_fire = 0;
        static int g_wins_big = 0;
        static int g_wins_mega = 0;

        static int g_streak_losing_longest = 0;
        static int g_streak_winning_longest = 0;

        static int g_spins_autoplay = 0;
        static int g_feature_games_count = 0;

        static int g_risks_possible = 0;
        static int g_risks_taken =0;
        static int g_risk_level_achieved = 1;
        static long g_level_up_reward = 0;

        static long g_risk_coins_earned = 0;
        static long g_risk_coins_lost = 0;
        static long g_coins_starting = 0;
        /// <summary>
        /// long.MaxValue marks that no spin has lowered the minimum yet; TrackSessionEnd replaces
        /// it with the current balance before sending.
        /// </summary>
        static long g_coins_min = long.MaxValue;
        static long g_coins_max = 0;
        static long g_coins_earned = 0;
        static long g_coins_bet = 0;



        /// <summary>
        /// Distinct slot ids in the order they were first spun, filled by ReportSpinStart.
        /// </summary>
        static List<string> g_slots_played = new List<string>();
        static float g_highest_multiplier_reached = 0;

        /// <summary>
        /// Spinning session state: -1 before any spin, 0 while a session is open and unreported, 1
        /// after TrackSpinEnd reported it. ReportSpinStart opens a new session from -1 or 1, and
        /// TrackSpinEnd reports only from 0.
        /// </summary>
        static int m_reported = -1;
        /// <summary>
        /// m_StartTime is the spinning session start used for the spinning_end duration;
        /// m_StartTimeGlobal is set by TrackSessionStart and TrackSessionStartVirtual and feeds
        /// session_duration.
        /// </summary>
        static float m_StartTime = 0;
        static float m_StartTimeGlobal = 0;
        /// <summary>
        /// Balance at the first spin start of the session, the baseline for the statistics in
        /// TrackSpinEnd.
        /// </summary>
        static double m_StartCoinsInSpin = 0;
        /// <summary>
        /// Balance after each spin of the current session (coins plus win), appended by
        /// ReportSpinEnd and replaced by a new list when a session opens.
        /// </summary>
        static List<long> m_StatsSpin = new List<long>();

#region Awake & Init

        private void Awake()
        {
        }

        void Start()
        {
        }

        /// <summary>
        /// Must run before any tracking call that needs the Infinario instance or the Google
        /// Analytics component. Infinario is initialized before TrackSessionStart so process_start
        /// goes to an initialized instance, and the Android advertisement id is then passed through
        /// Update.
        /// </summary>
        public void InitializeAnalytics ()
        {
            Infinario.Infinario.GetInstance().Initialize("YOUR_INFINARIO_PROJECT_TOKEN", SettingsConstats.APP_VERSION.ToString());
            TrackSessionStart();
            Infinario.Infinario.GetInstance().Update(new Dictionary<string, object> { { "advertisement_id", AndroidNativeFunctions.AndroidAdvertisementId() } });

            // Adds the Google Analytics component to this object and sets its tracking codes,
            // names, dry run flag and version before StartSession is called.
            GoogleAnalyticsV4 = gameObject.AddComponent<GoogleAnalyticsV4>();
            GoogleAnalyticsV4.androidTrackingCode = "YOUR_GA_TRACKING_ID";
            GoogleAnalyticsV4.IOSTrackingCode = "YOUR_GA_TRACKING_ID";
            GoogleAnalyticsV4.otherTrackingCode = "YOUR_GA_TRACKING_ID";
            GoogleAnalyticsV4.productName = "NORDEDOR Casino";
            GoogleAnalyticsV4.bundleIdentifier = "slots.casino.slot.machine";
            GoogleAnalyticsV4.dryRun = false;
            GoogleAnalyticsV4.bundleVersion = SettingsConstats.APP_VERSION.ToString();
            GoogleAnalyticsV4.StartSession();

            //AppsFlyer
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
            AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.loadConversionData("StartUp");
        }
#endregion

#region Event Logs

        /// <summary>
        /// Sends an Infinario event. A null property set becomes an empty dictionary; once the
        /// profile is initialized the shared player properties from GetAnyEventProperies are merged
        /// in, otherwise only the caller's properties are sent.
        /// </summary>
        public static void InfinarioTrack(string eventType, Dictionary<string, object> properties = null)
        {
            properties = properties ?? new Dictionary<string, object>();
            
            if (MainContextBootstrap.Instance._isProfileInitialized)
            {
                properties.Merge(GetAnyEventProperies());
            }
            Infinario.Infinario.GetInstance().Track(eventType, properties);
        }

        /// <summary>
        /// Builds the player properties attached to Infinario events; returns an empty dictionary
        /// until the profile is initialized, which also applies to the TrackSessionEnd call that
        /// uses it directly.
        /// </summary>
        private static Dictionary<string, object> GetAnyEventProperies()
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();

            if (MainContextBootstrap.Instance._isProfileInitialized)
            {
                properties.Add("player_level", ProfileHelper.GetPlayerLevel());
                // Level plus fractional progress, rounded through decimal to four places with
                // midpoints away from zero: level 12 with progress 0.456789 gives 12.4568.
                var _LevelProgress = ProfileHelper.GetPlayerLevel() + ProfileHelper.GetLevelProgress();
                _LevelProgress = (float) System.Math.Round((decimal) _LevelProgress, 4, System.MidpointRounding.AwayFromZero );
                properties.Add("player_level_progress", _LevelProgress);
                properties.Add("player_credits", ProfileHelper.GetSoftCurrency());
                properties.Add("player_session", ProfileHelper.GetPlayerSession());
     
                properties.Add("player_min_bet", ProfileHelper.GetMinBetByPlayerLevel(ProfileHelper.GetPlayerLevel()));
                properties.Add("player_max_bet", ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel()));
                properties.Add("player_current_bet", GameModel.Instance._GameStateVo.CurrentSelectedBet);
                properties.Add("player_total_spins", ProfileHelper.GetTotalSpins());
            
                properties.Add("purchase_tier", ProfileHelper.GetCurrentPurchaseTier());
                properties.Add("time_to_free_coins", (int) LuckyWheelButtonScript.GetLuckyTimerFloat());

                // Whole seconds since the last TrackSessionStart or TrackSessionStartVirtual,
                // truncated by the int cast: 125.9 seconds gives 125.
                properties.Add("session_duration", (int) (Time.realtimeSinceStartup - m_StartTimeGlobal));

                properties.Add("app_version", SettingsConstats.APP_VERSION);
                properties.Add("group_test", UserModel.Instance.UserProfileVo.TestGroup);
            }
            
            

            return properties;
        }

        /// <summary>
        /// Sends a Firebase event. The shared player properties are appended to the caller's own
        /// list, so a list passed in is modified; unlike the Infinario set, group_test is not
        /// included.
        /// </summary>
        public static void FirebaseTrack(string eventType, List<Parameter> parameters = null)
        {
            parameters = parameters ?? new List<Parameter>();
            
            
            if (MainContextBootstrap.Instance._isProfileInitialized){
                parameters.Add(new Parameter(FirebaseAnalytics.ParameterLevel, ProfileHelper.GetPlayerLevel()) );
                var _LevelProgress = (ProfileHelper.GetPlayerLevel() + ProfileHelper.GetLevelProgress());
                _LevelProgress = (float)System.Math.Round((decimal) _LevelProgress, 4, System.MidpointRounding.AwayFromZero );
                parameters.Add(new Parameter("player_level_progress", _LevelProgress) );
                parameters.Add(new Parameter("player_credits", ProfileHelper.GetSoftCurrency()) );
                parameters.Add(new Parameter("player_session", ProfileHelper.GetPlayerSession()) );

                parameters.Add(new Parameter("player_min_bet", ProfileHelper.GetMinBetByPlayerLevel(ProfileHelper.GetPlayerLevel())) );
                parameters.Add(new Parameter("player_max_bet", ProfileHelper.GetMaxBetByPlayerLevel(ProfileHelper.GetPlayerLevel())) );
                parameters.Add(new Parameter("player_current_bet", GameModel.Instance._GameStateVo.CurrentSelectedBet) );
                parameters.Add(new Parameter("player_total_spins", ProfileHelper.GetTotalSpins()) );
                
                parameters.Add(new Parameter("purchase_tier", ProfileHelper.GetCurrentPurchaseTier()) );
                parameters.Add(new Parameter("time_to_free_coins", (int) LuckyWheelButtonScript.GetLuckyTimerFloat() ));

                parameters.Add(new Parameter("session_duration", (int) (Time.realtimeSinceStartup - m_StartTimeGlobal) ));
                parameters.Add(new Parameter("app_version", SettingsConstats.APP_VERSION ));
            }
             // With no parameters at all (profile not initialized and none passed) the event is
             // logged by name only.
             if(parameters.Any()){
                FirebaseAnalytics.LogEvent(eventType, parameters.ToArray() );
            }
            else{
                FirebaseAnalytics.LogEvent(eventType);
            }
        }

        #region SessionParams

        public static void TrackFirstRun()
        {
            InfinarioTrack("first_run");
        }
        
        public static void TrackSessionLogin()
        {
            InfinarioTrack("session_login", new Dictionary<string, object> {
                { "is_anonymous", UserModel.Instance.UserProfileVo.IsAnonymous}
            });
        }
        
        /// <summary>
        /// Records the start time for session_duration, then sends process_start before Infinario's
        /// own session start.
        /// </summary>
        public static void TrackSessionStart() //means app was opened
        {
            m_StartTimeGlobal = Time.realtimeSinceStartup;
            InfinarioTrack("process_start");
            Infinario.Infinario.GetInstance().TrackSessionStart();
        }

        /// <summary>
        /// Resets the same start time, so session_duration counts from whichever of the two start
        /// methods ran last.
        /// </summary>
        public static void TrackSessionStartVirtual() //first time user is shown a slot machine and launches loader screen
        {
            m_StartTimeGlobal = Time.realtimeSinceStartup;
            InfinarioTrack("session_start_virtual");
        }

        public static void TrackSessionEnd() //app close
        {
            // If no spin ever lowered the global minimum, the current balance is sent instead of
            // long.MaxValue.
            if (g_coins_min == long.MaxValue)
            {
                g_coins_min = ProfileHelper.GetSoftCurrency();
            }

            // Sends the process-wide g_ values together with the last spin and the current
            // spinning session's running streaks streak_losing and streak_wining;
            // risk_level_achieved is sent minus one, as in TrackSpinEnd.
            InfinarioTrack("process_end", new Dictionary<string, object> {
                { "coins_min", g_coins_min},
                { "coins_max", g_coins_max},
                { "last_spin", last_spin},
                { "last_spin_multiplier", last_spin_multiplier},
                { "level_up_reward", g_level_up_reward},
                { "spins_won", g_spins_won},
                { "spins_lost", g_spins_lost},
                { "coins_earned", g_coins_earned},
                { "coins_bet", g_coins_bet},
                { "wins_low", g_wins_low},
                { "wins_fire", g_wins_fire},
                { "wins_big", g_wins_big},
                { "wins_mega", g_wins_mega},
                { "highest_multiplier_reached", g_highest_multiplier_reached},
                { "slots_played", g_slots_played.ToArray()},
                { "streak_losing", streak_losing},
                { "streak_wining", streak_wining},
                { "streak_losing_longest", g_streak_losing_longest},
                { "streak_winning_longest", g_streak_winning_longest},
                { "feature_games_count", g_feature_games_count},
                { "risks_possible", g_risks_possible},
                { "risks_taken", g_risks_taken},
                { "risk_level_achieved", g_risk_level_achieved-1},
                { "risk_coins_earned", g_risk_coins_earned},
                { "risk_coins_lost", g_risk_coins_lost},
                { "spins_autoplay", g_spins_autoplay}
            });

            // Infinario's session end gets only the shared player properties, which are empty
            // before the profile is initialized.
            Infinario.Infinario.GetInstance().TrackSessionEnd(GetAnyEventProperies());
        }

        public static void TrackActionNoCredits()
        {
            // slot_progression carries the user's jackpot counter only when the current slot has
            // the one id compared here; any other slot sends -1.
            InfinarioTrack("action_no_credit", new Dictionary<string, object> {
                { "player_session_spins", ProfileHelper.GetTotalSpinsOnSession()},
                { "slot_type", LevelScreenView.Instance._CurrentSlotsDefinition._SlotId},
                { "slot_progression", (LevelScreenView.Instance._CurrentSlotsDefinition._SlotId== "SlotDefTigers") ? UserModel.Instance.UserProfileVo.TigersJackpotCounter : -1}
            });
        }

        #endregion

        public static void TrackHourlyBonus(int pointer)
        {
            InfinarioTrack("hourly_bonus", new Dictionary<string, object> {
                {"pointer", pointer}
            });
        }

        /// <summary>
        /// Sends spin_bonus with no properties of its own, only the shared player properties.
        /// </summary>
        public static void TrackSpin()
        {
            InfinarioTrack("spin_bonus", new Dictionary<string, object> {
                
            });
        }
        
        public static void TrackTutorialStep(string stepId)
        {
            InfinarioTrack("tutorial_step", new Dictionary<string, object> {
                {"stepId", stepId}
            });
        }

        public static void TrackCrossPromo(string packageName, string info, int impression)
        {
            InfinarioTrack ("cross_promo", new Dictionary<string, object> {
                {"packageName", packageName},
                {"info", info},
                {"impression", impression}
            });
        }
        
        /// <summary>
        /// Checks three fixed package names for installation. Each installed one is reported to
        /// both Infinario and Firebase with its package name, and a last Infinario event carries
        /// how many were found, from 0 to 3.
        /// </summary>
        public static void TrackNordedorGames ()
        {
            bool testResult = true;
            int count = 0;
            
            if (AndroidNativeFunctions.isInstalledApp("slots.casino.slot.machine") == testResult)
            {
                InfinarioTrack ("nordedor_games", new Dictionary<string, object> {
                    {"package_name", "slots.casino.slot.machine"}
                });
                
                FirebaseTrack ("nordedor_games", new List<Parameter> {
                    new Parameter("package_name", "slots.casino.slot.machine")
                });
                
                count++;
            }
            
             if (AndroidNativeFunctions.isInstalledApp("slot.machines.casino.slots") == testResult)
            {
                InfinarioTrack ("nordedor_games", new Dictionary<string, object> {
                    {"package_name", "slot.machines.casino.slots"}
                });
                
                FirebaseTrack ("nordedor_games", new List<Parameter> {
                    new Parameter("package_name", "slot.machines.casino.slots")
                });
                
                count++;
            }
             
             if (AndroidNativeFunctions.isInstalledApp("slot.machines.casino.slots.city") == testResult)
             {
                 InfinarioTrack ("nordedor_games", new Dictionary<string, object> {
                     {"package_name", "slot.machines.casino.slots.city"}
                 });
                
                 FirebaseTrack ("nordedor_games", new List<Parameter> {
                     new Parameter("package_name", "slot.machines.casino.slots.city")
                 });
                 
                 count++;
             }

            // Sent even when count is 0.
            InfinarioTrack ("nordedor_games", new Dictionary<string, object> {
                {"count", count}
            });
        }

        #region REAL_PAYMENTS
        

        /// <summary>
        /// Stores the payment fields for TrackOfferConversion, sends them to Infinario, closes any
        /// open spinning session with end cause real_payment, and sends the same fields to Firebase
        /// without slot_type. slot_type is the slot of the last spin start, or "None" before any
        /// spin.
        /// </summary>
        public static void TrackRealPayment(string paymentSystem, string purchaseToken, string purchaseProductId, string gameProductId, string currency, double grossAmount, double baseCost, long coinsBefore)
        {
            
            _LastRealPaymentData = new Dictionary<string, object> {
                {"payment_system", paymentSystem},
                {"purchase_token", purchaseToken},
                {"purchase_product_id", purchaseProductId},
                {"game_product_id", gameProductId},
                {"currency", currency},
                {"slot_type", slot_type},
                {"grossAmount", grossAmount},
                {"base_cost", baseCost},
                {"player_credits_before", coinsBefore},
            };

            InfinarioTrack ("real_payment", _LastRealPaymentData);
            // TrackSpinEnd reports only while a spinning session is open, so a payment made
            // outside spinning adds no spinning_end event.
            TrackSpinEnd("real_payment");
            
            FirebaseTrack (AnalyticsEvents.EventRealPayment, new List<Parameter> {
                new Parameter("payment_system", paymentSystem),
                new Parameter("purchase_token", purchaseToken),
                new Parameter("purchase_product_id", purchaseProductId),
                new Parameter("game_product_id", gameProductId),
                new Parameter("currency", currency),
                new Parameter("grossAmount", grossAmount),
                new Parameter("base_cost", baseCost),
                new Parameter("player_credits_before", coinsBefore)
            });
        }
        
        public static void TrackPurchaseFailed(string purchaseProductId, string gameProductId, string fauilureReson)
        {
            InfinarioTrack (AnalyticsEvents.EventPurchaseFailed, new Dictionary<string, object> {
                {"purchase_product_id", purchaseProductId},
                {"game_product_id", gameProductId},
                {"failure_reason", fauilureReson}
            });
            
            FirebaseTrack (AnalyticsEvents.EventPurchaseFailed, new List<Parameter> {
                new Parameter("purchase_product_id", purchaseProductId),
                new Parameter("game_product_id", gameProductId),
                new Parameter("failure_reason", fauilureReson)
            });
        }
        #endregion

        /// <summary>
        /// Infinario gets the local level_up name and Firebase its predefined level-up event name.
        /// </summary>
        public static void TrackLevelUp()
        {
            InfinarioTrack (AnalyticsEvents.EventLevelUp);
            FirebaseTrack (FirebaseAnalytics.EventLevelUp);
        }

        public static void TrackOfferConversion(string popupId, string gameProductId, string type)
        {
            var properties = new Dictionary<string, object> {
                {"popup_id", popupId},
                {"game_product_id", gameProductId},
                {"type", type}
            };
            
            // Only a "buy" conversion made after at least one real payment in this process gets
            // payment fields, and they are those of the latest payment, since _LastRealPaymentData
            // is never cleared.
            if (type == "buy" && _LastRealPaymentData != null)
            {
                properties.Merge(_LastRealPaymentData);
            }
            InfinarioTrack ("offer_conversion", properties);
        }

        public static void TrackImpression(string popUpId)
        {
            InfinarioTrack ("impression", new Dictionary<string, object> {
                {"popup_id", popUpId}
            });
        }

        public static void TrackAdEvent(string placement)
        {
            InfinarioTrack ("ad_benchmark_event", new Dictionary<string, object> {
                {"placement", placement}
            });
        }


        public static void TrackSpinCompleted(long winCredits, int winId)
        {
            InfinarioTrack ("spin_completed", new Dictionary<string, object> {
                {"win_credit", winCredits},
                {"win_id", winId}
            });
        }
        
        public static void TrackGroup(string info)
        {
            InfinarioTrack ("group", new Dictionary<string, object> {
                {"group_type", info}
            });
        }

        public static void TrackTester()
        {
            InfinarioTrack ("tester", new Dictionary<string, object> {
                {"uid", Infinario.Utils.GenerateCookieId()}
            });
        }
        
        /// <summary>
        /// Both virtual currency methods have empty bodies, so calls record nothing.
        /// </summary>
        public static void TrackEarnVirtualCurrency(string virtualCurrencyName="credits", long value=0, string source="")
        {
        }

        public static void TrackSpendVirtualCurrency(string virtualCurrencyName="credits", long value=0, string source="")
        {
        }

        /// <summary>
        /// Closes the current spinning session by sending its counters as spinning_end, at most
        /// once per session. It reports only while m_reported is 0 and then sets it to 1, so
        /// repeated calls, or calls before any spin, send nothing. The end cause action_no_credit
        /// marks the session as broke.
        /// </summary>
        public static void TrackSpinEnd(string endCause)
        {
            bool i_wasBroke = false;
            if (endCause == "action_no_credit")
            {
                i_wasBroke = true;
            }

            if (m_reported == 0)
            {
                m_reported = 1;

                double difference = 0;
                double linearD = 0f;
                double linearSD = 0f;
                // The statistics need at least two recorded spins; otherwise all three are sent as
                // 0.
                if (m_StatsSpin.Count >= 2)
                {
                    double start = m_StartCoinsInSpin;
                    double finish = m_StatsSpin[m_StatsSpin.Count - 1];
                    // difference is the average change per spin along a straight line from the
                    // starting balance to the last balance; each recorded balance k is compared
                    // with that line at step k+1.
                    difference = (finish - start) / m_StatsSpin.Count;

                    double sum = 0;
                    double sumSquared = 0;
                    for (int k = 0; k < m_StatsSpin.Count; k++)
                    {
                        long val = m_StatsSpin[k];
                        double d = val - (difference * (k + 1) + start);
                        sum += d;
                        sumSquared += System.Math.Pow(d, 2);
                    }
                    // linearD is the mean signed deviation from the line and linearSD the root
                    // mean square deviation.
                    linearD = sum / m_StatsSpin.Count;
                    linearSD = System.Math.Sqrt(sumSquared / m_StatsSpin.Count);

                    // All three are then expressed as fractions of the starting balance. Example:
                    // start 1000 with balances 900 and 1100 gives a step of 50 and deviations -150
                    // and 0, so difference 0.05, linearD -0.075 and linearSD about 0.10607.
                    difference = difference / start;
                    linearD = linearD / start;
                    linearSD = linearSD / start;
                }

                // duration is whole seconds since StartTimer. The stats are sent as percentages
                // truncated to three decimals: multiplied by 100000, cast to long, divided by
                // 1000, so 0.10607 becomes 10.606 and -0.075 becomes -7.5.
                InfinarioTrack ("spinning_end", new Dictionary<string, object> {
                    { "coins_starting", coins_starting},
                    { "coins_min", coins_min},
                    { "coins_max", coins_max},
                    { "level_up_reward", level_up_reward},
                    { "end_cause", endCause},
                    { "was_broke", i_wasBroke},
                    { "last_spin", last_spin},
                    { "last_spin_multiplier", last_spin_multiplier},
                    { "spins_won", spins_won},
                    { "spins_lost", spins_lost},
                    { "coins_earned", coins_earned},
                    { "coins_bet", coins_bet},
                    { "wins_low", wins_low},
                    { "wins_fire", wins_fire},
                    { "wins_big", wins_big},
                    { "wins_mega", wins_mega},
                    { "highest_multiplier_reached", highest_multiplier_reached},
                    { "duration", (int) (Time.realtimeSinceStartup- m_StartTime)},
                    { "slot_type", slot_type},
                    { "streak_losing", streak_losing},
                    { "streak_wining", streak_wining},
                    { "streak_losing_longest", streak_losing_longest},
                    { "streak_winning_longest", streak_winning_longest},
                    { "feature_games_count", feature_games_count},
                    { "risks_possible", risks_possible},
                    { "risks_taken", risks_taken},
                    { "risk_level_achieved", risk_level_achieved-1},
                    { "risk_coins_earned", risk_coins_earned},
                    { "risk_coins_lost", risk_coins_lost},
                    { "spins_autoplay", spins_autoplay},
                    { "stats_difference", (((long)((difference*100000)))/1000f)},
                    { "stats_linear_deviation", (((long)(linearD*100000)))/1000f},
                    { "stats_linear_standard_deviation", (((long)((linearSD*100000)))/1000f)}
                });
            }
        }

        /// <summary>
        /// The level screen id is extended with the current slot id as LevelScreen/&lt;slot id&gt;;
        /// the id then goes to Google Analytics, to Firebase as the current screen, and as a
        /// screen_open event.
        /// </summary>
        public static void TrackScreenOpen(string screenId)
        {

            if (screenId == "LevelScreen")
            {
                screenId = screenId + "/" + LevelScreenView.Instance._CurrentSlotsDefinition._SlotId;
            }
            GoogleAnalyticsV4.LogScreen(screenId);
            FirebaseAnalytics.SetCurrentScreen (screenId, null);
            FirebaseTrack (AnalyticsEvents.EventScreenOpen, new List<Parameter> {
                new Parameter("screen_id", screenId)
            });
        }

        public static void TrackButtonClick(string buttonName)
        {
            FirebaseTrack (AnalyticsEvents.EventButtonClick, new List<Parameter> {
                new Parameter("button_name", buttonName)
            });
        }
        
        public static void TrackEvent (string s, string s2, string s3 = null, long i = 0)
        {
            
        }
        
        /// <summary>
        /// Writes the message to the Unity error log with a TSLog prefix, then to Google Analytics
        /// as an exception with the flag set to true, and to Firebase as an exception event.
        /// </summary>
        public static void TrackException(string messsage)
        {
            Debug.LogError("TSLog e: " + messsage);
                        
            GoogleAnalyticsV4.LogException(messsage, true);
            FirebaseTrack (AnalyticsEvents.EventException, new List<Parameter> {
                new Parameter("exception_message", messsage)
            });
        }

        /// <summary>
        /// Only logs a warning locally; nothing is sent to any analytics service.
        /// </summary>
        public static void TrackDebug(string messsage)
        {
            Debug.LogWarning("TSLog w: " + messsage);
        }

        /// <summary>
        /// Called at each spin start. It records the slot, opens a fresh spinning session when the
        /// previous one was reported or none existed, then updates the minimum balance, the
        /// autoplay count and the total bet.
        /// </summary>
        public static void ReportSpinStart(long currentCoins, long bet, bool autoplay)
        {
            slot_type = LevelScreenView.Instance._CurrentSlotsDefinition._SlotId;

            // Keeps g_slots_played free of duplicates.
            if (g_slots_played.IndexOf(slot_type) == -1)
            {
                g_slots_played.Add(slot_type);
            }

            // Sessions open lazily: the first spin after a report, or the first spin ever, resets
            // every session counter to the current balance or zero and restarts the duration
            // timer.
            if (m_reported == 1 || m_reported == -1)
            {
                m_reported = 0;

                var coinsStarting = currentCoins;
                coins_starting = coinsStarting;
                coins_min = coinsStarting;
                coins_max = coinsStarting;
                coins_bet = 0;
                coins_earned = 0;
                spins_won = 0;
                spins_lost = 0;
                level_up_reward = 0;
                wins_low = 0;
                wins_fire = 0;
                wins_big = 0;
                wins_mega = 0;
                highest_multiplier_reached = 0;

                feature_games_count = 0;

                streak_losing = 0;
                streak_wining = 0;
                streak_losing_longest = 0;
                streak_winning_longest = 0;

                spins_autoplay = 0;

                risks_possible = 0;
                risks_taken = 0;
                risk_level_achieved = 1;
                risk_coins_earned = 0;
                risk_coins_lost = 0;
                risk_coins_bet = 0;

                m_StatsSpin = new List<long>();
                StartTimer();
            }

            // True only for the first spin after a reset, since ReportSpinEnd adds one entry per
            // spin; it records the balance the statistics are measured from.
            if (m_StatsSpin.Count == 0)
            {
                m_StartCoinsInSpin = currentCoins;
            }

            // The minimum counts the balance after placing the bet: 1000 coins with a bet of 50
            // records 950 if that is lower than the current minimum.
            if ((currentCoins-(bet)) < coins_min)
            {
                coins_min = currentCoins-bet;
            }

            if (coins_min < g_coins_min)
            {
                g_coins_min = coins_min;
            }

            if (autoplay)
            {
                spins_autoplay ++;
                g_spins_autoplay ++;
            }

            coins_bet += bet;
            g_coins_bet +=bet;
        }

        /// <summary>
        /// Adds the reward to both totals and raises the session and global maxima to the profile's
        /// soft currency plus the reward when that is higher.
        /// </summary>
        public static void ReportLevelUpReward(long levelUpReward)
        {
            g_level_up_reward +=levelUpReward;
            level_up_reward += levelUpReward;
           
            if (ProfileHelper.GetSoftCurrency()+levelUpReward > coins_max)
            {
                coins_max = ProfileHelper.GetSoftCurrency()+levelUpReward;
            }

            if (coins_max > g_coins_max)
            {
                g_coins_max = coins_max;
            }
        }

        /// <summary>
        /// Called at each spin end; currentCoins plus coinsWin is taken as the balance after the
        /// spin, recorded for the statistics and checked against the maxima.
        /// </summary>
        public static void ReportSpinEnd(long currentCoins, long coinsWin, float totalWinMultiplier, bool featureGame)
        {
            m_StatsSpin.Add (currentCoins+coinsWin);

            coins_earned +=coinsWin;
            g_coins_earned +=coinsWin;
            if (currentCoins+coinsWin > coins_max)
            {
                coins_max = currentCoins+coinsWin;
            }

            if (coins_max > g_coins_max)
            {
                g_coins_max = coins_max;
            }

            if (featureGame)
            {
                feature_games_count ++;
                g_feature_games_count ++;
            }

            last_spin_multiplier = totalWinMultiplier;
            if (highest_multiplier_reached < totalWinMultiplier)
            {
                highest_multiplier_reached = totalWinMultiplier;
            }

            if(highest_multiplier_reached > g_highest_multiplier_reached)
            {
                g_highest_multiplier_reached = highest_multiplier_reached;
            }



            // The multiplier picks the win category: above 0 and below 5 is win, 5 to under 10
            // fire, 10 to under 20 big, 20 or more mega, and 0 or less lose; 7.5 counts as fire.
            if ((totalWinMultiplier > 0) && (totalWinMultiplier < 5))
            {
                wins_low ++;
                g_wins_low ++;
                last_spin = "win";
            }else
            if ((totalWinMultiplier >= 5) && (totalWinMultiplier < 10))
            {
                wins_fire ++;
                g_wins_fire ++;
                last_spin = "fire";
            }else
            if ((totalWinMultiplier >= 10) && (totalWinMultiplier < 20))
            {
                wins_big ++;
                g_wins_big ++;
                last_spin = "big";
            }else
            if ((totalWinMultiplier >= 20))
            {
                wins_mega ++;
                g_wins_mega ++;
                last_spin = "mega";
            }else
            {
                last_spin = "lose";
            }

            // Won and lost are decided by coinsWin, not by the multiplier category. A win adds a
            // possible risk, breaks the losing streak and extends the winning streak, and the
            // longest streak feeds the global maximum.
            if (coinsWin > 0)
            {
                spins_won ++;
                g_spins_won ++;

                risks_possible ++;
                g_risks_possible ++;
                
                streak_losing = 0;
                streak_wining ++;

                if (streak_wining > streak_winning_longest)
                {
                    streak_winning_longest = streak_wining;
                }

                if (streak_winning_longest > g_streak_winning_longest)
                {
                    g_streak_winning_longest = streak_winning_longest;
                }
          

            }
            else
            {
                // A spin with no coins won is counted as lost, with the streak handling mirrored
                // for losing.
                spins_lost ++;
                g_spins_lost ++;

                streak_wining= 0;
                streak_losing ++;

                if (streak_losing > streak_losing_longest)
                {
                    streak_losing_longest = streak_losing;
                }

                if (streak_losing_longest > g_streak_losing_longest)
                {
                    g_streak_losing_longest = streak_losing_longest;
                }
                

            }
        }

        /// <summary>
        /// Records one risk round. With winDouble 0 the stake is lost; otherwise the net gain is
        /// added, so staking 100 and getting 200 adds 100 to risk_coins_earned.
        /// </summary>
        public static void ReportRisk(long playerCurrency, long doubleCoins, long winDouble, int riskLevelAchieved)
        {
            risks_taken ++;
            g_risks_taken ++;
            if (winDouble == 0)
            {
                risk_coins_lost +=doubleCoins;
                g_risk_coins_lost += doubleCoins;
            }
            else
            {
                risk_coins_earned +=winDouble-doubleCoins;
                g_risk_coins_earned += winDouble-doubleCoins;
            }

            // The session risk level rises only on a successful risk, while the global level rises
            // on any higher reported level; both are sent minus one.
            if ((riskLevelAchieved > risk_level_achieved) && (winDouble != 0))
            {
                risk_level_achieved = riskLevelAchieved;
            }

            if (riskLevelAchieved > g_risk_level_achieved)
            {
                g_risk_level_achieved = riskLevelAchieved;
            }

            // The balance plus the risk winnings may set a new session maximum, which then feeds
            // the global maximum.
            if (playerCurrency+winDouble > coins_max)
            {
                coins_max = playerCurrency+winDouble;
            }

            if (coins_max > g_coins_max)
            {
                g_coins_max = coins_max;
            }

        }

        /// <summary>
        /// Starts the spinning session duration clock; ReportSpinStart calls it when a session
        /// opens.
        /// </summary>
        public static void StartTimer()
        {
            m_StartTime = Time.realtimeSinceStartup;
        }
        #endregion
        
        private static long lastSpin = 1;
    }
}
