/*
 * Drives the main-menu bonus button through a repeating cycle of timed collects that ends in a
 * wheel spin, tracked by the shared profile field LuckySpinPointer (0 to 4) and one TimeManager
 * timer. Each collect or spin restarts the timer, advances the pointer, redraws the progress
 * images and reschedules a block of Android local notifications. Update polls the timer every
 * frame and, through SetState, shows one of the collect, spin, wait, respin or deal-of-fun
 * layouts, writing the countdown text for the waiting ones. Awake reads the user profile and
 * creates the timer, so UserModel and TimeManager must already exist.
 */
using Assets.Main.src.app.specialOffer;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.shop;
using Assets.Main.src.app.screens.components;
using Assets.External_Assets.NotificationsAndroid;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.External_Assets.Utils;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// ScirptComponent that handles behaviour of lucky set in game
    /// </summary>
    public class LuckyWheelButtonScript : MonoBehaviour
    {
        /// <summary>
        /// State codes passed to SetState and returned by GetState; TutorialController compares
        /// against them.
        /// </summary>
        public static int STATE_COLLECT = 1;
        public static int STATE_RESPIN = 2;
        public static int STATE_DEAL_OF_FUN = 3;
        public static int STATE_WAIT = 4;

        public Button CollectButton;

        public Button SpinButton;

        public Button RespinButton;

        public GameObject RespinContainer;

        public Button DealOfFunButton;

        public GameObject DealOfFunContainer;

        public Button WaitButton;

        public GameObject WheelRotator;

        public GameObject TilesContainer;

        public GameObject WheelContainer;

        public GameObject CoinStartPosition;

        public Text TimerWaitText;

        public Text TimerRespinText;

        public Text TimerDealofFunText;

        public Image[] _Progress;

        private const string LUCKY_SPIN_TIMER_ID = "LuckySpinTimerId";

        public const string DEAL_OF_FUN_TIMER_ID = "DealOfFunTimerId";

        /// <summary>
        /// Never assigned here, so it keeps the default 0, which differs from the other state codes
        /// and from the initial -1 of m_LastState.
        /// </summary>
        public static int STATE_SPIN;

        /// <summary>
        /// Set in Awake; other components reach the live button through it.
        /// </summary>
        public static LuckyWheelButtonScript Instance;

        /// <summary>
        /// Cooldown in seconds between bonuses, read once when the component is created; also the
        /// delay of the first notification.
        /// </summary>
        private float LUCKY_TIME = AllDefinitions.GetTimeForLuckyWheelSeconds();

        /// <summary>
        /// Pointer value at which the wheel spin is offered instead of a collect; SetNewTimer wraps
        /// the pointer back to 0 once it goes past this.
        /// </summary>
        private const int TOTAL_COLLECTS = 4;

        /// <summary>
        /// -1 matches no state code, so the first SetState call always applies its layout.
        /// </summary>
        private int m_LastState = -1;

        /// <summary>
        /// Hour gaps between the follow-up notifications, chosen in Awake.
        /// </summary>
        private List<long> m_Times;
        


        private void Awake()
        {
            Instance = this;
            // Sessions with a counter of 2 or less use the first list; each list holds ten gap
            // values in hours.
            List<long> list1 = new List<long>() { 3, 6, 24, 3, 24, 3, 24, 24, 36, 48 };
            List<long> list2 = new List<long>() { 5, 24, 5, 24, 5, 24, 24, 36, 48, 48 };
            // Throws only when the lists differ in length while the second has ten entries; with
            // the lists as written the counts match.
            if (list1.Count != list2.Count && list2.Count == 10)
            {
                throw new IOException("Pice pocet musi sediet v definicii notifikacii");
            }
            if (UserModel.Instance.UserProfileVo.SessionCounter <= 2)
            {
                m_Times = list1;
            }
            else
            {
                m_Times = list2;
            }
            // Makes sure the timer exists and the progress images match the stored pointer before
            // the first Update.
            RefreshOnTimeManagerInit();
            CollectButton.onClick.AddListener(CollectButtonClick);
            SpinButton.onClick.AddListener(SpinButtonClick);
            RespinButton.onClick.AddListener(RespinButtonClick);
            DealOfFunButton.onClick.AddListener(DealOfFunButtonClick);
            WaitButton.onClick.AddListener(WaitButtonClick);
        }
     
        /// <summary>
        /// Creates the spin timer only when TimeManager has none under this id, asks TimeManager to
        /// expire it if running, and sets the pointer to 3, so the next collect brings it to 4, the
        /// spin. Progress is redrawn without animation in every case.
        /// </summary>
        public void RefreshOnTimeManagerInit()
        {
            if (!TimeManager.Instance.IsExist(LUCKY_SPIN_TIMER_ID))
            {
                TimeManager.Instance.CreateTimer(LUCKY_SPIN_TIMER_ID, LUCKY_TIME);
                TimeManager.Instance.SetExpiredIfRunning(LUCKY_SPIN_TIMER_ID);
                UserModel.Instance.UserProfileVo.LuckySpinPointer = 3;
            }
            RefreshProgress(false);
        }

        /// <summary>
        /// Order matters: analytics records the pointer before SetNewTimer advances it. The coin
        /// animation is delayed 0.6 seconds and flies the hourly income amount from
        /// CoinStartPosition to the top bar's coin position.
        /// </summary>
        private void CollectButtonClick()
        {
            SetBet();
            UserModel.Instance.UserProfileVo.HourlyCollected++;
            UserModel.Instance.UserProfileVo.Save();
            AnalyticsWrapper.TrackHourlyBonus(UserModel.Instance.UserProfileVo.LuckySpinPointer);
            SetNewTimer();
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0.0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0, 1);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            CallBackManager.Instance.AddCallBack(0.6f, () =>
            {
                 EffectHelper.Instance.AddSoftCurrencyAnimated(GetHourlyIncomeValue(), GetCoinPosition(), ListaTopScript.Instace.GetCoinPosition(), "DEFAULT");
            }
               , 0);
            SpecialOfferManager.Instance.ActionCollectHourlyBonus();
        }
        /// <summary>
        /// Sets CanAutoSetbetOnStart only while the player level is at most ONBOARDING_COLLECT; it
        /// never clears the flag.
        /// </summary>
        public void SetBet()
        {
            if (AllDefinitions.ONBOARDING_COLLECT >= UserModel.Instance.UserProfileVo.PlayerLevel)
            {
                GameModel.Instance._GameStateVo.CanAutoSetbetOnStart = true;
            }
        }

        /// <summary>
        /// World position the collect coin animation starts from.
        /// </summary>
        public Vector3 GetCoinPosition()
        {
            return CoinStartPosition.transform.position;
        }

        /// <summary>
        /// Restarts the timer and pointer like a collect, then opens the wheel popup; the pointer
        /// goes from 4 to 5 and wraps to 0 inside SetNewTimer.
        /// </summary>
        private void SpinButtonClick()
        {
          
            SetBet();
            AnalyticsWrapper.TrackSpin();
            SetNewTimer();
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0.0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0, 1);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.ShowScreen("LuckyWheelPopup");
        }

        /// <summary>
        /// Respin and deal-of-fun clicks are handed to SpecialOfferManager; this script only shows
        /// their buttons.
        /// </summary>
        private void DealOfFunButtonClick()
        {
            SpecialOfferManager.Instance.ActionDealOfFunButttonClick();
        }

        private void RespinButtonClick()
        {
            SpecialOfferManager.Instance.ActionRespinButttonClick();
        }

        /// <summary>
        /// The waiting button opens the shop.
        /// </summary>
        private void WaitButtonClick()
        {
            ScreenHolder.Instance.ShowScreen("ShopPopup");
        }

        /// <summary>
        /// Restarts the cooldown, advances and saves the pointer. Example: pointer 3 becomes 4, so
        /// a spin comes next; pointer 4 becomes 5, exceeds TOTAL_COLLECTS and is reset to 0.
        /// Notifications are built after the increment, so their title reflects the new pointer.
        /// </summary>
        private void SetNewTimer()
        {
            TimeManager.Instance.CreateTimer(LUCKY_SPIN_TIMER_ID, LUCKY_TIME);
            UserModel.Instance.UserProfileVo.LuckySpinPointer++;
            if (UserModel.Instance.UserProfileVo.LuckySpinPointer > TOTAL_COLLECTS)
            {
                UserModel.Instance.UserProfileVo.LuckySpinPointer = 0;
            }
            UserModel.Instance.UserProfileVo.Save();
            RefreshProgress(true);
            CreateNewNotification();
            GameModel.Instance.Save(false);
        }

        /// <summary>
        /// Cancels the whole block last scheduled: the base id LastNotificationLuckySpinBonusId and
        /// the ids base+1 to base+Count, one per follow-up.
        /// </summary>
        public void CancelNotification()
        {
            AndroidLocalNotification.CancelNotification(GameModel.Instance._GameStateVo.LastNotificationLuckySpinBonusId, (AndroidHelper.GetSdkLevel() >= 16));
            for (int i = 1; i <= m_Times.Count; i++)
            {
                AndroidLocalNotification.CancelNotification(GameModel.Instance._GameStateVo.LastNotificationLuckySpinBonusId + i, (AndroidHelper.GetSdkLevel() >= 16));
            }
        }

        /// <summary>
        /// Moves the stored base id forward by Count+1 (11 with ten gaps) so the new block never
        /// reuses an id of the cancelled one.
        /// </summary>
        public void CreateNewNotification()
        {
            CancelNotification();
            var title = "Your Bonus Is Ready!";
            // Pointer at TOTAL_COLLECTS means the next ready bonus is the wheel spin.
            if (UserModel.Instance.UserProfileVo.LuckySpinPointer == TOTAL_COLLECTS)
                title = "Collect Your BIG Lucky Spin Bonus!";

            GameModel.Instance._GameStateVo.LastNotificationLuckySpinBonusId += m_Times.Count + 1;
            var index = GameModel.Instance._GameStateVo.LastNotificationLuckySpinBonusId;
            // The first notice fires when the cooldown ends; each follow-up adds its hour gap
            // converted to seconds, so delays accumulate. With the first list: LUCKY_TIME, then 3
            // h later, then 6 h after that (9 h past LUCKY_TIME), and so on.
            long scheduleIn = (long)LUCKY_TIME;
            // The last argument is true only when the player has notifications on and the Android
            // SDK level is 16 or higher.
            AndroidLocalNotification.SendNotificationBasic(index, scheduleIn, "NORDEDOR Casino Slots", title, GameModel.Instance._GameStateVo.IsNotificationsEnabled && !(AndroidHelper.GetSdkLevel() < 16));
            for (int i = 1; i <= m_Times.Count; i++)
            {
                scheduleIn += m_Times[i-1] * 60*60; 
                AndroidLocalNotification.SendNotificationBasic(index + i, scheduleIn, "NORDEDOR Casino Slots", title, GameModel.Instance._GameStateVo.IsNotificationsEnabled && !(AndroidHelper.GetSdkLevel() < 16));
            }
        }

        /// <summary>
        /// Ready timer gives the spin layout at pointer 4 and the collect layout otherwise; while
        /// waiting, pointer 0 gives the deal-of-fun layout if its timer runs or the respin layout
        /// if not, and any other pointer gives the wait layout.
        /// </summary>
        private void Update()
        {
            if(IsReady())
            {
                if (UserModel.Instance.UserProfileVo.LuckySpinPointer == TOTAL_COLLECTS)
                {
                    SetState(STATE_SPIN);
                }
                else
                {
                    SetState(STATE_COLLECT);
                }
            }
            else
            {
                if (UserModel.Instance.UserProfileVo.LuckySpinPointer == 0)
                {
                    if (TimeManager.Instance.IsRunning(DEAL_OF_FUN_TIMER_ID))
                    {
                        SetState(STATE_DEAL_OF_FUN);
                        TimerDealofFunText.text = string.Format("<color=#F2C024FF>${0} </color><size=16>in {1}</size>", GetHourlyIncome(), TimeManager.Instance.GetTimerInfoExpireteTimeFormat(DEAL_OF_FUN_TIMER_ID));
                    }
                    else
                    {
                        SetState(STATE_RESPIN);
                    }
                    // The respin text is written whenever the pointer is 0, also while the
                    // deal-of-fun layout is shown.
                    TimerRespinText.text = string.Format("<color=#F2C024FF>${0} </color><size=18>in {1}</size>", GetHourlyIncome(), GetLuckyTimer());
                }
                else
                {
                    SetState(STATE_WAIT);
                    // Pointer 4 means the next bonus is a spin, so the countdown says SPIN instead
                    // of an amount.
                    if (UserModel.Instance.UserProfileVo.LuckySpinPointer == 4)
                    {
                        TimerWaitText.text = string.Format("<color=#F2C024FF>SPIN </color><size=18>in {0}</size>", GetLuckyTimer());
                    }
                    else
                    {
                        TimerWaitText.text = string.Format("<color=#F2C024FF>${0} </color><size=18>in {1}</size>", GetHourlyIncome(), GetLuckyTimer());
                    }

                }
            }
          }

        public string GetLuckyTimer()
        {
           
            return TimeManager.Instance.GetTimerInfoExpireteTimeFormat(LUCKY_SPIN_TIMER_ID);
        }

        /// <summary>
        /// Static so other code can read the remaining time without an instance; uses the same
        /// timer id.
        /// </summary>
        public static float GetLuckyTimerFloat()
        {
           return TimeManager.Instance.GetTimerInfoExpireteTimeFormatFloat(LUCKY_SPIN_TIMER_ID);
        }

        public string GetHourlyIncome()
        {
            return StringHelper.FormatCurrency(GetHourlyIncomeValue());
        }

        /// <summary>
        /// Static; TutorialController also calls it to decide whether the collect tutorial may
        /// show.
        /// </summary>
        public static bool IsReady()
        {
            return TimeManager.Instance.IsExpired(LUCKY_SPIN_TIMER_ID);
        }

        private long GetHourlyIncomeValue()
        {
           return ProfileHelper.GetIncomecHourlyCreditsBasic(0);
        }

        /// <summary>
        /// Touches GameObjects only when the state changes, so the per-frame calls from Update do
        /// nothing otherwise. Each branch sets every button and container, so no part of the
        /// previous layout stays visible. A code matching no branch is only recorded.
        /// </summary>
        private void SetState(int state)
        {
           if(m_LastState != state)
           {
                if(state == STATE_COLLECT) 
                {
                    CollectButton.gameObject.SetActive(true);
                    SpinButton.gameObject.SetActive(false);
                    RespinContainer.gameObject.SetActive(false);
                    DealOfFunContainer.gameObject.SetActive(false);
                    WaitButton.gameObject.SetActive(false);
                    TilesContainer.gameObject.SetActive(true);
                    WheelRotator.gameObject.SetActive(false);
                    WheelContainer.gameObject.SetActive(true);
                }
                else if(state == STATE_WAIT) 
                {
                    CollectButton.gameObject.SetActive(false);
                    SpinButton.gameObject.SetActive(false);
                    RespinContainer.gameObject.SetActive(false);
                    DealOfFunContainer.gameObject.SetActive(false);
                    WaitButton.gameObject.SetActive(true);
                    WheelRotator.gameObject.SetActive(false);
                    TilesContainer.gameObject.SetActive(true);
                    WheelContainer.gameObject.SetActive(true);
                }
                else if (state == STATE_SPIN) 
                {
                    CollectButton.gameObject.SetActive(false);
                    SpinButton.gameObject.SetActive(true);
                    RespinContainer.gameObject.SetActive(false);
                    DealOfFunContainer.gameObject.SetActive(false);
                    WaitButton.gameObject.SetActive(false);
                    WheelRotator.gameObject.SetActive(true);
                    TilesContainer.gameObject.SetActive(false);
                    WheelContainer.gameObject.SetActive(true);
                }
                else if (state == STATE_RESPIN) 
                {
                    CollectButton.gameObject.SetActive(false);
                    SpinButton.gameObject.SetActive(false);
                    RespinContainer.gameObject.SetActive(true);
                    DealOfFunContainer.gameObject.SetActive(false);
                    WaitButton.gameObject.SetActive(false);
                    WheelRotator.gameObject.SetActive(false);
                    TilesContainer.gameObject.SetActive(true);
                    WheelContainer.gameObject.SetActive(false);
                }
                else if (state == STATE_DEAL_OF_FUN) 
                {
                    CollectButton.gameObject.SetActive(false);
                    SpinButton.gameObject.SetActive(false);
                    DealOfFunContainer.gameObject.SetActive(true);
                    RespinContainer.gameObject.SetActive(false);
                    WaitButton.gameObject.SetActive(false);
                    WheelRotator.gameObject.SetActive(false);
                    TilesContainer.gameObject.SetActive(true);
                    WheelContainer.gameObject.SetActive(false);
                }
                m_LastState = state;
            }
        }

        /// <summary>
        /// Last applied state code, or -1 before the first Update.
        /// </summary>
        public int GetState()
        {
          return m_LastState;
        }

        /// <summary>
        /// Image i is lit when the pointer exceeds i; pointer 2 lights images 0 and 1. Without
        /// animation images are set directly; with it, only images going from hidden to shown play
        /// one brightness pass, their particles and a scale from 1.5 down to 1 over a second.
        /// </summary>
        private void RefreshProgress(bool animate)
        {
            for (int i = 0; i < _Progress.Length; i++)
            {
                Image image = _Progress[i];       
                bool isOn = UserModel.Instance.UserProfileVo.LuckySpinPointer > i;
                if (animate == false)
                {
                    image.gameObject.SetActive(isOn);
                    continue;
                }
                if (image.gameObject.activeInHierarchy != isOn && isOn)
                {
                    image.gameObject.SetActive(isOn);
                    DynamicMaterialAnimator dm = image.gameObject.GetComponent<DynamicMaterialAnimator>();
                    dm._RepeatsBrightness = 1;
                    dm.ResetBrightnessAnimation();
                    // After the pass completes, repeats return to 0 so the brightness effect
                    // stops.
                    dm.SIGNAL_COMPLTED.AddOnce(() =>
                    {
                        dm._RepeatsBrightness = 0;
                    });
                    ParticleSystem[] particle = image.gameObject.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem ps in particle)
                    {
                        ps.Play();
                    }
                    image.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    image.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutExpo);
                }
                else
                {
                    image.gameObject.SetActive(isOn);
                }
            }
        }
    }
}
