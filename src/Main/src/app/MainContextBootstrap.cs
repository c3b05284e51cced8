/*
 * Boots the app in stages on one persistent MonoBehaviour. Start creates the core services and
 * shows the intro screen. InitLoadingComplete adds sound and, when online, the server and user
 * models. InitUserProfileComplete starts the time manager, the remaining game services and the
 * main menu. Each component or object is created only when IsNullOrDestroyed reports it missing,
 * so references already assigned in the Inspector are kept. The flags _basicModelsInitStarted,
 * _basicModelsInitialized and _isProfileInitialized keep these stages from repeating and decide
 * what internet-status and focus changes do; MainContextLite is a reduced setup that only adds the
 * callback manager and server model.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.checkUpdate;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.facebook;
using Assets.Main.src.app.model.firebase;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game.common;
using SampleClassLibrary;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.Main.src.app
{
    /// <summary>
    /// Exposes itself through the static Instance set in Awake; the public GameObject fields may be
    /// prewired or left empty, and the init steps create and fill whichever are missing.
    /// </summary>
    public class MainContextBootstrap : MonoBehaviour
    {
        //MAIN
        public static MainContextBootstrap Instance;
        public GameObject CanvasMain;
        public GameObject _AnalyticsWrapper;
        public GameObject SoundManagerGo;
        public GameObject SoundModelGo;
        public GameObject UserModelGo;
        public GameObject ScreenHolderGo;
        public GameObject PreloaderContainerGo;
        public GameObject EffectHelperGo;
        public GameObject ObjectPoolGo;
        public GameObject TutorialGo;

        //SINGLETONS
        private CallBackManager m_CallBackManager;
        private InternetChecker m_InternetChecker;
        private GameModel m_GameModel;
        private ServerModel m_ServerModel;
        private RateUsMediator m_RateUsMediator;
        private BrainScript m_BrainScript;
        private TimerManazerView m_TimerManazerView;
        private PurchaseScript m_PurchaseScript;
        private WinPrototypes m_WinPrototypes;
        private CrossPromo m_CrossPromo;
        
        /// <summary>
        /// _isProfileInitialized turns true only in InitUserProfileComplete and
        /// _basicModelsInitialized only at the end of InitBasicModels, while
        /// _basicModelsInitStarted is set at its start so a second call returns early.
        /// </summary>
        public bool _isProfileInitialized;
        public bool _basicModelsInitialized;
        private bool _basicModelsInitStarted;
        

        /// <summary>
        /// True while a delayed focus callback is queued, so repeated focus-in events queue at most
        /// one.
        /// </summary>
        private bool m_DispatchActionFocusIn;

        void Awake()
        {
            Instance = this;
            _isProfileInitialized = false;
            _basicModelsInitialized = false;
            // Keeps the player loop running while the app is unfocused and stops the device screen
            // from dimming.
            Application.runInBackground = true;
            Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
        }

        void Start()
        {
            InitLoading();
        }

        private void InitLoading()
        {
        
            // Model and service components are added to this same GameObject, so their lifetime
            // follows the bootstrap object.
            if (this.m_GameModel.IsNullOrDestroyed())
            {
                m_GameModel = gameObject.AddComponent <GameModel>();
            }
            if (this._AnalyticsWrapper.IsNullOrDestroyed())
            {

                // The GameObject constructor adds AnalyticsWrapper at once, so GetComponent below
                // finds it; analytics are initialized only when the wrapper is created here, not
                // when one was assigned.
                this._AnalyticsWrapper = new GameObject("AnalyticsWrapper", new Type[]
                {
                    typeof(AnalyticsWrapper)
                });
                _AnalyticsWrapper.transform.SetParent(transform);
                _AnalyticsWrapper.GetComponent<AnalyticsWrapper>().InitializeAnalytics();
            }
            if (this.m_CallBackManager.IsNullOrDestroyed())
            {
                m_CallBackManager = gameObject.AddComponent<CallBackManager>();
            }
            if (this.m_InternetChecker.IsNullOrDestroyed())
            {
                this.m_InternetChecker = gameObject.AddComponent<InternetChecker>();
            }

            // Runs after InternetChecker has been added to this object.
            AllwaysOnlineControler.Instance.Init();

            // Recycles tweens by default, turns safe mode off, logs only errors, and reserves room
            // for 200 tweeners and 20 sequences.
            DOTween.Init(true, false, DG.Tweening.LogBehaviour.ErrorsOnly).SetCapacity(200, 20);

            if (this.PreloaderContainerGo.IsNullOrDestroyed())
            {
                // Loaded through LoadResourcesCache and stretched over the canvas; passing false
                // to SetParent keeps its layout relative to CanvasMain.
                this.PreloaderContainerGo =
                    LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/PreloaderContainer");
                PreloaderContainerGo.transform.SetParent(CanvasMain.transform, false);
                ((RectTransform)this.PreloaderContainerGo.transform).SetAnchor(AnchorPresets.StretchAll, 0, 0);
            }
            if (this.ScreenHolderGo.IsNullOrDestroyed())
            {
                this.ScreenHolderGo = new GameObject("ScreenHolder", new Type[]
                {
                    typeof(RectTransform),
                    typeof(ScreenHolder)
                });
                ScreenHolderGo.transform.SetParent(CanvasMain.transform, false);
                ((RectTransform)this.ScreenHolderGo.transform).SetAnchor(AnchorPresets.StretchAll, 0, 0);
                
                // Only when the holder is created here does it get the preloader reference; the
                // preloader is then moved after it among the canvas children so it draws above
                // screens during loading.
                ScreenHolder.Instance.PreloaderContailer = this.PreloaderContainerGo;
                this.PreloaderContainerGo.transform.SetAsLastSibling();
            }
            
            // The intro screen is instantiated only if the holder lacks it, so a repeated
            // InitLoading reuses the existing one.
            if (ScreenHolder.Instance.GetScreenById("LoadGame/LoadGameIntro").IsNullOrDestroyed())
            {
                ScreenHolder.Instance.AddCustomScreenItem(new ScreenItem("LoadGame/LoadGameIntro", Instantiate(Resources.Load<GameObject>("LoadGame/LoadGameIntro")),false,false,false,false));
            }
            ScreenHolder.Instance.ShowScreen("LoadGame/LoadGameIntro");
        }

        /// <summary>
        /// Second stage, entered from outside this class; it needs InitLoading to have run, because
        /// it uses the ScreenHolder and InternetChecker instances.
        /// </summary>
        public void InitLoadingComplete()
        {
            if (this.SoundManagerGo.IsNullOrDestroyed())
            {
                this.SoundManagerGo = new GameObject("SoundManager", new Type[]
                {
                    typeof(SoundManager)
                });
                SoundManagerGo.transform.SetParent(transform);
                SoundManagerGo.GetComponent<SoundManager>().showDebug = false;
                // Crossfade 1.5 and music volume 0.25 are applied only when the SoundManager is
                // created here.
                SoundManager.SetCrossDuration(1.5f);
                SoundManager.SetVolumeMusic(0.25f);
            }
            if (this.SoundModelGo.IsNullOrDestroyed())
            {
                this.SoundModelGo = LoadResourcesCache.Instance.LoadAndInit<GameObject>("LoadGame/SoundModel");
                SoundModelGo.transform.SetParent(transform);
            }
            SoundManager.Play(SoundModel.Instance.SoundtrackOutgame, true);

            // The listener is registered after this check, so the current state is handled
            // directly here and only later changes go through the signal.
            if (InternetChecker.Instance.IsInternetAvailable)
            {
                this.InitBasicModels();
            }
            else
            {
                this.HandlerSignalInternetStatusChanged(false);
            }

            //SIGNALS
            InternetChecker.Instance.SignalStatusChanged.AddListener(this.HandlerSignalInternetStatusChanged);
        }

        /// <summary>
        /// Online, it runs the first missing stage: full model init, or only auto-login when models
        /// exist but no profile. Offline before both stages finish, it falls back to the login
        /// screen. Once the profile is initialized, status changes do nothing here.
        /// </summary>
        private void HandlerSignalInternetStatusChanged(bool isInternetAwailable)
        {
            if (isInternetAwailable)
            {
                if (this._basicModelsInitialized == false)
                {
                    // Clears open popups and shows loading before retrying the model init.
                    ScreenHolder.Instance.CloseAllPopups();
                    ScreenHolder.Instance.ShowLoading();
                    this.InitBasicModels();
                }
                else if (this._isProfileInitialized == false)
                {
                    // Models exist but login never completed, so only auto-login is retried.
                    ScreenHolder.Instance.ShowLoading();
                    UserModel.Instance.TryAutoLogin();
                }
            }
            else
            {
                if (this._isProfileInitialized == false ||
                this._basicModelsInitialized == false)
                {
                    this.ShowLoginScreenOnLoading();
                }
            }
        }

        private void InitBasicModels()
        {
            // A second call, such as one from the status handler, returns here, even though
            // _basicModelsInitialized is still false until the end.
            if (this._basicModelsInitStarted == true)
            {
                return;
            }
            _basicModelsInitStarted = true;

            if (this.m_ServerModel.IsNullOrDestroyed())
            {
                this.m_ServerModel = gameObject.AddComponent<ServerModel>();
            }
            if (this.UserModelGo.IsNullOrDestroyed())
            {
                this.UserModelGo = new GameObject("UserModel", new Type[]
                {
                    typeof(RectTransform),
                    typeof(UserModel)
                });
                UserModelGo.transform.SetParent(transform);
            }
            // The Firebase and Facebook components are assigned to UserModel before its Init runs.
            if (UserModel.Instance.FirebaseScript.IsNullOrDestroyed())
            {
                UserModel.Instance.FirebaseScript = UserModelGo.AddComponent<FirebaseScript>();
            }
            if (UserModel.Instance.FacebookScript.IsNullOrDestroyed())
            {
                UserModel.Instance.FacebookScript = UserModelGo.AddComponent<FacebookScript>();
            }

            UserModel.Instance.Init();

            _basicModelsInitialized = true;
        }

        /// <summary>
        /// Hides the loading overlay in every case, but shows the login screen only while no
        /// profile exists, creating it on first use.
        /// </summary>
        public void ShowLoginScreenOnLoading()
        {
            ScreenHolder.Instance.HideLoading();
            if (this._isProfileInitialized == false)
            {
                if (ScreenHolder.Instance.GetScreenById("LoadGame/LoadGameLogin").IsNullOrDestroyed())
                {
                    ScreenHolder.Instance.AddCustomScreenItem(new ScreenItem("LoadGame/LoadGameLogin", Instantiate(Resources.Load<GameObject>("LoadGame/LoadGameLogin")),false,false,false,false));
                }
                ScreenHolder.Instance.ShowScreen("LoadGame/LoadGameLogin");
            }
        }

        /// <summary>
        /// Switches to the loading screen only while the intro screen still exists; after InitGame
        /// destroys the intro, this does nothing.
        /// </summary>
        public void LogInComplete()
        {
            if (ScreenHolder.Instance.GetScreenById("LoadGame/LoadGameIntro").IsNullOrDestroyed() == false)
            {
                if (ScreenHolder.Instance.GetScreenById("LoadGame/LoadGameLoading").IsNullOrDestroyed())
                {
                    ScreenHolder.Instance.AddCustomScreenItem(new ScreenItem("LoadGame/LoadGameLoading", Instantiate(Resources.Load<GameObject>("LoadGame/LoadGameLoading")),false,false,false,false));
                }
                ScreenHolder.Instance.ShowScreen("LoadGame/LoadGameLoading");
            }
        }

        public void InitUserProfileComplete()
        {
            // Runs on every call, before the once-only guard below: the time manager is built from
            // the saved profile state and the current server UTC time, and each of its changes
            // saves the profile.
            TimeManager.Init(UserModel.Instance.UserProfileVo.TimeManagerState,
                InternetChecker.Instance.ServerTimeUtc);
            
            TimeManager.Instance.SignalTimeManagerChanged.AddListener(() => { UserModel.Instance.UserProfileVo.Save(); });
            if(LuckyWheelButtonScript.Instance.IsNullOrDestroyed() == false){
                LuckyWheelButtonScript.Instance.RefreshOnTimeManagerInit();
            }

            // TimerManazerView is added only after TimeManager.Init above.
            if (this.m_TimerManazerView.IsNullOrDestroyed())
            {
                m_TimerManazerView = gameObject.AddComponent<TimerManazerView>();
            }
            // Only the first completion builds the game; CheckUpdateMediator.Init throws on a
            // second call, so this guard must stay.
            if (this._isProfileInitialized == true)
            {
                return;
            }
            else
            {
                this._isProfileInitialized = true;
                this.InitScripts();
                this.InitGame();
                // The reward check runs before the update prompt, so a user who updated is
                // rewarded and has the cooldown timer removed before the required version is
                // compared again.
                CheckUpdateMediator.Init(UserModel.Instance.UserProfileVo.CheckUpdateState);
                CheckUpdateMediator.Instance.TryToShoRewardFromUpdate();
                CheckUpdateMediator.Instance.TryToShowUpdateUpdateVersionWindow(ServerModel.Instance.CurrentServerConfig.AppVersionRequired);
            }
        }

        /// <summary>
        /// Creates the in-game services and UI layers that the loading screens do not need, then
        /// has ScreenHolder build its remaining screens; InitGame reorders these objects, so they
        /// must exist before it runs.
        /// </summary>
        private void InitScripts()
        {
            //GameObject
            if (this.ObjectPoolGo.IsNullOrDestroyed())
            {
                this.ObjectPoolGo = new GameObject("ObjectPoolGo", new Type[]
                {
                    typeof(RectTransform),
                    typeof(ObjectPoolGO)
                });
                ObjectPoolGo.transform.SetParent(CanvasMain.transform, false);
                ((RectTransform)this.ObjectPoolGo.transform).SetAnchor(AnchorPresets.StretchAll, 0, 0);
            }
            //SINGLETON
            if (this.m_RateUsMediator.IsNullOrDestroyed())
            {
                this.m_RateUsMediator = gameObject.AddComponent<RateUsMediator>();
            }
            if (this.m_BrainScript.IsNullOrDestroyed())
            {
                this.m_BrainScript = gameObject.AddComponent<BrainScript>();
            }
            if (this.m_PurchaseScript.IsNullOrDestroyed())
            {
                this.m_PurchaseScript = gameObject.AddComponent<PurchaseScript>();
            }
            if (this.m_WinPrototypes.IsNullOrDestroyed())
            {
                this.m_WinPrototypes = gameObject.AddComponent<WinPrototypes>();
            }
            //GameObject
            if (this.EffectHelperGo.IsNullOrDestroyed())
            {
                this.EffectHelperGo = new GameObject("EffectHelper", new Type[]
                {
                    typeof(RectTransform),
                    typeof(EffectHelper)
                });
                EffectHelperGo.transform.SetParent(CanvasMain.transform, false);
                ((RectTransform)this.EffectHelperGo.transform).SetAnchor(AnchorPresets.StretchAll, 0, 0);
            }
            if (this.TutorialGo.IsNullOrDestroyed()) {
                this.TutorialGo = new GameObject( "Tutorial", new Type[]
                 {
                     typeof(RectTransform),
                     typeof(TutorialController)
                 } );
                this.TutorialGo.transform.SetParent( this.CanvasMain.transform, false );
                ( ( RectTransform )this.TutorialGo.transform ).SetAnchor( AnchorPresets.StretchAll, 0, 0 );
            }
            //SINGLETON
            if (this.m_CrossPromo.IsNullOrDestroyed())
            {
                // CrossPromo is taken from its own Instance rather than added as a component.
                this.m_CrossPromo = CrossPromo.Instance;
            }
            ScreenHolder.Instance.InitScreensAfterLoading();
        }

        private void InitGame()
        {
            // Counts this session and saves the game state before the menu is shown.
            GameModel.Instance._GameStateVo.SessionCounter++;
            GameModel.Instance._GameStateVo.CanAutoSetbetOnStart = true;
            SlotsFactory.Init();
            GameModel.Instance.Save();
            
            // Each SetAsFirstSibling moves an object to index 0, so the final order is
            // ScreenHolder, preloader, effects, pool, then other children such as Tutorial; later
            // canvas siblings draw on top, so screens end up beneath effects and the tutorial.
            ObjectPoolGo.transform.SetAsFirstSibling();
            EffectHelperGo.transform.SetAsFirstSibling();
            PreloaderContainerGo.transform.SetAsFirstSibling();
            ScreenHolderGo.transform.SetAsFirstSibling();
            
            ScreenHolder.Instance.ShowScreen("MainMenuScreen");
            // The loading screens are not needed again: ShowLoginScreenOnLoading checks the
            // profile flag, and LogInComplete checks that the intro screen exists.
            ScreenHolder.Instance.DestroyScreenById( "LoadGame/LoadGameIntro" );
            ScreenHolder.Instance.DestroyScreenById( "LoadGame/LoadGameLogin" );
            ScreenHolder.Instance.DestroyScreenById( "LoadGame/LoadGameLoading" );
        }

        void OnApplicationFocus(bool hasFocus)
        {
            // TimeManager is only initialized in InitUserProfileComplete, so focus events are
            // ignored until then.
            if (!_isProfileInitialized)
            {
                return;
            }

            // Losing focus starts a timer of 600 under this id; after the app regains focus and
            // the server time refreshes, an expired timer marks a new virtual session.
            const string TIMER_ID = "ApplicationFocusLostTimerId";
            if (hasFocus)
            {
                // AddOnce reacts only to the next server-time refresh, so the clock is synced
                // before IsExpired is checked.
                InternetChecker.Instance.SignalRefreshServerTime.AddOnce(() =>
                {
                    TimeManager.Instance.SynchServerTime(InternetChecker.Instance.ServerTimeUtc);
                    
                    // Time.realtimeSinceStartup is in seconds, so no virtual session starts in the
                    // first two minutes after launch, for example on a focus change at 90 seconds.
                    if (TimeManager.Instance.IsExpired(TIMER_ID) && Time.realtimeSinceStartup >= 120)
                    {
                        SpecialOfferManager.Instance.ActionStartApplicationVirtual();
                        AnalyticsWrapper.TrackSpinEnd("start_virtual_session");
                    }
                });

                if (m_DispatchActionFocusIn == false)
                {
                    // 0.2f*10f is a delay of 2; the flag is cleared inside the callback, so the
                    // first focus-in after it fires can queue another.
                    CallBackManager.Instance.AddCallBack(0.2f*10f, ()=>
                    {
                        SpecialOfferManager.Instance.ActionFocusedApplication();
                        m_DispatchActionFocusIn = false;
                    });
                    m_DispatchActionFocusIn = true;
                }
            }
            else
            {
                // Started on each focus loss; its expiry is what the focus-in branch tests.
                TimeManager.Instance.CreateTimer(TIMER_ID, 600);
            }
        }

        void Update()
        {
            
        }
    }

    /// <summary>
    /// Minimal context: it keeps the app running, adds CallBackManager and ServerModel, and after a
    /// delay of 2 sets a default ServerConfingVO, so CurrentServerConfig is assigned only once that
    /// callback fires.
    /// </summary>
    public class MainContextLite : MonoBehaviour {
        public static MainContextLite Instance;

        void Awake () {
            Instance = this;
            Application.runInBackground = true;
            Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
            var callbackManager = gameObject.AddComponent<CallBackManager> ();
            var serverModel = gameObject.AddComponent<ServerModel> ();

            CallBackManager.Instance.AddCallBack (0.2f *10, () => {
                ServerModel.Instance.CurrentServerConfig = new ServerConfingVO();
            });
        }

        void Start () {
            
        }
    }
}
