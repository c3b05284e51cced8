/*
 * Drives sign-in and profile loading for the player, then keeps the profile saved. Init starts the
 * Firebase and Facebook scripts, and InitComplete must be called once for each of them; after the
 * second call, TryAutoLogin signs in anonymously on a first run and tries Facebook otherwise. When
 * LogInComplete is called, the device cookie (user ids seen on this device) is taken from local
 * storage or read from the server by device id. Next the local profile backup is loaded and the
 * server profile requested, and the two read callbacks choose a winner and end in
 * InitUserProfileComplete. From then on Update writes the profile locally and to the server
 * whenever its Version has grown.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model.facebook;
using Assets.Main.src.app.model.firebase;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.storage;
using UnityEngine;

namespace Assets.Main.src.app.model.user
{
    public class UserModel : MonoBehaviour
    {
        #region var

        /// <summary>
        /// Set in Awake, so the last instance to wake replaces any earlier one.
        /// </summary>
        public static UserModel Instance;

        #endregion

        #region NESTED

        public FirebaseScript FirebaseScript;
        public FacebookScript FacebookScript;
        /// <summary>
        /// Ordered ids of users who finished a profile load here, with the newest last; kept under
        /// COOKIE_VO_KEY locally and under the device id on the server.
        /// </summary>
        public CookieVo CookieVo;
        private const string COOKIE_VO_KEY = "CookieVo";
        /// <summary>
        /// May briefly hold the local backup while a server read is pending; it is settled only
        /// once _isProfileInitialized is true.
        /// </summary>
        public UserProfileVo UserProfileVo;
        private const string USER_PROFILE_VO_KEY = "UserProfileVo";
        /// <summary>
        /// Version last written by SaveUserProfile; reset to 0 on each profile init so the next
        /// save check passes.
        /// </summary>
        private long m_lastSavedProfileVersion;
        /// <summary>
        /// Gates SaveUserProfile so that nothing is written before a profile has been chosen.
        /// </summary>
        public bool _isProfileInitialized;

        #endregion

        #region Serialize data

        /// <summary>
        /// Seconds between save checks in Update.
        /// </summary>
        private const float REFRESH_SAVE_TIME = 1;
        private float m_saveTime = REFRESH_SAVE_TIME;
        /// <summary>
        /// Service inits still expected to report through InitComplete.
        /// </summary>
        public int WaitInitCount = 2;
        /// <summary>
        /// Retry counters for the two server-read callbacks; each allows two re-reads and resets to
        /// 0 on the third miss.
        /// </summary>
        private int _notMyProfileCounter;
        private int _nullProfileFromCookieCounter;
        /// <summary>
        /// Counts profile inits since the last Facebook button press; values above 1 are reported.
        /// </summary>
        public int _initProfileCounterWithoutLoginButtonClick = 0;

        #endregion

        private void Awake()
        {
            // DontDestroyOnLoad keeps this object, and so Instance, alive across scene loads.
            Instance = this;
            DontDestroyOnLoad(this);
        }

        private void Start()
        {
        }

        public void Init()
        {
            // Reset before either script starts, so a repeated Init waits for two fresh
            // completions: 2, 1, 0, then TryAutoLogin runs once.
            WaitInitCount = 2;
            FirebaseScript.Init();
            FacebookScript.Init();
        }

        public void InitComplete(string source)
        {
            // Only the call that brings the count to exactly 0 logs in; a third call makes it -1,
            // skips login and is reported.
            WaitInitCount--;
            if (WaitInitCount == 0)
            {
                TryAutoLogin();
            }

            if (WaitInitCount < 0)
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ <0 WaitInitCount:" + WaitInitCount);
            }
        }

        public void TryAutoLogin()
        {
            // A game-state session counter of 0 or less marks a first run, which signs in
            // anonymously and sends first-run analytics; later runs try to restore the Facebook
            // session.
            if (GameModel.Instance._GameStateVo.SessionCounter <= 0)
            {
                LoginAnonymous();
                AnalyticsWrapper.TrackFirstRun();
                AnalyticsWrapper.TrackNordedorGames();
            }
            else
            {
                FacebookScript.TryAutoLoginOnLoading();
            }

        }

        private void InitCookies()
        {
            // The local cookie is used only when it holds at least one id; otherwise the server
            // copy is requested by device id and InitCookieFromServerComplete continues.
            CookieVo = SimpleLocalStorage.Get<CookieVo>(COOKIE_VO_KEY);
            if (CookieVo.IsNullOrDestroyed() || CookieVo.UserIds.Count <= 0)
            {
                FirebaseScript.ReadCookie(SystemInfo.deviceUniqueIdentifier);
            }
            else
            {
                InitUserProfile();
            }
        }

        public void InitCookieFromServerComplete(CookieVo cookie)
        {
            // A null server cookie keeps whatever was loaded locally, which may itself be null;
            // SaveCookie rebuilds it in that case.
            if (cookie != null)
                CookieVo = cookie;
            InitUserProfile();
        }

        private void SaveCookie()
        {
            // A missing cookie is rebuilt from the current id alone. Otherwise the id is appended
            // only if it differs from the last entry, so [A, B] with current A becomes [A, B, A],
            // while current B leaves it unchanged.
            if (CookieVo.IsNullOrDestroyed())
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ snazil som sa ulozit null cookie(" + SystemInfo.deviceUniqueIdentifier + ") UserProfileVo.UserId: +(" + UserProfileVo.UserId + ")");
                CookieVo = new CookieVo(GetCurrentUserId());
            }
            else if (GetCookieLastuserId() != GetCurrentUserId())
            {
                CookieVo.UserIds.Add(GetCurrentUserId());
            }

            // Written locally and to the server, so InitCookies can fall back to the server copy
            // when the local one is missing.
            SimpleLocalStorage.Set(COOKIE_VO_KEY, CookieVo);
            FirebaseScript.WriteCookie(SystemInfo.deviceUniqueIdentifier, CookieVo);
        }

        private string GetCookieLastuserId()
        {
            // Empty string when there is no cookie or it holds no ids, which callers treat as no
            // previous user.
            var currentUserId = "";
            if (!CookieVo.IsNullOrDestroyed() && CookieVo.UserIds.Any())
            {
                currentUserId = CookieVo.UserIds[CookieVo.UserIds.Count - 1];
            }
            return currentUserId;
        }

        public void FacebookButtonClick()
        {
            // Resets the counter so the profile load after this explicit login is not reported. A
            // null or anonymous profile logs in with Facebook; otherwise the button logs out.
            _initProfileCounterWithoutLoginButtonClick = 0;
            if (UserProfileVo == null || UserProfileVo.IsAnonymous)
            {
                LoginWithFacebook();
            }
            else
            {
                LogOut();
            }
        }

        private void LoginWithFacebook()
        {
            // The loading screen stays visible until InitUserProfileComplete hides it.
            ScreenHolder.Instance.ShowLoading();
            FacebookScript.CallFBLogin();
        }

        public void LoginAnonymous()
        {
            ScreenHolder.Instance.ShowLoading();
            FirebaseScript.FirebaseLoginAnonymous();
        }

        public void LogInComplete()
        {
            // Notifies the bootstrap first, then starts the cookie and profile chain.
            MainContextBootstrap.Instance.LogInComplete();
            InitCookies();
        }

        private void LogOut()
        {
            // An anonymous Firebase user stays signed in; only a non-anonymous user is signed out
            // of both Firebase and Facebook.
            if (!FirebaseScript.User.IsAnonymous)
            {
                FirebaseScript.SignOut();
                FacebookScript.CallFBLogout();
            }
        }

        public void LogOutComplete()
        {
            // After a logout, play continues under a fresh anonymous sign-in.
            LoginAnonymous();
        }

        public string GetCurrentUserId()
        {
            // Empty when no Firebase user is signed in; an empty id is reported but still
            // returned, so callers must cope with it.
            string userId = string.Empty;
            if (FirebaseScript.User != null)
            {
                userId = FirebaseScript.User.UserId;
            }
            if (string.IsNullOrEmpty(userId))
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: string.IsNullOrEmpty(uid)!!!!");
            }

            return (userId);
        }

        private void InitUserProfile()
        {
            // The backup is loaded first so the server callbacks can compare against it. The false
            // argument is used for reads by the current id; reads by the cookie's last id pass
            // true.
            UserProfileVo = SimpleLocalStorage.Get<UserProfileVo>(USER_PROFILE_VO_KEY);
            FirebaseScript.ReadUserProfile(GetCurrentUserId(), false);
        }

        public void ReadUserProfileFromServerComplete(UserProfileVo profileVo)
        {
            // Resolves the server result against the local backup and cookie, and finishes with
            // InitUserProfileComplete unless it starts another read.
            var lastUsedId = GetCookieLastuserId();
            if (profileVo == null)
            {
                // No server profile: if the cookie names a previous user, read that user's profile
                // instead and let that read finish the init.
                if (!string.IsNullOrEmpty(lastUsedId))
                {
                    FirebaseScript.ReadUserProfile(lastUsedId, true);
                    return;
                }
                else
                {
                    // No cookie user either: keep the backup, re-stamping it with the current id
                    // if it belonged to someone else; with no backup, start a fresh profile and
                    // cookie.
                    if (!UserProfileVo.IsNullOrDestroyed())
                    {
                        if (UserProfileVo.UserId == GetCurrentUserId())
                        {
                            AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - nemam cookie, nemam profil na serveri, lokalny profil patri mne - nic nrobim necham lokalny profil");
                        }
                        else
                        {
                            AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - nemam cookie, nemam profil na serveri, lokalny profil nie je moj - akceptujem lokalny profil a migrujem an svoj");
                            UserProfileVo.UserId = GetCurrentUserId();
                        }
                    }
                    else
                    {
                        UserProfileVo = new UserProfileVo(GetCurrentUserId());
                        CookieVo = new CookieVo(GetCurrentUserId());
                    }
                }
            }
            else
            {
                if (profileVo.UserId == GetCurrentUserId())
                {
                    // The server profile is ours: take it when there is no backup or the backup
                    // belongs to another user.
                    if (UserProfileVo == null)
                    {
                        UserProfileVo = profileVo;
                    }
                    else if (UserProfileVo.UserId == profileVo.UserId)
                    {
                        // Same owner on both sides: the higher Version wins, ties go to the
                        // server, and ForceOverrideVersion makes the server win regardless. Server
                        // 5 with local 7 keeps local; 7 and 7 takes server.
                        if (profileVo.Version >= UserProfileVo.Version || profileVo.ForceOverrideVersion)
                        {
                            UserProfileVo = profileVo;
                        }
                        else
                        {
                            AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: lokalna verzia profilu je vacsia ako na serveri!");
                        }
                    }
                    else
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: naposledy tu bol prihlaseny niekto iny nahradim svojim profilom zo serveru");
                        UserProfileVo = profileVo;
                    }
                }
                else
                {
                    // The server returned another user's profile: re-read the current id while the
                    // counter is 1 or 2; the third mismatch resets it and falls through.
                    _notMyProfileCounter++;
                    if (_notMyProfileCounter < 3)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") - server profil nie je moj loadni este raz tryNo(" + _notMyProfileCounter + ")");
                        FirebaseScript.ReadUserProfile(GetCurrentUserId(), false);
                        return;
                    }
                    _notMyProfileCounter = 0;

                    // After the retries, a backup owned by the current user is kept; otherwise the
                    // server profile is adopted and re-stamped with the current id.
                    if (!UserProfileVo.IsNullOrDestroyed())
                    {
                        if (UserProfileVo.UserId == GetCurrentUserId())
                        {
                            AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - server profil nie je moj, nacitam z mojej lokalnej zalohy!");
                        }
                        else
                        {
                            AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - server profil nie je moj, lokalna zaloha nie je moja, akceptujem server profil!");
                            UserProfileVo = profileVo;
                            UserProfileVo.UserId = GetCurrentUserId();
                        }
                    }
                    else
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") - server profil nie je moj, lokalna zaloha je NULL, akceptujem server profil!");
                        UserProfileVo = profileVo;
                        UserProfileVo.UserId = GetCurrentUserId();
                    }
                }
            }
            InitUserProfileComplete();
        }

        /// <summary>
        /// Picks the profile after a read by the cookie's last user id, where getting another
        /// user's profile is expected.
        /// </summary>
        public void ReadUserProfileCookieFromServerComplete(UserProfileVo profileVo)
        {
            if (profileVo == null)
            {
                // Nothing on the server and no backup: re-read the current user's profile up to
                // twice, then create a fresh profile.
                if (UserProfileVo == null)
                {
                    _nullProfileFromCookieCounter++;
                    if (_nullProfileFromCookieCounter < 3)
                    {
                        AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(NULL) - nacitam server profil z cookie ktory neexistuje, skusim nacitat profil aktualnehu usera este raz, pokusNo(" + _nullProfileFromCookieCounter + ")");
                        FirebaseScript.ReadUserProfile(GetCurrentUserId(), false);
                        return;
                    }
                    _nullProfileFromCookieCounter = 0;
                    AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(NULL) - nacitam  server profil z cookie na ktory neexistuje, nemam lokalnu zalohu, vytvaram novy profil!!! ");
                    UserProfileVo = new UserProfileVo(GetCurrentUserId());
                }
                else if (UserProfileVo.IsAnonymous || UserProfileVo.UserId == GetCurrentUserId())
                {
                    // An anonymous backup, or one we already own, is kept and stamped with the
                    // current id; any other backup is replaced by a fresh profile.
                    AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - nacitam  server profil z cookie ktory neexistuje, mam lokalnu zalohu ktoru si vezmem");
                    UserProfileVo.UserId = GetCurrentUserId();
                }
                else
                {
                    AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(NULL) currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - nacitam  server profil z cookie ktory neexistuje, mam lokalnu zalohu ktora nie je moja alebo nie je anonymna - vytvaram novy profil");
                    UserProfileVo = new UserProfileVo(GetCurrentUserId());
                }
            }
            else if (profileVo.UserId == GetCurrentUserId())
            {
                // The cookie read returned the current user's own profile, so it is taken as is.
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") localProfileId(" + (UserProfileVo == null ? "NULL" : UserProfileVo.UserId) + ") - vratil sa mi moj server profil az z cookie to by sa nemalo diat");
                UserProfileVo = profileVo;
            }
            else if (profileVo.IsAnonymous)
            {
                // An anonymous previous user's profile keeps its progress and is re-stamped with
                // the current id.
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ak bol predo mnou prihlaseny anonym zmigrujem jeho profil na moj profil");
                UserProfileVo = profileVo;
                UserProfileVo.UserId = GetCurrentUserId();
            }
            else if (FirebaseScript.User.IsAnonymous)
            {
                // The previous user is not anonymous but the current Firebase user is: start fresh
                // rather than take that user's progress.
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ ak som tu nebol ja ale nejaky iny facebook user tak si zmazal lokalnu kesku alebo sa odlasil tak pojde odzaciatku");
                UserProfileVo = new UserProfileVo(GetCurrentUserId());
            }
            else if (!UserProfileVo.IsNullOrDestroyed() && UserProfileVo.UserId == GetCurrentUserId())
            {
                // Both users are non-anonymous: our own backup is kept if there is one, otherwise
                // a fresh profile is made.
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") localProfileId(" + UserProfileVo.UserId + ") - nacitam z profil z cookie, prisiel profil ktory nie je moj, zachranujem profil z lokalu");
            }
            else
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ cookieId(" + SystemInfo.deviceUniqueIdentifier + ") serverProfileId(" + profileVo.UserId + ") currentUserId(" + GetCurrentUserId() + ") localProfileId(NULL) - nacitam z profil z cookie, prisiel profil ktory nie je moj a nie je anonymny, ja nie som anonymny, nemam svoju lokalnu zalohu, - vytvaram novy profil!");
                UserProfileVo = new UserProfileVo(GetCurrentUserId());
            }
            InitUserProfileComplete();
        }

        void InitUserProfileComplete()
        {
            // The second and later inits since the last button press are reported.
            _initProfileCounterWithoutLoginButtonClick++;
            if (_initProfileCounterWithoutLoginButtonClick > 1)
            {
                AnalyticsWrapper.TrackException(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: cookieId(" + SystemInfo.deviceUniqueIdentifier + ")  _initProfileCounterWithoutLoginButtonClick > 1  count:" + _initProfileCounterWithoutLoginButtonClick);
            }

            AnalyticsWrapper.TrackSessionLogin();
            // Records the current user in the device cookie, locally and on the server.
            SaveCookie();
            UserProfileVo.IsAnonymous = FirebaseScript.User.IsAnonymous;
            UserProfileVo.AdvertisingId = AndroidNativeFunctions.AndroidAdvertisementId();
            // Incremented before SetTestGroupsConstants, so a brand-new profile shows
            // SessionCounter 1 there.
            UserProfileVo.SessionCounter++;
            // With the saved version at 0 and Version bumped by Save at the end, Version is at
            // least 1, so the next Update writes this profile.
            m_lastSavedProfileVersion = 0;
            _isProfileInitialized = true;
            SetTestGroupsConstants();
            // Listeners are told only after the profile and test group are final.
            ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.Dispatch();
            ProfileHelper.SIGNAL_SOFTCURRENCY_BALANCE_CHANGED.Dispatch(0, "DEFAULT", false);
            ScreenHolder.Instance.HideLoading();
            MainContextBootstrap.Instance.InitUserProfileComplete();
            UserProfileVo.Save();
        }

        private void SetTestGroupsConstants()
        {
            // An unassigned group on the first session gets a balance of 1000 times
            // ECO_MULTIPLIER, replacing the constructor's SoftCurrency, and a group drawn from 0
            // and 6. An unassigned group on a later session becomes 0.
            if (UserProfileVo.TestGroup == -1 && UserProfileVo.SessionCounter == 1)
            {
                UserProfileVo.SoftCurrency = 1000 * AllDefinitions.ECO_MULTIPLIER;
                UserProfileVo.TestGroup = Randomizer.RandomObject(new[] { 0, 6 });
            }
            else if (UserProfileVo.TestGroup == -1)
            {
                UserProfileVo.TestGroup = 0;
            }

            // NEW_ECONOMY ends false on every path; groups 1 to 5 move to 0, while 0, 6 and other
            // values stay.
            AllDefinitions.NEW_ECONOMY = false;
            switch (UserProfileVo.TestGroup)
            {
                case 0:
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    AllDefinitions.NEW_ECONOMY = false;
                    UserProfileVo.TestGroup = 0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes only after init and only when Version has passed the last write: last 3, Version
        /// 4 writes and records 4; a repeat check at 4 does nothing.
        /// </summary>
        public void SaveUserProfile()
        {
            if (_isProfileInitialized && UserProfileVo.Version > m_lastSavedProfileVersion)
            {
                SimpleLocalStorage.Set(USER_PROFILE_VO_KEY, UserProfileVo);
                FirebaseScript.WriteUserProfile(GetCurrentUserId(), UserProfileVo);
                m_lastSavedProfileVersion = UserProfileVo.Version;
            }
        }

        public void ClearProfile()
        {
            // Deletes every PlayerPrefs key, then creates a new profile and cookie for the current
            // user and pushes both to the server.
            PlayerPrefs.DeleteAll();
            GameModel.Instance.Init();
            UserProfileVo = new UserProfileVo(GetCurrentUserId());
            CookieVo = new CookieVo(GetCurrentUserId());
            FirebaseScript.WriteCookie(SystemInfo.deviceUniqueIdentifier, CookieVo);
            FirebaseScript.WriteUserProfile(GetCurrentUserId(), UserProfileVo);
            // Marks the new profile's Version as saved, so Update does not write it again until it
            // changes.
            m_lastSavedProfileVersion = UserProfileVo.Version;
            ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.Dispatch();
            ProfileHelper.SIGNAL_SOFTCURRENCY_BALANCE_CHANGED.Dispatch(0, "DEFAULT", false);
        }

        public void Update()
        {
            // Counts down frame time and restarts at REFRESH_SAVE_TIME without carrying the
            // overshoot, so checks come slightly more than a second apart.
            m_saveTime -= Time.deltaTime;
            if (m_saveTime <= 0)
            {
                m_saveTime = REFRESH_SAVE_TIME;
                SaveUserProfile();
            }
        }
    }
}
