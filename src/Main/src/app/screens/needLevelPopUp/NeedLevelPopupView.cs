/*
 * Shows a popup naming the level that unlocks a slot. Init fills the level number and an optional
 * message from its parameters, FadeIn scales the panel up from nothing with an overshoot, and the
 * continue button plays a click sound, logs an analytics event and closes the topmost popup.
 */
using System.Reflection;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.needLevelPopUp {
  public class NeedLevelPopupView : ScreenView {
    public GameObject Panel;
    public Button ContinueButton;
    public Text LevelText;
    public Text MainText;

    protected override void Awake() {
      base.Awake();
      // The listener is added once in Awake, so it is not stacked again each time the popup is
      // shown through Init.
      ContinueButton.onClick.AddListener(ContinueButtonClick);
    }

    private void ContinueButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );

      ScreenHolder.Instance.CloseLastPopup();
    }

    public override void FadeIn() {
      Panel.transform.localPosition = Vector3.zero;
      Panel.transform.localScale = new Vector3(0, 0, 0);

      Panel.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
    }

    private void FadeInComplete() {
    }

    public override void Init( params object[] initParams ) {
      base.Init(initParams);
      // The default message is written before the parameters are read. A call with no parameters,
      // or with only the level, therefore still replaces any message left from an earlier showing.
      MainText.text = "unlocks this slot.\nKeep playing!";

      if (initParams != null && initParams.Length > 0) {
        // The first parameter becomes the level text and a second one, if given, replaces the
        // default message. Both go through ToString, so numbers and strings both work.
        LevelText.text = initParams[0].ToString();

        if (initParams.Length > 1) {
          MainText.text = initParams[1].ToString();
        }
      }
    }
  }
}
