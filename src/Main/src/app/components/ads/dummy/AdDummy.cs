/*
 * Simulates an ad network for testing. It spawns an AdDummyMono from the controller's prefab under
 * the ad canvas and maps that component's events onto the AdUnit notifications. Show, Hide and
 * Load forward to the component, while IsLoaded and IsVisible also defer to the base class.
 */
using Assets.Main.src.app.components.ads.config;

using System;

namespace Assets.Main.src.app.components.ads.dummy
{
    public class AdDummy : AdUnit
    {
        private AdDummyMono AdComponent;
        private bool initialized;
        /// <summary>
        /// The type as configured, captured before a smart banner's settings are rewritten to
        /// Banner.
        /// </summary>
        private EAdType myType;

        public AdDummy(AdUnitSettings settings, bool isSmart) : base(settings, settings.TypeAd)
        {
            // The object name is built from priority, network and type, such as "[0]AdMob_Banner",
            // and the object survives scene loads.
            AdComponent = UnityEngine.Object.Instantiate(AdsController.Instance.AdDummyPrefab);
            AdComponent.name = "[" + settings.Priority + "]" + settings.NetworkType + "_" + settings.TypeAd;
            UnityEngine.Object.DontDestroyOnLoad(AdComponent);
            AdComponent.transform.SetParent(AdsController.Instance.AdCanvas);
            // Init reads settings.TypeAd, so it must run before the smart override below; the base
            // constructor also received the original type.
            AdComponent.Init(this, isSmart);
            myType = settings.TypeAd;

            // This rewrites the settings object itself, so every holder of it sees Banner from
            // here on.
            if (isSmart)
                settings.TypeAd = EAdType.Banner;

            AdComponent.OnAdLoaded += HandleOnAdLoaded;
            AdComponent.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            AdComponent.OnAdOpened += HandleOnAdOpened;
            AdComponent.OnAdClosed += HandleOnAdClosed;
            AdComponent.OnAdRewarded += HandleOnAdRewarded;
        }

        void HandleOnAdLoaded(object sender, EventArgs args)
        {
            OnLoaded();

            if (!initialized)
            {
                // Only banners count the first load as a show, because the mock displays banners
                // by itself after loading.
                if (myType == EAdType.Banner || myType == EAdType.BannerSmart)
                {
                    initialized = true;
                    OnShowed();
                }
            }
        }

        void HandleOnAdFailedToLoad(object sender, EventArgs args)
        {
            // Cleared so that the next successful banner load reports OnShowed again.
            initialized = false;
            OnLoadFailed("NO FILL");
        }

        void HandleOnAdOpened(object sender, EventArgs args)
        {
            OnShowed();
        }

        void HandleOnAdClosed(object sender, EventArgs args)
        {
            OnClosed();
        }

        void HandleOnAdRewarded(object sender, EventArgs args)
        {
            OnRewarded();
        }

        public override void Show(string placement)
        {
            base.Show(placement);

            if (IsLoaded())
            {
                if (!IsVisible())
                {
                    AdComponent.Show();
                }
            }
            else
            {
                Load();
            }
        }

        public override void Hide()
        {
            if (IsVisible())
            {
                initialized = false;
                AdComponent.Hide();
                base.Hide();
            }
        }

        public override void Load()
        {
            if (!CanBeLoaded())
                return;

            if (!IsLoaded())
            {
                AdComponent.Load();
            }
            else
                return;

            base.Load();
        }

        public override int Size()
        {
            if (IsVisible())
                return UnityEngine.Mathf.RoundToInt(AdComponent.Size());
            else
                return 0;
        }

        public override bool IsLoaded()
        {
            return AdComponent != null && base.IsLoaded();
        }

        public override bool IsVisible()
        {
            return AdComponent != null && base.IsVisible();
        }
    }
}
