/*
 * Shows a simple notice popup whose only button plays the click sound, logs the click and closes
 * the top popup. FadeIn slides the panel up into place.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.definitions;

namespace Assets.Main.src.app.screens.advertisment
{
	public class NoAdsPopupView : ScreenView
	{
		public GameObject Panel;
		public Button OkButton;

		public NoAdsPopupView ()
		{
			
		}

		protected override void Awake()
		{
			base.Awake ();

			OkButton.onClick.AddListener(YesButtonClick);
		}	

		private void YesButtonClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }

        /// <summary>
        /// Unlike the other popups, base.Init is not called here.
        /// </summary>
        public override void Init(params object[] initParams)
        {
        }

        public override void FadeIn()
		{
			// After the local position is reset, From() makes the tween start at world Y -800 and
			// rise back to the reset position over 0.5 s with OutBack.
			Panel.transform.localPosition = new Vector3 (0, 0f);
			Panel.transform.DOMoveY(-800f, 0.5f).From().SetEase(Ease.OutBack);
		}
	}
}
