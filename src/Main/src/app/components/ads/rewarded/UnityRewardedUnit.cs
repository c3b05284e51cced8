/*
 * Runs Unity Ads rewarded placements, where readiness is checked with Advertisement.IsReady
 * instead of being loaded by a request. Load therefore reports loaded or "NO FILL" at once. Show
 * attaches a result callback that turns the outcome into a reward, a close or a failure.
 */
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components.ads.rewarded
{
    public class UnityRewardedUnit : AdUnit
    {

        ShowOptions options;
        public UnityRewardedUnit(AdUnitSettings settings) : base(settings, EAdType.Rewarded) { }

        void AdCallbackhandler(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Failed:
                    // A failed playback is reported through the load-failure path.
                    OnLoadFailed("ShowResult.Failed");
                    break;
                case ShowResult.Skipped:
                    OnClosed();
                    break;
                case ShowResult.Finished:
                    // The reward is reported before the close, so listeners see the reward first.
                    OnRewarded();
                    OnClosed();
                    break;
            }
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            // Unlike the other rewarded units, a placement that is not ready is not loaded here,
            // and the call just ends.
            if (IsLoaded())
            {
                options = new ShowOptions();
                options.resultCallback = AdCallbackhandler;
                Advertisement.Show(settings.Id, options);
                // Raised right after the show call, not from an SDK event.
                OnShowed();
            }
            else return;
        }

        public override void Load()
        {
            if (!CanBeLoaded()) return;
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
            // isShowing is SDK-wide, so any Unity ad that is playing makes this true.
            return !string.IsNullOrEmpty(settings.Id) && Advertisement.isShowing;
        }
    }
}
