/*
 * Plays a Unity Ads placement named by settings.Id. Load sends no request: it only checks whether
 * the SDK already has the placement ready and reports OnLoaded or OnLoadFailed at once. Show plays
 * a ready placement and reports OnShowed immediately. The result callback then maps a finished or
 * skipped video to OnClosed and a failure to OnLoadFailed.
 */
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components.ads.interest
{
    public class UnityInterestUnit : AdUnit
    {
        private ShowOptions options;

        public UnityInterestUnit(AdUnitSettings settings) : base(settings, EAdType.Intersticial)
        {
        }

        private void AdCallbackhandler(ShowResult result)
        {
            if (result == ShowResult.Failed)
            {
                OnLoadFailed("ShowResult.Failed");
            }
            else if (result == ShowResult.Finished)
            {
                OnClosed();
            }
            else if (result == ShowResult.Skipped)
            {
                OnClosed();
            }
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if (IsLoaded())
            {
                options = new ShowOptions();
                options.resultCallback = AdCallbackhandler;
                Advertisement.Show(settings.Id, options);
                this.OnShowed();
            }
            else
            {
                // With nothing ready, Show neither plays nor loads.
                return;
            }
        }

        public override void Load()
        {
            if (!CanBeLoaded())
                return;

            base.Load();

            if (IsLoaded())
            {
                OnLoaded();
            }
            else
            {
                OnLoadFailed("NO FILL");
            }
        }

        public override bool IsLoaded()
        {
            return !string.IsNullOrEmpty(settings.Id) && Advertisement.IsReady(settings.Id);
        }

        public override bool IsVisible()
        {
            // Advertisement.isShowing is SDK-wide, so this is true while any Unity Ads video
            // plays.
            return !string.IsNullOrEmpty(settings.Id) && Advertisement.isShowing;
        }
    }
}
