/*
 * Runs the settings popup. Awake wires every button to its handler and subscribes Refresh to the
 * profile-changed signal, and OnDestroy removes that subscription. Refresh runs from Init and from
 * that signal. It reads toggle states, the version, the user id and the login label from the
 * shared game, server and user models. Toggle handlers flip flags in the game state and show the
 * new value on the toggle. The other buttons open further popups, copy the user id, open the terms
 * page or start Facebook login. Each handler plays the click sound and reports its class and
 * method name to analytics.
 */
using System.Reflection;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.server;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.components;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.options {
  public class OptionsPopupView : ScreenView {
    public GameObject Panel;
    public Button CloseButton;
    public Button SoundButton;
    public Button NotifButton;
    public Button InsertCodeButton;
    public Button FacebookButton;
    public Button ExitButton;
    public Button CopyGuidButton;
    public Button TermsAndCoindtionButton;
    public DynamicMaterialMulti DynamicMaterialMult;
    public Text FacebookButtonText;
    public Text VersionText;
    public Text GUIDText;

    protected override void Awake() {
      base.Awake();
      CloseButton.onClick.AddListener(CloseButtonClick);
      SoundButton.onClick.AddListener(SoundButtonClick);
      NotifButton.onClick.AddListener(NotifButtonClick);
      InsertCodeButton.onClick.AddListener(InsertCodeButtonClick);
      FacebookButton.onClick.AddListener(FacebookClick);
      ExitButton.onClick.AddListener(ExitButtonClick);
      CopyGuidButton.onClick.AddListener(CopyGuidButtonClick);
      TermsAndCoindtionButton.onClick.AddListener(TermsAndConditionButtonClick);

      // This subscription keeps the texts in step with profile changes, such as logging in, while
      // the popup exists. OnDestroy has to remove it so the signal stops calling into a destroyed
      // view.
      ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.AddListener(Refresh);
    }

    private void ExitButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      ScreenHolder.Instance.ShowScreen("ExitGamePopup");
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
    }

    private void NotifButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      // The stored notification flag is inverted first, then the toggle shows the new value, and
      // Save writes it so the choice outlasts the session.
      GameModel.Instance._GameStateVo.IsNotificationsEnabled = !GameModel.Instance._GameStateVo.IsNotificationsEnabled;
      NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameStateVo.IsNotificationsEnabled);
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
      GameModel.Instance.Save();
    }


    private void InsertCodeButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      ScreenHolder.Instance.ShowScreen("ServiceKeyPopup");

      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
    }

    private void SoundButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
      // The sound setter receives the inverse of the stored sound flag. The music setter and the
      // toggle then read the flag again, so both take whatever value the sound setter left in the
      // game state.
      SoundModel.Instance.SetIsSoundEnabled(!GameModel.Instance._GameStateVo.IsSoundEnabled);
      SoundModel.Instance.SetIsMusicEnabled(GameModel.Instance._GameStateVo.IsSoundEnabled);
      SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameStateVo.IsSoundEnabled);
    }

    private void CloseButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      ScreenHolder.Instance.CloseLastPopup();
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
    }


    private void CopyGuidButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
      // The user id copied here is the same value Refresh shows in the UID text.
      AndroidNativeFunctions.SetClipboard(UserModel.Instance.UserProfileVo.UserId);

      // The overlay colour is reset to opaque white first, so a second copy press restarts the
      // flash from full visibility.
      DynamicMaterialMult.SetColor(Color.white);

      // After a 1 second delay the overlay's alpha tweens from 1 to 0 over 0.7 seconds, keeping
      // the colour white.
      DOTween.To(( ) => DynamicMaterialMult.color, x => DynamicMaterialMult.color = x, new Color(1, 1, 1, 0), 0.7f).SetDelay(1);
    }

    private void TermsAndConditionButtonClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      Application.OpenURL("http://slots-publisher.example/casino/privacyPolicy.txt");
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
    }

    private void FacebookClick() {
      SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
      AnalyticsWrapper.TrackButtonClick( GetType().Name + "/" + MethodBase.GetCurrentMethod().Name );
      // Anonymous users start Facebook login. Signed-in users get the log-out popup instead, which
      // matches the label RefeshFBText shows.
      if (UserModel.Instance.UserProfileVo.IsAnonymous) {
        UserModel.Instance.FacebookButtonClick();
      }
      else {
        ScreenHolder.Instance.ShowScreen("LogOutPopup");
      }
    }


    public override void Init( params object[] initParams ) {
      Refresh();
    }

    private void Refresh() {
      // Refresh only reads the stored flags and never flips them, so reopening the popup or a
      // profile change leaves the settings as they are.
      NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameStateVo.IsNotificationsEnabled, false);
      SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameStateVo.IsSoundEnabled, false);
      // The text joins the app version constant and the current server config version. For
      // example, an app version of 1.2 and a server version of 5 give "version 1.2.5".
      VersionText.text = "version " + SettingsConstats.APP_VERSION + "." + ServerModel.Instance.CurrentServerConfig.Version;
      GUIDText.text = "UID:" + UserModel.Instance.UserProfileVo.UserId;
      RefeshFBText();
    }

    private void RefeshFBText() {
      if (UserModel.Instance.UserProfileVo.IsAnonymous) {
        FacebookButtonText.text = "Connect";
      }
      else {
        FacebookButtonText.text = "Log Out";
      }
    }


    public override void FadeIn() {
      // The panel moves up from 800 units below its current local position to that position.
      Panel.transform.DOLocalMoveY(-800, 0.5f).From().SetEase(Ease.OutBack);
    }

    private void OnDestroy() {
      ProfileHelper.SIGNAL_USER_PROFILE_CHANGED.RemoveListener(Refresh);
    }
  }
}
