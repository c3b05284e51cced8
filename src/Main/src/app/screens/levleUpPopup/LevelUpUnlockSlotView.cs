/*
 * Popup announcing slots unlocked by a level-up, with one icon per slot laid out by an
 * AlignFormater. Init takes a list of slot definitions and reuses pooled copies of PrefabImage,
 * creating new ones only when the pool runs short, then lays them out. Close returns to
 * LevelEngine through LevelUpUnlockSlotComplete. Try It opens the single unlocked slot directly,
 * or the main menu when there are none or several.
 */
namespace Assets.Main.src.app.screens.levleUpPopup
{
    using Assets.External_Assets.Utils;
    using Assets.External_Assets.Utils.extensions;
    using Assets.Main.src.app.components;
    using Assets.Main.src.app.model;
    using Assets.Main.src.app.screens.cityBuilder.defSlots;
    using Assets.Main.src.app.screens.levelScreen;
    using Assets.Main.src.app.utils;
    using Assets.Main.src.game;
    using DG.Tweening;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.UI;

    public class LevelUpUnlockSlotView : ScreenView {
        public GameObject Panel;

        public Button CloseButton;

        public Button TryItButton;

        public AlignFormater _AlignFormater;

        public Image PrefabImage;

        private List<SlotsDefinition> m_Definitions;

        /// <summary>
        /// Images created by Init and kept across calls. Each Init hides them all first, so extra
        /// images from a longer earlier list do not show.
        /// </summary>
        private List<Image> m_Pool = new List<Image>();

        protected override void Awake() {
            base.Awake();
            this.CloseButton.onClick.AddListener(this.CloseButtonClick);
            this.TryItButton.onClick.AddListener(this.PlayGameButtonClick);
        }

        private void CloseButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            ScreenHolder.Instance.CloseAllPopups();
            // The completion callback is skipped when the LevelEngine instance is null or
            // destroyed.
            if(!LevelEngine.Instance.IsNullOrDestroyed()){
                LevelEngine.Instance.LevelUpUnlockSlotComplete();
            }
        }

        public override bool CanClose() {
            // Returns false in every case; the popup is left through CloseButtonClick, which back
            // navigation also calls.
            return false;
        }

        public override void NavigationBackClicked() {
            this.CloseButtonClick();
        }

        private void PlayGameButtonClick() {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);

            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);

            ScreenHolder.Instance.CloseLastPopup();

            // With exactly one definition, that slot becomes the current one and the level screen
            // opens. Two unlocked slots, for example, lead to the main menu instead.
            if (this.m_Definitions == null || this.m_Definitions.Count == 0 || this.m_Definitions.Count > 1) {
                ScreenHolder.Instance.ShowScreen("MainMenuScreen");
            } else {
                LevelScreenView.Instance._CurrentSlotsDefinition = m_Definitions[0];
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen("LevelScreen");
            }

            AnalyticsWrapper.TrackSpinEnd("unlock_new_slot");
        }

        public override void FadeIn() {
            this.Panel.transform.localPosition = new Vector3(0, 0, 0);
            this.Panel.transform.DOLocalMoveY(800f, 0.4f).From().OnComplete(this.FadeInComplete).SetEase(Ease.OutBack).SetDelay(0.2f);
        }

        private void FadeInComplete() {

        }

        public override void Init(params object[] initParams) {
            base.Init();

            this.m_Definitions = initParams[0] as List<SlotsDefinition>;

            foreach (Image pooledImage in this.m_Pool) {
                pooledImage.gameObject.SetActive(false);
            }

            for (int i = 0; i < this.m_Definitions.Count; i++) {
                Image image;
                // The pool grows one image at a time: a new copy is created only when index i
                // equals the pool size. With a pool of 2 and 3 definitions, two images are reused
                // and one is added.
                if (this.m_Pool.Count == i) {
                    image = Instantiate(this.PrefabImage);
                    this.m_Pool.Add(image);
                } else {
                    image = this.m_Pool[i];
                }

                image.gameObject.SetActive(true);

                Sprite sprite = LoadResourcesCache.Instance.Load<Sprite>(m_Definitions[i]._SpriteUnlockedIconUrl);

                image.sprite = sprite;

                image.SetNativeSize();
                image.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
                // Passing false keeps the image's local layout values once it is placed under the
                // formatter.
                image.transform.SetParent(this._AlignFormater.transform, false);

                image.raycastTarget = false;
            }

            this._AlignFormater.AutoSelect();
            this._AlignFormater.RefreshPosition();
        }
    }
}
