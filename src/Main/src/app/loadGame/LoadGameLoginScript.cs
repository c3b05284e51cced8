/*
 * Login screen with a Facebook button and a guest button whose interactivity follows the internet
 * status reported by InternetChecker. A click on either button plays a sound and logs the click to
 * analytics. It then disables both buttons so a second login cannot start, and hands off to
 * UserModel. Init and ResetButtons restore the buttons from the current connection status.
 * OnDestroy removes the status listener added in Awake.
 */
namespace Assets.Main.src.app.loadGame
{
    using Assets.External_Assets.Utils;
    using Assets.Main.src.app.components;
    using Assets.Main.src.app.model;
    using Assets.Main.src.app.model.user;
    using Assets.Main.src.app.screens;

    using System.Reflection;

    using UnityEngine.UI;

    public class LoadGameLoginScript : ScreenView {
        public Button FbLoginButton;
        public Button GuestButton;

        protected override void Awake() {
            base.Awake();
            this.FbLoginButton.onClick.AddListener(this.HandlerFbLoginButtonClick);
            this.GuestButton.onClick.AddListener(this.HandlerGuestButtonClick);
            // Removed again in OnDestroy, so the singleton stops calling into this view once it is
            // destroyed.
            InternetChecker.Instance.SignalStatusChanged.AddListener(this.HandlerSignalStatusChanged);
        }

        private void HandlerSignalStatusChanged(bool isInternetAwailable) {
            if (isInternetAwailable) {
                this.FbLoginButton.interactable = true;
                this.GuestButton.interactable = true;
            } else {
                this.FbLoginButton.interactable = false;
                this.GuestButton.interactable = false;
            }
        }

        private void HandlerFbLoginButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            // Both buttons stay locked until ResetButtons runs or the connection status changes.
            this.FbLoginButton.interactable = false;
            this.GuestButton.interactable = false;
            UserModel.Instance.FacebookButtonClick();
        }
        private void HandlerGuestButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            this.FbLoginButton.interactable = false;
            this.GuestButton.interactable = false;
            UserModel.Instance.LoginAnonymous();
        }

        /// <summary>
        /// Re-applies the current connection status, so buttons locked by a click become clickable
        /// again while online.
        /// </summary>
        public void ResetButtons() {
            this.HandlerSignalStatusChanged(InternetChecker.Instance.IsInternetAvailable);
        }

        public override void Init(params object[] initParams) {
            base.Init(initParams);
            this.ResetButtons();
        }

        public override void FadeIn() {
            base.FadeIn();
        }

        private void OnDestroy() {
            InternetChecker.Instance.SignalStatusChanged.RemoveListener(this.HandlerSignalStatusChanged);
        }
    }
}
