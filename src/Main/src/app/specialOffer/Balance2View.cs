/*
 * Shows a two-product coin offer popup and sends the player's pick to the payment singleton. Init
 * must run before any buy click: it loads the offer's product list, logs a "show" event and fills
 * the price and coin labels for items 0 and 1, which the buy handlers later index. Each product
 * has two buttons bound to one handler, and Update refreshes the timer label every frame.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PurchaseScript = Assets.Main.src.app.payments.PurchaseScript;
namespace Assets.Main.src.app.specialOffer
{
	public class Balance2View : ScreenView
	{
		public GameObject Panel;
		public Button CloseButton;
		public Button BuyButton1;
		public Button BuyButton2;

		public Button BuyButton11;
		public Button BuyButton22;


		public TextMeshProUGUI _CoinInfo1Text;
		public TextMeshProUGUI _CoinInfo2Text;

		public Text _Price1Text;
		public Text _Price2Text;

		public TextMeshProUGUI _CoinDescriptionInfoText;
		public Text _TimerInfoText;

		/// <summary>
		/// Starts empty and is replaced in Init; the list needs at least two items, or indexing 0
		/// and 1 throws ArgumentOutOfRangeException.
		/// </summary>
		private List<GameProductVo> _actualProductList = new List<GameProductVo>();

		protected override void Awake()
		{
			base.Awake();
			CloseButton.onClick.AddListener(CloseClick);
			BuyButton1.onClick.AddListener(BuyClick1);
			BuyButton2.onClick.AddListener(BuyClick2);
			// Both buttons of each pair share a handler, so BuyButton1 and BuyButton11 buy item 0
			// and BuyButton2 and BuyButton22 buy item 1.
			BuyButton11.onClick.AddListener(BuyClick1);
			BuyButton22.onClick.AddListener(BuyClick2);
		}

		protected void CloseClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			// GetCurrentMethod().Name is the running method's name, so this logs
			// "Balance2View/CloseClick"; GetType() reports a subclass's own name.
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			ScreenHolder.Instance.CloseLastPopup(false);
		}

		public override void FadeIn()
		{
			// From() starts the panel 800 units higher on local Y and tweens it back to its placed
			// position over 0.4 s after a 0.2 s delay.
			Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(.2f).OnComplete(FadeInComplete);
		}

		private void BuyClick1()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "click");
			// "click" is logged on every press; "buy" only when the callback's success flag is
			// true.
			PurchaseScript.Instance.BuyProductById(_actualProductList[0].GameProductId, (productId, succes) =>
			{
				if (succes)
				{
					AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
				}

			});
		}

		private void BuyClick2()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[1].GameProductId, "click");
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			PurchaseScript.Instance.BuyProductById(_actualProductList[1].GameProductId, (productId, succes) =>
			{
				if (succes)
				{
					AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
				}

			});

		}

		private void FadeInComplete()
		{
		}

		protected override void Update()
		{
			// Polled each frame, so the label tracks the lucky-wheel timer string without any
			// event wiring.
			_TimerInfoText.text = LuckyWheelButtonScript.Instance.GetLuckyTimer();
		}

		public override void Init(params object[] initParams)
		{
			ProfileHelper.AddImpressionBuySomething();

			_actualProductList = ProfileHelper.GetActualOfferBallanceProductList();

			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[1].GameProductId, "show");

			_CoinDescriptionInfoText.text = string.Format("Your next bonus: <#FFD84FFF><size=17>{0}</color>!</size>", LuckyWheelButtonScript.Instance.GetHourlyIncome());

			_Price1Text.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[0].GameProductId);
			_CoinInfo1Text.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[0].GameProductId));
			_Price2Text.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[1].GameProductId);
			_CoinInfo2Text.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[1].GameProductId));
		}
	}
}
