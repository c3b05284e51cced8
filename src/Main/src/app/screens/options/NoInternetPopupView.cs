/*
 * Shows a blocking popup for a lost connection. CanClose refuses ordinary closing and the back
 * action is routed to the OK handler. On OK the popup closes itself and shows itself again while
 * the internet checker still reports no connection, so the player stays on it until a connection
 * is back.
 */
using System.Reflection;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.options {
  public class NoInternetPopupView : ScreenView {
    public GameObject Panel;
    public Button OkButton;

    protected override void Awake() {
      base.Awake();
      OkButton.onClick.AddListener(YesButtonClick);
    }

    private void YesButtonClick() {
      // The click sound is skipped when the sound model is null or destroyed, so the button still
      // closes the popup in that state.
      if (!SoundModel.Instance.IsNullOrDestroyed()) {
        SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      }
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );

      ScreenHolder.Instance.CloseLastPopup(true);
      // This check runs after the close, so if the connection is still missing the same popup is
      // put back on top.
      if (!InternetChecker.Instance.IsInternetAvailable) {
        ScreenHolder.Instance.ShowScreen("NoInternetPopup");
      }
    }

    public override bool CanClose() {
      return false;
    }

    public override void NavigationBackClicked() {
      YesButtonClick();
    }

    public override void Init( params object[] initParams ) {
    }

    public override void FadeIn() {
      Panel.transform.localPosition = new Vector3(0, 0, 0);
      // From() starts the panel 800 units below and moves it up to the zero position set on the
      // line above.
      Panel.transform.DOLocalMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
    }
  }
}
