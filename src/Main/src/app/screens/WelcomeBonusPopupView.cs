/*
 * Grants a welcome bonus worth half the basic hourly income, with a minimum floor. The popup can't
 * be dismissed until the bonus is collected, and the back button collects it too. Collecting
 * records the grant in the saved profile. It then animates coins from the lucky-wheel button to
 * the top bar and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;

using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;

namespace Assets.Main.src.app.screens
{
    public class WelcomeBonusPopupView : ScreenView
    {
        public GameObject Panel;
        public Button _Collect;
        public Text _WinText;

        private long m_WinCredits;

        private bool m_CanClose;


        public WelcomeBonusPopupView ()
		{
		}

		protected override void Awake()
		{
			base.Awake ();



            _Collect.onClick.AddListener(CollectButtonClick);
        }

        /// <summary>
        /// Sets the close flag before CloseLastPopup(true) runs, because CanClose reports false
        /// until then. The profile counter is incremented and saved right away, so the grant is
        /// recorded even if the animation or close is interrupted.
        /// </summary>
        void CollectButtonClick()
        {
            LuckyWheelButtonScript.Instance.SetBet();
            m_CanClose = true;
            UserModel.Instance.UserProfileVo.WelcomeBonusCollected++;
            UserModel.Instance.UserProfileVo.Save();

            EffectHelper.Instance.AddSoftCurrencyAnimated(m_WinCredits, LuckyWheelButtonScript.Instance.GetCoinPosition(), screens.components.ListaTopScript.Instace.GetCoinPosition());

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup(true);
        }

        /// <summary>
        /// Back navigation collects the bonus instead of just closing, so the player can't leave
        /// without receiving it.
        /// </summary>
        public override void NavigationBackClicked()
        {
            CollectButtonClick();
        }

        public override bool CanClose()
        {
            return m_CanClose;
        }

        /// <summary>
        /// The flag is reset on every Init, so a reused instance is locked again until Collect is
        /// pressed.
        /// </summary>
        public override void Init(params object[] initParams)
		{
            m_CanClose = false;

            // The basic hourly credits for argument 0 are halved and passed to
            // RoundToSignificantDigits with 2. The result is then cast to long, which drops any
            // fraction.
            m_WinCredits = (long) MathHelper.RoundToSignificantDigits(ProfileHelper.GetIncomecHourlyCreditsBasic(0) / 2d, 2);

            // Test group 5 uses ECO_MULTIPLIER_TEST and every other group uses ECO_MULTIPLIER. In
            // both cases the bonus is raised to at least 1000 times that multiplier.
            if (UserModel.Instance.UserProfileVo.TestGroup == 5)
            {
                if (m_WinCredits < 1000 * AllDefinitions.ECO_MULTIPLIER_TEST)
                {
                    m_WinCredits = 1000 * AllDefinitions.ECO_MULTIPLIER_TEST;
                }
            }
            else
            {
                if (m_WinCredits < 1000 * AllDefinitions.ECO_MULTIPLIER)
                {
                    m_WinCredits = 1000 * AllDefinitions.ECO_MULTIPLIER;
                }
            }
            AnalyticsWrapper.TrackImpression(GetType().Name);
            // The text is set before base.Init, so the formatted amount is already in place when
            // the base class runs.
            _WinText.text = StringHelper.FormatCurrency(m_WinCredits);


            base.Init(initParams);

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
        }


		/// <summary>
		/// Renders the base background in its non-normal mode, then overrides the colour with a
		/// fixed tint.
		/// </summary>
		public override void RenderBackground(bool normal = false)
		{
			base.RenderBackground(false);
			BackgroundImage.color = ColorHelper.UIntToColor(0x5A3838CEu);
		}

		public override void FadeIn()
		{
			// X grows over 1.35 s and Y over 1 s, both elastic. Starting from zero scale, the
			// panel stretches vertically first and then horizontally, giving an uneven wobble.
			Panel.gameObject.transform.localScale = new Vector3(0, 0f, 0);

			Panel.gameObject.transform.DOScaleX(1f, 1.35f).SetEase(Ease.OutElastic);
			Panel.gameObject.transform.DOScaleY(1f, 1f).SetEase(Ease.OutElastic);
		}
	}
}
