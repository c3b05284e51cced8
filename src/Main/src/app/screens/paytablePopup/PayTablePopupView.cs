/*
 * Hosts a slot's pay table inside a popup panel. Init destroys any table left from a previous
 * call. It then loads the prefab named by the current slot definition, puts it under Panel at the
 * origin and at unit scale, and calls the prefab's IPayTable.Init to fill in its amounts. FadeIn
 * drops the panel in from above. The back button and system back both go through
 * OnBackButtonClicked, which destroys the table before closing the popup.
 */
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.LoadResources;
using Assets.External_Assets.Utils.Queue;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using DG.Tweening;

namespace Assets.Main.src.app.screens.paytablePopup
{
    public class PayTablePopupView : ScreenView
    {
        public GameObject Panel;
        public Button BackButton;
        public GameObject PayTable;


        protected override void Awake()
        {
            base.Awake();
            // System back reaches the same handler through NavigationBackClicked, so both exits
            // play the sound, log analytics and destroy the table.
            BackButton.onClick.AddListener(OnBackButtonClicked);
        }

        protected override void Start()
        {
            base.Start();
        
        }


        private void OnBackButtonClicked()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
            this.Exit();
        }

        private void Exit()
        {
            // The table is destroyed here because it is created at runtime in Init rather than
            // being part of the popup.
            GameObject.Destroy(PayTable);
            ScreenHolder.Instance.CloseLastPopup(false);
        }


        public override void NavigationBackClicked()
        {
            this.OnBackButtonClicked();
        }

        public override void Init(params object[] initParams)
        {

            // Without this, calling Init again would leave the earlier table under the panel
            // alongside the new one.
            if (this.PayTable != null)
            {
                GameObject.Destroy(PayTable);
            }

            this.PayTable = LoadResourcesCache.Instance.LoadAndInit<GameObject>(LevelScreenView.Instance._CurrentSlotsDefinition._PayTablePrefabId);
            this.PayTable.transform.SetParent(this.Panel.transform);
            // Moving it to the first sibling draws it beneath the panel's other children, such as
            // the back button.
            this.PayTable.transform.SetAsFirstSibling();
            this.PayTable.transform.localPosition = Vector3.zero;
            this.PayTable.transform.localScale = Vector3.one;

            PayTable.GetComponent<IPayTable>().Init();
        }

        public override void FadeIn()
        {
            // The panel starts 800 units up in local space, and then its world Y is tweened to 0
            // over 0.4 s at constant speed.
            Panel.transform.localPosition = new Vector3(0,800,0);
            Panel.transform.DOMoveY(0f, 0.4f).SetEase(Ease.Linear).OnComplete(FadeInComplete);
        }

        private void FadeInComplete()
        {
            
        }
    }
}
