/*
 * Adapts AdColony interstitial ads to the rewarded AdUnit flow. The constructor subscribes to the
 * static Ads events, which carry ads for every zone, so each handler first drops events whose zone
 * differs from settings.Id. Load sends a request for the zone, and the request callback stores the
 * returned ad and reports it loaded. Show then plays that stored ad, or starts a load instead when
 * none is ready. Closing clears the stored ad, which keeps IsLoaded false until the next request
 * succeeds.
 */
using AdColony;

namespace Assets.Main.src.app.components.ads.rewarded
{
    public class AdColonyRewardedUnit : AdUnit
    {

        /// <summary>
        /// Null until a request for this zone succeeds, and null again after a close.
        /// </summary>
        private InterstitialAd rewardedAd;
        public AdColonyRewardedUnit(AdUnitSettings settings) : base(settings, EAdType.Rewarded)
        {
            Ads.OnRequestInterstitial += HandleOnAdRequested;
            Ads.OnExpiring += HandleOnAdExpiring;
            Ads.OnClosed += HandleOnAdClosed;
            Ads.OnOpened += HandleOnAdOpened;
            Ads.OnRequestInterstitialFailedWithZone += HandleOnAdLoadFailed;
            Ads.OnRewardGranted += HandleOnRewardGranted;
        }

        /// <summary>
        /// Only a successful grant reports the reward; the reward name and amount are not used.
        /// </summary>
        private void HandleOnRewardGranted(string zoneId, bool success, string name, int amount)
        {
            if (zoneId != settings.Id) return;
            if (success)
            {
                OnRewarded();
            }
        }
        /// <summary>
        /// Expiry reports a close but keeps the stored ad; IsLoaded then rejects it through its
        /// Expired flag.
        /// </summary>
        private void HandleOnAdExpiring(InterstitialAd obj)
        {
            if (obj.ZoneId != settings.Id) return;
            OnClosed();
        }

        private void HandleOnAdRequested(InterstitialAd requestedAd)
        {
            if (requestedAd.ZoneId != settings.Id) return;
            this.rewardedAd = requestedAd;
            base.OnLoaded();
        }
        private void HandleOnAdLoadFailed(string id)
        {
            if (id != settings.Id) return;
            OnLoadFailed("HandleOnAdLoadFailed");
        }
        private void HandleOnAdOpened(InterstitialAd obj)
        {
            if (obj.ZoneId != settings.Id) return;
            OnShowed();
        }
        private void HandleOnAdClosed(InterstitialAd obj)
        {
            if (obj.ZoneId != settings.Id) return;
            this.rewardedAd = null;
            OnClosed();
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if (IsLoaded())
            {
                Ads.ShowAd(rewardedAd);
            }
            else
            {
                // When no ad is ready, this call only starts a load and nothing is shown.
                Load();
                return;
            }
        }
        public override void Load()
        {
            if (!CanBeLoaded()) return;
            if (!IsLoaded())
            {
                Ads.RequestInterstitialAd(settings.Id, null);
            }
            else return;
            // Reached only after a request was sent; an already loaded unit returns before the
            // base class is told.
            base.Load();
        }

        public override bool IsLoaded()
        {
            return rewardedAd != null && !rewardedAd.Expired;
        }

        public override bool IsVisible()
        {
            return (rewardedAd != null) && base.IsVisible();
        }
    }
}
