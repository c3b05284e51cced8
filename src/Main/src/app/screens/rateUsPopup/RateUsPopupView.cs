/*
 * Handles the rating prompt's three choices. Close, Rate and Later each play a click, log
 * analytics, report the matching choice to RateUsMediator, close the popup, and then call
 * RateUsComplete on LevelEngine when one exists. Rate also opens the store page and clears the
 * engine's auto-spin wait flag first. FadeIn pops the panel in by scale. In auto-test mode the
 * popup dismisses itself and restarts auto-spin on timers.
 */
using Assets.External_Assets.Utils.extensions;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.game;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using DG.Tweening;


namespace Assets.Main.src.app.screens.rateUsPopup
{
    public class RateUsPopupView : ScreenView
    {

        public GameObject Panel;

        public Button CloseButton;
        public Button RateButton;
        public Button LaterButton;


        protected override void Awake()
        {
            base.Awake();
            // The close button shares the system back handler, so both report NeverClicked to the
            // mediator.
            CloseButton.onClick.AddListener(this.NavigationBackClicked);
            RateButton.onClick.AddListener(this.RateButtonClick);
            LaterButton.onClick.AddListener(this.LaterButtonClick);
        }


        private void LaterButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            RateUsMediator.Instance.LaterClicked();
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            // The popup is closed before the level is told, so RateUsComplete runs with the prompt
            // already gone.
            ScreenHolder.Instance.CloseLastPopup(true);

            // The callback is skipped when no live level engine is present, for example if the
            // prompt is shown outside a level.
            if (!LevelEngine.Instance.IsNullOrDestroyed())
            {
                LevelEngine.Instance.RateUsComplete();
            }
        }

        private void RateButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            RateUsMediator.Instance.RateClicked();

            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");

            ScreenHolder.Instance.CloseLastPopup(true);

            if (!LevelEngine.Instance.IsNullOrDestroyed())
            {
                // Only the rate path clears this flag before RateUsComplete; Later and Close leave
                // it as it was.
                LevelEngine.Instance._isWaitingToStartAutoSpin = false;
                LevelEngine.Instance.RateUsComplete();
            }
        }

        public override bool CanClose()
        {
            return false;
        }
        

        public override void NavigationBackClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            RateUsMediator.Instance.NeverClicked();
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            ScreenHolder.Instance.CloseLastPopup(true);

            if (!LevelEngine.Instance.IsNullOrDestroyed())
            {
                LevelEngine.Instance.RateUsComplete();
            }
        }


        public override void Init(params object[] initParams)
        {
            // initParams are not forwarded, so base.Init receives an empty argument list.
            base.Init();
        }

        public override void FadeIn()
        {
            // The panel scales from zero to full size over 0.5 s. OutBack overshoots past 1 before
            // it settles.
            Panel.transform.localPosition = Vector3.zero;
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            // In test mode the popup closes itself 2 s after appearing, as if dismissed, and
            // auto-spin starts again 0.1 s later.
            if (Assets.Main.src.game.components.simulator.LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
            {
                Assets.External_Assets.Utils.time.CallBackManager.Instance.AddCallBack(2f, this.NavigationBackClicked);
                Assets.External_Assets.Utils.time.CallBackManager.Instance.AddCallBack(2.1f, LevelEngine.Instance.StartAutoSpin);
            }
        }
    }
}
