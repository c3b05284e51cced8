/*
 * Defines a single-product offer popup that is marked obsolete. It wires close and buy buttons,
 * slides the panel in from 800 units above, and on Init only calls the base initialisation and
 * reports an exception-tracking event. Closing logs the click and closes the topmost popup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.payments;
using Assets.Main.src.app.screens;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PurchaseScript = Assets.Main.src.app.payments.PurchaseScript;
namespace Assets.Main.src.app.specialOffer
{
	/// <summary>
	/// Obsolete makes every reference to this type raise a compiler warning, without blocking the
	/// build.
	/// </summary>
	[Obsolete("Choose3CloseView - DEPRECATED offer")]
	public class Choose3CloseView : ScreenView
	{
		public GameObject Panel;
		public Button CloseButton;
		public Button BuyButton;
		public TextMeshProUGUI _CoinInfoText;
		public Text _PriceText;
		public Text _PriceBeforeText;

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
			// The success flag decides whether a "buy" conversion is logged after the "click"
			// event.
			PurchaseScript.Instance.BuyProductById(_actualProductList[0].GameProductId, (productId, succes) =>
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
			// From() makes the panel start 800 units up and return to its placed position after a
			// 0.2 s delay.
			Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(.2f).OnComplete(FadeInComplete);
		}

		private void FadeInComplete()
		{

		}
		public override void Init(params object[] initParams)
		{
			base.Init();
			// Runs every time the view is initialised, so each showing produces one
			// exception-tracking event.
			AnalyticsWrapper.TrackException("Choose3CloseView - TENTO OFFER JE DEPRECATED");
		}
	}
}
