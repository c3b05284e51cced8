/*
 * Blocking popup that offers a retry while the connection is down. The try-again button is shown
 * on Init, hidden after a retry, and shown or hidden again whenever the internet checker reports a
 * status change.
 */
using Assets.Main.src.app.model;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;

using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens
{
    public class AllwaysOnlinePopupView : ScreenView
    {

        public GameObject Panel;
		public Button TryAgainButton;

		public AllwaysOnlinePopupView()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			TryAgainButton.onClick.AddListener(TryAgain);
			// Subscribes to the shared checker; OnDestroy removes this listener so a destroyed
			// popup is not called back.
			InternetChecker.Instance.SignalStatusChanged.AddListener(HandlerSignalStatusChanged);
		}

		private void HandlerSignalStatusChanged(bool succes)
		{
			// A false status shows the button again; a true status hides it.
			TryAgainButton.gameObject.SetActive(!succes);
		}

		private void OnDestroy()
		{
			InternetChecker.Instance.SignalStatusChanged.RemoveListener(HandlerSignalStatusChanged);
		}

		private void TryAgain()
		{
			AllwaysOnlineControler.Instance.TryAgain();
			// The button stays hidden until the checker reports a new status.
			TryAgainButton.gameObject.SetActive(false);
		}

        #region ScreenView
        public override bool CanClose()
        {
            return false;
			}

		public override void Init(params object[] initParams)
		{
			TryAgainButton.gameObject.SetActive(true);

            base.Init();
        }

        public override void FadeIn()
        {
            Panel.transform.localPosition = new Vector3(0, 0, 0);
            Panel.transform.localScale = new Vector3(0, 0, 0);

            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
        }

        #endregion
    }
}
