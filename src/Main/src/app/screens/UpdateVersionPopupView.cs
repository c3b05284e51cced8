/*
 * Shows a popup with close and update buttons. Awake wires both buttons, and each click plays the
 * button sound and logs analytics before closing the top popup. Update also opens a fixed store
 * URL first. FadeIn pops the panel open from the centre.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;

namespace Assets.Main.src.app.screens
{
    public class UpdateVersionPopupView : ScreenView
    {
        public GameObject Panel;

        public Button CloseButton;
        public Button UpdateButton;

        public UpdateVersionPopupView()
        {

        }

        protected override void Awake()
        {
            base.Awake();
            CloseButton.onClick.AddListener(CloseButtonClick);
            UpdateButton.onClick.AddListener(UpdateButtonClick);
        }
        private void UpdateButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            // The analytics label is built from the runtime type name and the current method name,
            // e.g. "UpdateVersionPopupView/UpdateButtonClick", so renaming either changes the
            // tracked event.
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            // The URL is opened before the popup closes, so the popup is dismissed even if the
            // user returns to the app.
            Application.OpenURL("https://play.google.com/store/apps/details?id=slots.casino.slot.machine");
            ScreenHolder.Instance.CloseLastPopup();
        }
        public void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
        }
        /// <summary>
        /// initParams are ignored, and the base Init is called with no arguments.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            base.Init();
        }

        public override void FadeIn()
        {
            // The panel is reset to the centre at zero scale, then grows to full size over 0.5 s
            // with an OutBack overshoot before FadeInComplete runs.
            Panel.transform.localPosition = new Vector3(0, 0);
            Panel.transform.localScale = new Vector3(0, 0);

            Panel.transform.DOScale(new Vector3(1, 1), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }
        void FadeInComplete()
        {
            
        }
    }
}
