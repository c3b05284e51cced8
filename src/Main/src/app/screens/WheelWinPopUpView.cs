/*
 * Shows a lucky-wheel prize and credits it on Collect, which Init fills from its parameters. Back
 * navigation also collects. Collecting animates coins to the top bar and issues two popup closes.
 * It then triggers the special-offer action that matches the wheel type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;

using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.luckyWheel;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.app.screens.components;

namespace Assets.Main.src.app.screens
{
    public class WheelWinPopUpView : ScreenView
    {
        public GameObject Panel;
        public Button _Collect;
        public Text _WinText;

        private long m_WinCredits;
        private int m_WheelType;

        private bool m_CanClose;


        public WheelWinPopUpView ()
		{
		}

		protected override void Awake()
		{
			base.Awake ();

            _Collect.onClick.AddListener(CollectButtonClick);
        }

        void CollectButtonClick()
        {
            // Sets the flag before the closes, since CanClose reports false until now.
            m_CanClose = true;

            EffectHelper.Instance.AddSoftCurrencyAnimated(m_WinCredits, LuckyWheelButtonScript.Instance.GetCoinPosition(), ListaTopScript.Instace.GetCoinPosition());

            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            // CloseLastPopup is called twice, so two popups are closed from the top; only the
            // second call passes true.
            ScreenHolder.Instance.CloseLastPopup();
            ScreenHolder.Instance.CloseLastPopup(true);

            // Wheel types are compared against LuckyWheelPopUpView.SPIN and RESPIN. Any other
            // value credits the coins but triggers no special-offer action.
            if (m_WheelType == LuckyWheelPopUpView.SPIN)
            {
                SpecialOfferManager.Instance.ActionAfterSpin();
            }
            if (m_WheelType == LuckyWheelPopUpView.RESPIN)
            {
                SpecialOfferManager.Instance.ActionAfterReSpin();
            }
        }

        public override void NavigationBackClicked()
        {
            CollectButtonClick();
        }

        public override bool CanClose()
        {
            return m_CanClose;
        }

        /// <summary>
        /// initParams[0] must be a boxed long and initParams[1] a boxed int. Unboxing casts need
        /// the exact type, so passing a boxed int for the credits throws InvalidCastException.
        /// </summary>
        public override void Init(params object[] initParams)
		{
            m_CanClose = false;

            m_WinCredits = (long)initParams[0];
            m_WheelType = (int) initParams[1];

            _WinText.text = StringHelper.FormatCurrency(m_WinCredits);
            
            base.Init(initParams);

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
        }


		public override void RenderBackground(bool normal = false)
		{
			base.RenderBackground(false);
			// Same fixed tint as the welcome bonus popup, applied over the non-normal base
			// background.
			BackgroundImage.color = ColorHelper.UIntToColor(0x5A3838CEu);
		}

		public override void FadeIn()
		{
			Panel.gameObject.transform.localScale = new Vector3(0, 0f, 0);

			Panel.gameObject.transform.DOScaleX(1f, 1.35f).SetEase(Ease.OutElastic);
			Panel.gameObject.transform.DOScaleY(1f, 1f).SetEase(Ease.OutElastic);
		}
	}
}
