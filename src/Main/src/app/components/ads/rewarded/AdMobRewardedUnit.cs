/*
 * Drives AdMob rewarded video through the SDK's single shared RewardBasedVideoAd instance. Its
 * events go straight to the base AdUnit callbacks with no check of the ad unit id, so every
 * AdMobRewardedUnit that exists reacts to each load, open, close and reward. Load asks the
 * instance for a video with settings.Id. Show plays the video when it is ready and otherwise falls
 * back to Load.
 */
using GoogleMobileAds.Api;
using System;

namespace Assets.Main.src.app.components.ads.rewarded
{
    public class AdMobRewardedUnit : AdUnit
    {
        private RewardBasedVideoAd rewardBasedVideo;
        public AdMobRewardedUnit(AdUnitSettings settings) : base(settings, EAdType.Rewarded)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            rewardBasedVideo.OnAdLoaded += HandleOnAdLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleOnAdOpened;
            rewardBasedVideo.OnAdClosed += HandleOnAdClosed;
            rewardBasedVideo.OnAdRewarded += HandleOnAdRewarded;
        }


        private void HandleOnAdLoaded(object sender, EventArgs args)
        {
            OnLoaded();
        }
        private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            // The SDK's failure message becomes the reason passed on.
            OnLoadFailed(args.Message);
        }
        private void HandleOnAdOpened(object sender, EventArgs args)
        {
            OnShowed();
        }
        private void HandleOnAdClosed(object sender, EventArgs args)
        {
            OnClosed();
        }
        private void HandleOnAdRewarded(object sender, Reward args)
        {
            // The reward type and amount in args are not used.
            OnRewarded();
        }

        public override void Show(string placement)
        {
            base.Show(placement);
            if (IsLoaded())
            {
                rewardBasedVideo.Show();
            }
            else
            {
                Load();
                return;
            }
        }
        public override void Load()
        {
            if (!CanBeLoaded()) return;
            if (!IsLoaded())
            {
                // A plain request with no targeting options.
                AdRequest request = new AdRequest.Builder()
                    .Build();
                rewardBasedVideo.LoadAd(request, settings.Id);
            }
            else return;
            // Runs only when a new request was just made, not when a video was already loaded.
            base.Load();
        }

        public override bool IsLoaded()
        {
            // Readiness belongs to the shared instance and is not tied to this unit's id.
            return (rewardBasedVideo != null && rewardBasedVideo.IsLoaded());
        }

        public override bool IsVisible()
        {
            return (rewardBasedVideo != null) && base.IsVisible();
        }
    }
}
