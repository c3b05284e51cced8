/*
 * Shows a three-tier coin offer (starter, popular, best offer) and sends each pick to the payment
 * singleton. Init must run first: it loads the offer's product list and fills price and coin
 * labels from items 0, 1 and 2, which the three buy handlers index. Each tier has two buttons
 * bound to one handler. A "more coins" button swaps this popup for the shop, and closing notifies
 * SpecialOfferManager after the popup is closed. The background colour is overridden after the
 * base renders it.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PurchaseScript = Assets.Main.src.app.payments.PurchaseScript;
namespace Assets.Main.src.app.specialOffer
{
	public class Choose3View : ScreenView
	{
		public GameObject Panel;
		public Button CloseButton;
		public Button BuyStarterButton;
		public Button BuyPopularButton;
		public Button BuyBestOfferButton;

		public Button BuyStarterButton2;
		public Button BuyPopularButton2;
		public Button BuyBestOfferButton2;

		public Button MoreCoinButton;

		public Text _StarterPriceText;
		public Text _StarterCoinInfoText;

		public Text _PopularPriceText;
		public Text _PopularCoinInfoText;


		public Text _BestOfferPriceText;
		public Text _BestOfferCoinInfoText;

		/// <summary>
		/// Replaced in Init; it must then hold at least three items, since the handlers index 0, 1
		/// and 2.
		/// </summary>
		private List<GameProductVo> _actualProductList = new List<GameProductVo>();

		protected override void Awake()
		{
			base.Awake();
			CloseButton.onClick.AddListener(CloseClick);
			BuyStarterButton.onClick.AddListener(BuyStarterClick);
			BuyPopularButton.onClick.AddListener(BuyPopularClick);
			BuyBestOfferButton.onClick.AddListener(BuyBestOfferClick);

			// The second set of buttons reuses the same handlers, so either starter button buys
			// item 0, either popular button item 1, either best-offer button item 2.
			BuyStarterButton2.onClick.AddListener(BuyStarterClick);
			BuyPopularButton2.onClick.AddListener(BuyPopularClick);
			BuyBestOfferButton2.onClick.AddListener(BuyBestOfferClick);

			MoreCoinButton.onClick.AddListener(MoreCoinClick);
		}


		private void MoreCoinClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

			// The offer is closed before the shop is opened, so the shop does not sit on top of
			// this popup.
			ScreenHolder.Instance.CloseLastPopup(false);
			ScreenHolder.Instance.ShowScreen("ShopPopup");

		}

		private void BuyStarterClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "click");
			PurchaseScript.Instance.BuyProductById(_actualProductList[0].GameProductId, (productId, succes) =>
			{
				if (succes)
				{
					// Logged only when the purchase callback reports success; the "click" above is
					// logged on every press.
					AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
				}

			});

		}

		private void BuyPopularClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[1].GameProductId, "click");
			PurchaseScript.Instance.BuyProductById(_actualProductList[1].GameProductId, (productId, succes) =>
			{
				if (succes)
				{
					AnalyticsWrapper.TrackOfferConversion(GetType().Name, productId, "buy");
				}

			});

		}


		private void BuyBestOfferClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[2].GameProductId, "click");
			PurchaseScript.Instance.BuyProductById(_actualProductList[2].GameProductId, (productId, succes) =>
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

			// Called after the popup has been closed, so the manager acts once this view is no
			// longer the last popup.
			SpecialOfferManager.Instance.ActionOfferChoose3Close();
		}

		public override void FadeIn()
		{
			Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(.2f).OnComplete(FadeInComplete);
		}

		private void FadeInComplete()
		{
		}

		public override void Init(params object[] initParams)
		{
			ProfileHelper.AddImpressionBuySomething();

			_actualProductList = ProfileHelper.GetActualOffer3OptionsProductList();

			// Only item 0's id is recorded for the "show" event, even though three products are
			// displayed.
			AnalyticsWrapper.TrackOfferConversion(GetType().Name, _actualProductList[0].GameProductId, "show");

			_StarterPriceText.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[0].GameProductId);
			_StarterCoinInfoText.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[0].GameProductId));

			_PopularPriceText.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[1].GameProductId);
			_PopularCoinInfoText.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[1].GameProductId));

			_BestOfferPriceText.text = ProfileHelper.GetLocalizedPriceStringByGameProcutId(_actualProductList[2].GameProductId);
			_BestOfferCoinInfoText.text = StringHelper.FormatCurrency(ProfileHelper.GetCreditsValueByGameProductId(_actualProductList[2].GameProductId));
		}

		public override void RenderBackground(bool normal = false)
		{
			base.RenderBackground(normal);
			// Applied after the base call, so this fixed colour is the last value set on
			// BackgroundImage here.
			BackgroundImage.color = ColorHelper.UIntToColor(0x401A0CFFu);
		}
	}
}
