/*
 * Asks the player to confirm quitting the app. The panel slides in from below with an overshoot,
 * and an interstitial ad is requested when it shows. No closes the topmost popup, and Yes records
 * session end and the click before calling Application.Quit. Both buttons play a click sound and
 * log their handler as Type/Method.
 */
using System;
using Assets.Main.src.app.components;
using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.exitGame
{
    public class ExitGamePopupView : ScreenView
    {
        public GameObject Panel;
        public Button YesButton;
        public Button NoButton;

        protected override void Awake()
        {
            base.Awake();
            YesButton.onClick.AddListener(YesButtonClick);
            NoButton.onClick.AddListener(NoButtonClick);
            // The popup's object starts inactive, so it stays hidden until it is shown.
            this.gameObject.SetActive(false);
        }

        private void NoButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }

        private void YesButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackSessionEnd();
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
            Application.Quit();
        }
        
        public override void Init(params System.Object[] initParams)
        {
            // Only records a spin-end event labelled exit_game; base.Init is not called.
            AnalyticsWrapper.TrackSpinEnd("exit_game");
        }
        
        public override void FadeIn()
        {
            this.Panel.transform.localPosition = new Vector3(0, 0, 0);
            // From() animates from y -800 up to the origin set just above, over 0.5 s with an
            // OutBack overshoot.
            this.Panel.transform.DOLocalMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
            AdsController.Instance.ShowIntersticial("ZONE_EXITGAME");
        }
    }
}
