/*
 * A popup that hosts a slot games scroller. Awake sets the static Instance, loads the scroller
 * prefab and attaches it as the last child of the panel, all before base.Awake runs. Init passes
 * its parameters on to the scroller, FadeIn scales the panel up from zero, and the close button
 * closes the last popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.External_Assets.Utils;
using DG.Tweening;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.definitions;

namespace Assets.Main.src.app.screens.slotGamesScroller
{
    public class SlotGamesPopUpView : ScreenView
    {

        public GameObject _Panel;

        public Button _CloseButton;
      
        public SlotGamesScroller _SlotGamesScroller;
        public static SlotGamesPopUpView Instance;

        protected override void Awake()
        {
            Instance = this;
            _CloseButton.onClick.AddListener(() => CloseButtonClick());

            // This replaces whatever scroller was assigned in the inspector with a freshly loaded
            // instance.
            _SlotGamesScroller = LoadResourcesCache.Instance.LoadAndInit<SlotGamesScroller>("Prefabs/SlotGamesScroller");
            _SlotGamesScroller.transform.SetParent(_Panel.transform);
            _SlotGamesScroller.transform.SetAsLastSibling();
            base.Awake();
        }

        public override void Init(params object[] initParams)
        {
            // base.Init receives no arguments; the parameters reach only the scroller.
            base.Init();
            _SlotGamesScroller.Init(initParams);
        }

        public override void FadeIn()
        {
            _Panel.transform.localPosition = new Vector3(0, 0, 0);
            _Panel.transform.localScale = new Vector3(0, 0, 0);
            _Panel.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack).OnComplete(FadeInComplete);
        }



        void FadeInComplete()
        {

        }



        public void CloseButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.CloseLastPopup();
          
        }


    }
}
