/*
 * Drives the shop's daily coin bonus from a named TimeManager timer. Awake registers the instance,
 * makes sure the timer exists and hooks up the collect button. Update then polls every frame: it
 * refreshes the amount text and shows the collect container only while the timer is expired or
 * absent. Collecting plays effects, credits the coins through EffectHelper, counts and saves the
 * collection, and restarts the timer, which hides the container again on the next frame.
 */
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.utils.graphics;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public class DailyShopBonusScript : MonoBehaviour
    {
        public Button CollectButton;

        public GameObject CoinStartPosition;

        public GameObject CollectContainer;

        public Text CoinsCollectText;

        /// <summary>
        /// Read once when the component is created; a changed definition only affects timers
        /// created after that.
        /// </summary>
        private readonly float LUCKY_TIME = AllDefinitions.GetShopDailyBonusSeconds();

        /// <summary>
        /// -1 matches neither state, so the first SetState call always applies its visibility.
        /// </summary>
        private int m_LastState = -1;

        private const string DAILY_SHOP_BONUS_TIMER_ID = "DailyShopBonusTimerId";

        public static int STATE_WAIT = 1;
        /// <summary>
        /// Left at the default 0, which keeps it distinct from STATE_WAIT.
        /// </summary>
        public static int STATE_COLLECT;

        public static DailyShopBonusScript Instance;
        public ParticleSystem Particle;

        private void Awake()
        {
            Instance = this;
            RefreshOnTimeManagerInit();
            CollectButton.onClick.AddListener(CollectButtonClick);
        }

        /// <summary>
        /// Creates the timer only when none exists, so calling this again keeps a running
        /// countdown. A new timer is expired at once, which makes the first bonus collectable
        /// immediately.
        /// </summary>
        public void RefreshOnTimeManagerInit()
        {
            //-init our timer-
            if (!TimeManager.Instance.IsExist(DAILY_SHOP_BONUS_TIMER_ID))
            {
                //-create timer-
                TimeManager.Instance.CreateTimer(DAILY_SHOP_BONUS_TIMER_ID, LUCKY_TIME);
                //-and instanly expire it-
                TimeManager.Instance.SetExpiredIfRunning(DAILY_SHOP_BONUS_TIMER_ID);
            }

            //-always refresh progress bar first on init-
            RefreshProgress(false);
        }

        /// <summary>
        /// AddSoftCurrencyAnimated credits the coins. The counter increment and the save follow,
        /// and SetNewTimer then restarts the wait.
        /// </summary>
        private void CollectButtonClick()
        {
            //-emit particles-
            Particle.Emit(new ParticleSystem.EmitParams(), 50);

            LuckyWheelButtonScript.Instance.SetBet();
            EffectHelper.Instance.AddSoftCurrencyAnimated(GetDailyBonusShopIncomeValue(), GetCoinPosition(),
                ListaTopScript.Instace.GetCoinPosition());
            UserModel.Instance.UserProfileVo.ShopBonusCollected++;
            UserModel.Instance.UserProfileVo.Save();

            SetNewTimer();

            //-play sound-
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // Logs the click under the class and method names read through reflection, here
            // "DailyShopBonusScript/CollectButtonClick".
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + (System.Reflection.MethodBase.GetCurrentMethod().Name));
        }

        public Vector3 GetCoinPosition()
        {
            return CoinStartPosition.transform.position;
        }

        private void SetNewTimer()
        {
            TimeManager.Instance.CreateTimer(DAILY_SHOP_BONUS_TIMER_ID, LUCKY_TIME);
            UserModel.Instance.UserProfileVo.Save();
            RefreshProgress(true);
            GameModel.Instance.Save(false);
        }

        private void Update()
        {
            CoinsCollectText.text = GetDailyIncome();

            if (IsReady())
            {
                SetState(STATE_COLLECT);
            }
            else
            {
                SetState(STATE_WAIT);
            }
        }

        public string GetTimer()
        {
            return TimeManager.Instance.GetTimerInfoExpireteTimeFormat(DAILY_SHOP_BONUS_TIMER_ID);
        }

        public static float GetTimerFloat()
        {
            return TimeManager.Instance.GetTimerInfoExpireteTimeFormatFloat(DAILY_SHOP_BONUS_TIMER_ID);
        }

        public string GetDailyIncome()
        {
            return StringHelper.FormatCurrency(GetDailyBonusShopIncomeValue());
        }


        /// <summary>
        /// Static, so readiness can be queried without the instance; a missing timer counts as
        /// ready.
        /// </summary>
        public static bool IsReady()
        {
            return TimeManager.Instance.IsExpired(DAILY_SHOP_BONUS_TIMER_ID) ||
                   !TimeManager.Instance.IsExist(DAILY_SHOP_BONUS_TIMER_ID);
        }

        private long GetDailyBonusShopIncomeValue()
        {
            return ProfileHelper.GetIncomecDailyBonussBasic();
        }

        /// <summary>
        /// Toggles the container only on a state change, which avoids a SetActive call on every
        /// Update frame.
        /// </summary>
        private void SetState(int state)
        {
            if (m_LastState != state)
            {
                if (state == STATE_COLLECT)
                {
                    CollectContainer.SetActive(true);
                }
                else if (state == STATE_WAIT)
                {
                    CollectContainer.SetActive(false);
                }

                m_LastState = state;
            }
        }

        public int GetState()
        {
            return m_LastState;
        }

        private void RefreshProgress(bool animate)
        {
        }
    }
}
