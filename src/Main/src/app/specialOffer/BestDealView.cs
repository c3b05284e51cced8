/*
 * Shows a single-product "best deal" popup that pops in by scaling and keeps its close button
 * hidden until the animation ends. Init loads the product list, logs a "show" event, fills the
 * labels from item 0 and the user's CreditBestDealMaxAchieved, then hides the close button. Buying
 * goes through SpecialOfferManager with the "bestDeal" tag rather than straight to the payment
 * script.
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
namespace Assets.Main.src.app.specialOffer
{
	public class BestDealView : ScreenView
	{

		public GameObject Panel;
		public Button CloseButton;
		public Button BuyButton;
		public TextMeshProUGUI _CoinInfoText;
		public Text _PriceText;
		public TextMeshProUGUI _CoinDescriptionInfoText;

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
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "click");
			// The callback logs "buy" only on success; the "click" event above is logged
			// regardless.
			SpecialOfferManager.Instance.BuySpecialOffer(_actualProductList[0].GameProductId, "bestDeal", (productId, succes) =>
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
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			ScreenHolder.Instance.CloseLastPopup(false);
		}


		public override void FadeIn()
		{
			Panel.transform.localPosition = new Vector3(0, 0, 0);
			Panel.transform.localScale = new Vector3(0, 0, 0);
			// The panel is reset to the origin at zero scale, then grows to full size over 0.5 s
			// after a 1 s delay, overshooting slightly with OutBack.
			Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete).SetDelay(1);
		}

		private void FadeInComplete()
		{
			// Re-enables the button that Init hid, so the player can only close after the pop-in
			// completes.
			CloseButton.gameObject.SetActive(true);
		}

		public override void Init(params object[] initParams)
		{
			ProfileHelper.AddImpressionBuySomething();

			_actualProductList = ProfileHelper.GetActualOfferBestDealProducts();

			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "show");
			// The "for " prefix sits in front of the localized price, e.g. "for " plus the store's
			// price string.
			_PriceText.text = "for " + ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[0].GameProductId);
			_CoinDescriptionInfoText.text = string.Format("You achieved <#FFD84FFF><size=32>{0}</color>!</size>"
				+ "\nWe have special deal\nONLY FOR YOU", StringHelper.FormatCurrency(UserModel.Instance.UserProfileVo.CreditBestDealMaxAchieved)); ;
			_CoinInfoText.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[0].GameProductId));
			CloseButton.gameObject.SetActive(false);
		}
	}
}
