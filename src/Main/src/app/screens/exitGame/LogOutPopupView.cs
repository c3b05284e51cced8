/*
 * Log-out confirmation popup. Yes triggers the user model's Facebook button action and No just
 * closes; both play a click, track it and close the last popup.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components.ads;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.exitGame
{
    public class LogOutPopupView : ScreenView
    {
        public GameObject Panel;

		public Button YesButton;
		public Button NoButton;

        public LogOutPopupView()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            YesButton.onClick.AddListener(YesButtonClick);
			NoButton.onClick.AddListener(NoButtonClick);
			
			// Starts inactive, so it stays hidden until it is shown.
			gameObject.SetActive(false);
        }

		private void NoButtonClick()
        {
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
			ScreenHolder.Instance.CloseLastPopup();
		}
		
		private void YesButtonClick()
		{
			UserModel.Instance.FacebookButtonClick();
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
			ScreenHolder.Instance.CloseLastPopup();
		}
		
		#region ScreenView
		
		/// <summary>
		/// Empty and without base.Init, so the base class's Init does not run for this popup.
		/// </summary>
		public override void Init(params object[] initParams)
		{
		}
		
		public override void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
			// From() makes the panel slide up from y = -800 to 0 in 0.5 seconds; an interstitial
			// ad for the exit zone is requested on every fade-in.
			Panel.transform.DOLocalMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
			
			AdsController.Instance.ShowIntersticial("ZONE_EXITGAME");
		}

        #endregion
    }
}
