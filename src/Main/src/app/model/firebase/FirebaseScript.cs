/*
 * Connects the app to Firebase. Init makes sure the platform dependencies are available, then sets
 * up remote config and sign-in and reports "firebase" to UserModel as initialized. Sign-in, either
 * anonymous or with a Facebook access token, ends in LogInComplete, which compares the cached User
 * with Auth.CurrentUser and tells UserModel when a new user has signed in; SignOut does the
 * matching check for sign-out. Cookie and user profile records are written and read as raw JSON
 * under "cookies/<id>" and "users/<id>", and read results go to UserModel callbacks. Remote config
 * starts from the bundled server config and pushes fetched values to ServerModel, and every async
 * step reports cancellations and faults through AnalyticsWrapper instead of throwing.
 */
using Firebase;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;
using Firebase.Auth;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;
using Facebook.Unity;
using Newtonsoft.Json;
using Firebase.RemoteConfig;
using Assets.Main.src.app.model.server;
using Firebase.Database;

namespace Assets.Main.src.app.model.firebase
{
    public class FirebaseScript : MonoBehaviour
    {
        /// <summary>
        /// Set in InitializeLogin and null until then, so the sign-in methods and SignOut need Init
        /// to have reached InitializeFirebase first.
        /// </summary>
        public FirebaseAuth Auth;

        /// <summary>
        /// The last signed-in user this component has seen; LogInComplete and SignOut compare it
        /// with Auth.CurrentUser to tell a sign-in from a sign-out.
        /// </summary>
        public FirebaseUser User;

        /// <summary>
        /// Starts as UnavailableOther and is overwritten by Init, possibly from inside the
        /// FixDependenciesAsync continuation.
        /// </summary>
        private DependencyStatus m_dependencyStatus = DependencyStatus.UnavailableOther;

        /// <summary>
        /// Remote config defaults, filled by InitializeRemoteConfig and keyed by the same
        /// "server_config" name that is read back later.
        /// </summary>
        private Dictionary<string, object> defaultConfig = new Dictionary<string, object>();

        public void Init()
        {
            // CheckDependencies runs synchronously. The async fix is attempted only when it
            // reports something other than Available, and Firebase is initialized only once the
            // status is Available.
            m_dependencyStatus = FirebaseApp.CheckDependencies();
            if (m_dependencyStatus != DependencyStatus.Available)
            {
                // ContinueWith is given no scheduler here or in the other continuations, so these
                // callbacks are not guaranteed to run on Unity's main thread.
                FirebaseApp.FixDependenciesAsync().ContinueWith(delegate(Task task)
                {
                    if (task.IsCanceled)
                    {
                        AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: FixDependenciesAsync was canceled. ");
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        AnalyticsWrapper.TrackException(string.Concat(new object[]
                        {
                    base.GetType().Name,
                    "/",
                    MethodBase.GetCurrentMethod().Name,
                            "/ error: - FixDependenciesAsync encountered an error: ", 
                            task.Exception
                        }));
                        return;
                    }
                    // Checks again after the fix, because a completed fix task does not by itself
                    // mean that every dependency is now available.
                    m_dependencyStatus = FirebaseApp.CheckDependencies();
                    if (m_dependencyStatus == DependencyStatus.Available)
                    {
                        this.InitializeFirebase();
                    }
                    else
                    {
                        AnalyticsWrapper.TrackException(string.Concat(new object[]
                        {
                    base.GetType().Name,
                    "/",
                    MethodBase.GetCurrentMethod().Name,
                            "/ error: - Could not resolve all Firebase dependencies: ", 
                            this.m_dependencyStatus
                        }));
                    }
                });
            }
            else
            {
                this.InitializeFirebase();
            }

        }

        //LOGIN
        //**********************************************************************
        private void InitializeFirebase()
        {
            // Runs the database setup, then remote config (which initializes ServerModel from the
            // defaults), then the auth listeners. InitComplete is reported right afterwards,
            // without waiting for the remote fetch.
            InitializeDatabase();
            InitializeRemoteConfig();
            InitializeLogin();

            UserModel.Instance.InitComplete("firebase");

        }
        private void InitializeLogin()
        {
            this.Auth = FirebaseAuth.DefaultInstance;
            // Both handlers are attached to the shared default instance and only log.
            this.Auth.StateChanged += this.AuthStateChanged;
            this.Auth.IdTokenChanged += this.IdTokenChanged;
        }
        public void FirebaseLoginAnonymous()
        {
            // Captured before the request starts, because the continuation runs after
            // Auth.CurrentUser has already changed. On this path it is true only when an anonymous
            // user already exists.
            bool wasLoggedInBefore = this.Auth.CurrentUser != null && this.Auth.CurrentUser.IsAnonymous;
            this.Auth.SignInAnonymouslyAsync().ContinueWith(delegate (Task<FirebaseUser> task)
            {
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/FirebaseLoginAnonymous task.IsCanceled: ");
                    return;
                }
                if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(string.Concat(new object[]
                    {
                    base.GetType().Name,
                    "/",
                    MethodBase.GetCurrentMethod().Name,
                            "/FirebaseLoginAnonymous task.IsFaulted:",
                    task.Exception
                        }));
                    return;
                }
                // This point is reached only when the task was neither canceled nor faulted, so it
                // means the sign-in succeeded.
                if (task.IsCompleted)
                {
                    this.LogInComplete(wasLoggedInBefore);
                }
            });
        }
        public void LoginWithFacebookToken(string accessToken)
        {
            Credential cred = FacebookAuthProvider.GetCredential(accessToken);
            // Unlike the anonymous path, this is true only when a non-anonymous user is already
            // signed in.
            bool wasLoggedInBefore = this.Auth.CurrentUser != null && !this.Auth.CurrentUser.IsAnonymous;
            this.Auth.SignInWithCredentialAsync(cred).ContinueWith(delegate (Task<FirebaseUser> task)
            {
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(string.Concat(new object[]
                    {
                    base.GetType().Name,
                    "/",
                    MethodBase.GetCurrentMethod().Name,
                            "/ LoginWithFacebookToken error: (task.IsCanceled ", 
                    task.Exception
                        }));
                    return;
                }
                if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(string.Concat(new object[]
                    {
                    base.GetType().Name,
                    "/",
                    MethodBase.GetCurrentMethod().Name,
                            "/LoginWithFacebookToken task.IsFaulted error: ",
                    task.Exception
                        }));
                    return;
                }
                if (task.IsCompleted)
                {
                    this.LogInComplete(wasLoggedInBefore);
                }
            });
        }

        /// <summary>
        /// Decides from Auth.CurrentUser and the cached User only. Signing in again as the same
        /// user, for example an anonymous sign-in that returns the same account, leaves CurrentUser
        /// equal to User, so nothing is logged and UserModel.LogInComplete is not called.
        /// </summary>
        private void LogInComplete(bool wasLoggedInBefore)
        {
            if (this.Auth.CurrentUser != this.User)
            {
                // flag marks a sign-in: the current user is non-null and differs from the cached
                // one. When flag is false and a User is cached, CurrentUser is null, and this is
                // logged as a sign-out before User is cleared.
                bool flag = this.User != this.Auth.CurrentUser && this.Auth.CurrentUser != null;
                if (!flag && this.User != null)
                {
                    AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/Signed out: " + this.User.UserId);
                }
                // Updated before the sign-in log so that the logged id belongs to the new user.
                this.User = this.Auth.CurrentUser;
                if (flag)
                {
                    AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/Signed in: " + this.User.UserId);
                    UserModel.Instance.LogInComplete();
                }
            }
        }
        /// <summary>
        /// Checks the state after Auth.SignOut against the cached User. A null CurrentUser with a
        /// cached User counts as a completed sign-out, which clears User and calls
        /// UserModel.LogOutComplete. A different non-null CurrentUser is reported as an exception.
        /// If no user was cached and none is signed in, nothing happens after the first log.
        /// </summary>
        public void SignOut()
        {
            AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
            this.Auth.SignOut();
            if (this.Auth.CurrentUser != this.User)
            {
                bool flag = this.User != this.Auth.CurrentUser && this.Auth.CurrentUser != null;
                if (!flag && this.User != null)
                {
                    AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/Signed out: " + this.User.UserId);
                    this.User = this.Auth.CurrentUser;
                    UserModel.Instance.LogOutComplete();
                }
                if (flag)
                {
                    this.User = this.Auth.CurrentUser;
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "nepodarilo sa odhlasit " + this.User.UserId);
                }
            }
        }
        /// <summary>
        /// Both auth listeners only log the current user id, or that there is none. Sign-in and
        /// sign-out handling happens in LogInComplete and SignOut instead.
        /// </summary>
        private void AuthStateChanged(object sender, EventArgs eventArgs)
        {
            if (this.Auth.CurrentUser != null)
            {
                AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ AuthStateChanged: " + this.Auth.CurrentUser.UserId);
                return;
            }
            AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ AuthStateChanged: Auth.CurrentUser == null");
        }

        private void IdTokenChanged(object sender, EventArgs e)
        {
            if (this.Auth.CurrentUser != null)
            {
                AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ IdTokenChanged: " + this.Auth.CurrentUser.UserId);
                return;
            }
            AnalyticsWrapper.TrackDebug(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ IdTokenChanged: Auth.CurrentUser == null");
        }

        //DATABASE
        //**********************************************************************
        private void InitializeDatabase()
        {
            
        }
        /// <summary>
        /// Saves the cookie as raw JSON at cookies/&lt;cookieId&gt;, replacing whatever is stored
        /// there. Each failed check is reported and returns without writing, and the caller is
        /// never told whether the write succeeded.
        /// </summary>
        public void WriteCookie(string cookieId, CookieVo cookie)
        {
            if (string.IsNullOrEmpty(cookieId))
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error:string.IsNullOrEmpty(cookieId)"); 
                return;
            }
            if (cookie == null)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: cookie == null ("+ cookieId + ")"); 
                return;
            }
            // A cookie must list at least one user id before it is stored.
            if (cookie.UserIds.Count <= 0)
            {
                //zatial nesmie byt prazdny
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: cookie.UserIds.Count <= 0 (" + cookieId + ")");
                return;
            }

            string serializedCookie = string.Empty;

            try
            {
                serializedCookie = JsonConvert.SerializeObject(cookie);
            }
            catch (Exception ex)
            {                
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: neslo serializovat cookie("+ cookieId+ "): " + ex);
                return;
            }

            // Serialized text shorter than 5 characters is rejected; ReadCookie uses the same
            // threshold to decide whether stored data counts as a cookie.
            if (string.IsNullOrEmpty(serializedCookie) || serializedCookie.Length < 5)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: string.IsNullOrEmpty(serializedCookie) || serializedCookie.Length < 5 (" + cookieId + ")");
                return;
            }

            FirebaseDatabase.DefaultInstance.GetReference("cookies").Child(cookieId).SetRawJsonValueAsync(serializedCookie).ContinueWith(delegate (Task task)
            {
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/WriteCookie task.IsCanceled error: " + task.Exception);
                }
                else if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/WriteCookie task.IsFaulted error: " + task.Exception);
                }
                else if (task.IsCompleted)
                {
                }
            });
        }
        /// <summary>
        /// On success, passes UserModel.InitCookieFromServerComplete either the parsed cookie or
        /// null when nothing, or fewer than 5 characters, is stored at cookies/&lt;cookieId&gt;. On
        /// cancel, fault or a parse exception the callback is not called at all.
        /// </summary>
        public void ReadCookie(string cookieId)
        {
            FirebaseDatabase.DefaultInstance.GetReference("cookies").Child(cookieId).GetValueAsync().ContinueWith(delegate (Task<DataSnapshot> task)
            {                
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ReadCookie(" + cookieId + ") task.IsCanceled error: " + task.Exception);
                }
                else if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ ReadCookie(" + cookieId + ") task.IsFaulted error: " + task.Exception);
                }
                else if (task.IsCompleted)
                {
                    try
                    {
                        DataSnapshot snapshot = task.Result;
                        string serializedCookie = snapshot.GetRawJsonValue();
                        CookieVo newPlayerProgress = null;
                        if (!string.IsNullOrEmpty(serializedCookie) && serializedCookie.Length >= 5)
                        {
                            newPlayerProgress = JsonConvert.DeserializeObject<CookieVo>(serializedCookie);
                        }
                        UserModel.Instance.InitCookieFromServerComplete(newPlayerProgress);
                    }
                    catch (Exception ex)
                    {
                        AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ ReadCookie(" + cookieId + ")  task.IsCompleted error: " + ex);
                    }
                }
            });
        }

        /// <summary>
        /// Saves the profile as raw JSON at users/&lt;userId&gt;. The profile's own UserId must
        /// equal the key, so a profile is stored only under its own user's path.
        /// </summary>
        public void WriteUserProfile(string userId, UserProfileVo userProfileVo)
        {
            if (string.IsNullOrEmpty(userId))
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: string.IsNullOrEmpty(userId)");
                return;
            }
            if (userProfileVo == null)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: userProfileVo == null (" + userId + ")");
                return;
            }
            if (userProfileVo.UserId != userId)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: userProfileVo.UserId != userId (" + userId + ")");
                return;
            }

            string serializedProfile = string.Empty;

            try
            {
                serializedProfile = JsonConvert.SerializeObject(userProfileVo);
            }
            catch (Exception ex)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: neslo serializovat profil(" + userId + "): " + ex);
                return;
            }

            // Serialized text under 10 characters is reported; ReadUserProfile treats stored text
            // that short as no profile.
            if (string.IsNullOrEmpty(serializedProfile) || serializedProfile.Length < 10)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ error: string.IsNullOrEmpty(serializedProfile) || serializedProfile.Length < 10 (" + userId + ")");
            }

            FirebaseDatabase.DefaultInstance.GetReference("users").Child(userId).SetRawJsonValueAsync(serializedProfile).ContinueWith(delegate (Task task)
            {
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/WriteUserProfile task.IsCanceled error: " + task.Exception);
                }
                else if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/WriteUserProfile task.IsFaulted error: " + task.Exception);
                }
                else if (task.IsCompleted)
                {
                }
            });
        }
        /// <summary>
        /// isFromCookie selects which UserModel callback receives the result. Either callback
        /// receives null when the stored text is missing or shorter than 10 characters, and neither
        /// is called on cancel, fault or a parse exception.
        /// </summary>
        public void ReadUserProfile(string userId, bool isFromCookie)
        {
            FirebaseDatabase.DefaultInstance.GetReference("users").Child(userId).GetValueAsync().ContinueWith(delegate (Task<DataSnapshot> task)
            {
                if (task.IsCanceled)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ ReadUserProfile isFromCookie(" + isFromCookie + ") task.IsCanceled error: " + task.Exception);
                }
                else if (task.IsFaulted)
                {
                    AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ ReadUserProfile isFromCookie(" + isFromCookie + ")  task.IsFaulted error: " + task.Exception);
                }
                else if (task.IsCompleted)
                {
                    try
                    {
                        DataSnapshot snapshot = task.Result;
                        string serializedPlayerProgress = snapshot.GetRawJsonValue();
                        UserProfileVo newProfile = null;
                        if (!string.IsNullOrEmpty(serializedPlayerProgress) && serializedPlayerProgress.Length >= 10)
                        {
                            newProfile = JsonConvert.DeserializeObject<UserProfileVo>(serializedPlayerProgress);
                        }

                        if (isFromCookie)
                        {
                            UserModel.Instance.ReadUserProfileCookieFromServerComplete(newProfile);
                        }
                        else
                        {
                            UserModel.Instance.ReadUserProfileFromServerComplete(newProfile);
                        }

                    }
                    catch (Exception ex)
                    {
                        AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ReadUserProfile isFromCookie(" + isFromCookie + ")  task.IsCompleted error: " + ex);
                    }
                }
            });
        }
     
        //REMOTE CONFIG
        //**********************************************************************
        private void InitializeRemoteConfig()
        {
            // Dictionary.Add throws on a duplicate key, so this setup can run only once per
            // component.
            defaultConfig.Add("server_config", SettingsConstats.DEFAULT_SERVER_CONFIG.text);

            ConfigSettings configSettings = new ConfigSettings
            {
                IsDeveloperMode = false
            };
            FirebaseRemoteConfig.Settings = configSettings;
            FirebaseRemoteConfig.SetDefaults(defaultConfig);

            // ServerModel is initialized at once from the value that is active now, which falls
            // back to the default set just above. Fetched values arrive later through
            // FetchComplete.
            ServerModel.Instance.InitConfig(FirebaseRemoteConfig.GetValue("server_config", null).StringValue);

            FetchData();
        }
        public void FetchData()
        {
            // The TimeSpan is a cache expiration of one tick (100 nanoseconds), so any cached
            // values count as stale and a network fetch is requested; the service may still
            // throttle it.
            Task fetchTask = FirebaseRemoteConfig.FetchAsync(new TimeSpan(1L));
            fetchTask.ContinueWith(FetchComplete);
            
        }

        /// <summary>
        /// The fetch status is read from FirebaseRemoteConfig.Info whatever the task outcome, and
        /// only Success changes anything.
        /// </summary>
        private void FetchComplete(Task task)
        {
            if (task.IsCanceled)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/FetchComplete task.IsCanceled error: " + task.Exception);
            }
            else if (task.IsFaulted)
            {
                AnalyticsWrapper.TrackException(base.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/FetchComplete task.IsFaulted error: " + task.Exception);                
            }
            else if (task.IsCompleted)
            {
            }

            switch (FirebaseRemoteConfig.Info.LastFetchStatus)
            {
                case LastFetchStatus.Success:
                    // Activation must come before GetValue, or the previously active value would
                    // be read. UpdateConfig then rebuilds ServerModel's config and signals its
                    // listeners.
                    FirebaseRemoteConfig.ActivateFetched();
                    ServerModel.Instance.UpdateConfig(FirebaseRemoteConfig.GetValue("server_config", null).StringValue);                    
                    break;
                // Failure (for error or throttling) and Pending fall through; nothing here
                // schedules another fetch.
                case LastFetchStatus.Failure:
                    switch (FirebaseRemoteConfig.Info.LastFetchFailureReason)
                    {
                        case FetchFailureReason.Error:
                            break;
                        case FetchFailureReason.Throttled:
                            break;
                    }
                    break;
                case LastFetchStatus.Pending:
                    break;
            }
        }

    }
}
