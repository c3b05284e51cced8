/*
 * Shows a special offer built from the first product that
 * `ProfileHelper.GetActualSpecialOfferProducts` returns. Init records an impression, loads the
 * list, logs a "show" conversion and fills the price, sale price and credits texts. Update
 * refreshes the timer text every frame using the "specialOffer" key. Buy logs "click" and calls
 * SpecialOfferManager with the same key; "buy" is logged only when the purchase callback reports
 * success. Close closes the last open popup.
 */
namespace Assets.Main.src.app.specialOffer 
{
	using Assets.Main.src.app.components;
	using Assets.Main.src.app.model;
	using Assets.Main.src.app.payments;
	using Assets.Main.src.app.screens;
	using DG.Tweening;
	using System.Collections.Generic;
	using System.Reflection;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;

	using Assets.External_Assets.Utils;

	public class SpecialOfferView : ScreenView
	{
		public GameObject Panel;

		public Button CloseButton;
		public Button BuyButton;

		public TextMeshProUGUI _CoinInfoText;
		public Text _PriceText;
		public Text _PriceBeforeText;
		public Text _TimerText;

		/// <summary>
		/// Starts empty, so Init must fill it before BuyClick reads element 0.
		/// </summary>
		private List<GameProductVo> _actualProductList = new List<GameProductVo>();

		protected override void Awake()
		{
			base.Awake();
			CloseButton.onClick.AddListener(CloseClick);
			BuyButton.onClick.AddListener(BuyClick);
		}

		private void BuyClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodInfo.GetCurrentMethod().Name);

			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "click");
			// Result comes back asynchronously; a "buy" conversion is logged only on success, with
			// the product id passed back by the manager.
			SpecialOfferManager.Instance.BuySpecialOffer(_actualProductList[0].GameProductId, "specialOffer", delegate(string productId, bool succes)
			{
				if (succes)
				{
					AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
				}
			});
		}

		protected void CloseClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodInfo.GetCurrentMethod().Name);
			ScreenHolder.Instance.CloseLastPopup();
		}

		public override void FadeIn()
		{
			// `From()` animates the panel from local Y 800 back to its placed position, starting
			// after 0.2 s with an overshooting ease.
			Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
		}

		private void FadeInComplete()
		{
		}

		protected override void Update()
		{
			// Updated every frame so the displayed remaining time keeps counting down.
			_TimerText.text = SpecialOfferManager.Instance.GetTimeLeftTimeOffer("specialOffer");
		}

		/// <summary>
		/// Each showing reloads the product list and sets all texts from product 0; an empty list
		/// would make the index access throw.
		/// </summary>
		public override void Init(params object[] initParams)
		{
			ProfileHelper.AddImpressionBuySomething();
			_actualProductList = ProfileHelper.GetActualSpecialOfferProducts();
			
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "show");
			
			_PriceText.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[0].GameProductId);
			_PriceBeforeText.text = ProfileHelper.GetLocalizedSalePriceStringByGameProcutId(_actualProductList[0].GameProductId);

			_CoinInfoText.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[0].GameProductId));
		}
	}
}
