/*
 * Drives a Unity Ads banner through the static Advertisement.Banner API, keyed by settings.Id.
 * Load sends a request whose callbacks report to the base class, and the first load callback after
 * each Load calls Show(null) once on its own. Show attaches show and hide callbacks so that
 * OnShowed and OnClosed follow the SDK, or it starts a Load when nothing is loaded.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components.ads.banner
{
    public class UnityBannerUnit : AdUnit
    {

        private BannerLoadOptions loadOptions;
        private BannerOptions showOptions;
        private bool autoShowed;

        public UnityBannerUnit(AdUnitSettings settings) : base(settings, EAdType.Banner)
        {
            
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if(IsLoaded())
            {
                if (!IsVisible())
                {
                    showOptions = new BannerOptions();
                    showOptions.showCallback = ShowCallback;
                    showOptions.hideCallback = HideCallback;

                    Advertisement.Banner.Show(settings.Id, showOptions);
                }
            }
            else
            {
                Load();
            }
        }

        private void LoadCallback()
        {
            OnLoaded();

            // Load resets autoShowed, so each load cycle auto-shows at most once.
            if (!autoShowed)
            {
                autoShowed = true;
                Show(null);
            }
        }

        private void ErrorCallback(string message)
        {
            OnLoadFailed(message);
        }

        private void HideCallback()
        {
            OnClosed();
        }

        private void ShowCallback()
        {
            OnShowed();
        }

        public override void Hide()
        {
            if(IsVisible())
            {
                // Passing false hides the banner without destroying it.
                Advertisement.Banner.Hide(false);
                base.Hide();
            }
            
        }

        public override int Size()
        {
            if (IsVisible())
            {
                // Converts a 50 dp banner height to pixels: at 320 dpi, 50 * 320 / 160 = 100, and
                // at 480 dpi it is 150; a dpi of 0 gives 0.
                return Mathf.RoundToInt(50 * Screen.dpi / 160.0f);
            }
            else
                return 0;
        }

        public override void Load()
        {
            if (!CanBeLoaded())
                return;

            if (!IsLoaded())
            {
                loadOptions = new BannerLoadOptions();
                loadOptions.errorCallback = ErrorCallback;
                loadOptions.loadCallback = LoadCallback;

                Advertisement.Banner.Load(settings.Id, loadOptions);
                autoShowed = false;
            }
            else
                return;

            base.Load();
        }

        public override bool IsLoaded()
        {
            // Advertisement.Banner.isLoaded is a single SDK-wide flag, not one per placement id;
            // an empty id always reads as not loaded.
            return !string.IsNullOrEmpty(settings.Id) && Advertisement.Banner.isLoaded;
        }

        public override bool IsVisible()
        {
            return !string.IsNullOrEmpty(settings.Id) && base.IsVisible();
        }
    }
}
