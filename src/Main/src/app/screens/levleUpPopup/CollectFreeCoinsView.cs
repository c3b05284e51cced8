/*
 * Tutorial popup for free coins. Showing it and pressing collect each log a tutorial step; collect
 * closes every popup and opens the main menu, while close shuts only this popup.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.levleUpPopup
{
    public class CollectFreeCoinsView : ScreenView
    {
        public GameObject Panel;

        public Button CollectFreeButton;
        public Button CloseFreeButton;

        public CollectFreeCoinsView()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // Passes true to CloseLastPopup, unlike collect, which closes all popups.
            CloseFreeButton.onClick.AddListener(delegate { ScreenHolder.Instance.CloseLastPopup(true); });
            CollectFreeButton.onClick.AddListener(delegate
            {
                AnalyticsWrapper.TrackTutorialStep("click_free_coins");
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen("MainMenuScreen");
            });
        }

        #region ScreenView

        public override void Init(params object[] initParams)
        {
            // Only tracks the step; base.Init is not called here.
            AnalyticsWrapper.TrackTutorialStep("show_free_coins");
        }

        public override void FadeIn()
        {
            Panel.transform.localPosition = Vector3.zero;
            // The panel slides down from y = 800 to 0 over 0.4 seconds after a 0.2 second delay.
            Panel.transform.DOLocalMoveY(800, 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(FadeInComplete);
        }

        public override bool CanClose()
        {
            return false;
        }

        private void FadeInComplete()
        {
        }

        #endregion
    }
}
