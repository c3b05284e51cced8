// Stand-in for Google Mobile Ads / AdMob (GoogleMobileAds.Api; the ad service is not available here): every request fills, a shown ad is watched to the end.
using System;
using StandIns;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Only logs, unlike the real call.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("[AdMob stand-in] Initialize " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// Has no Type or Amount here, unlike the real Reward.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        // A standard banner is 320x50 dp; a smart banner spans the screen width.
        public static readonly AdSize Banner = new AdSize(50, false);
        public static readonly AdSize SmartBanner = new AdSize(0, true);

        readonly int height;
        readonly bool smart;

        AdSize(int height, bool smart)
        {
            this.height = height;
            this.smart = smart;
        }

        // Height in density-independent pixels; a smart banner's height follows the screen height (32, 50 or 90 dp).
        internal float HeightDp()
        {
            if (!smart)
                return height;
            float screenDp = Screen.height / Density();
            return screenDp <= 400 ? 32 : screenDp <= 720 ? 50 : 90;
        }

        internal static float Density()
        {
            return Screen.dpi > 0 ? Screen.dpi / 160f : 1f;
        }
    }

    // What the interstitial and the rewarded video share: a load fills at once, and a shown ad is watched to
    // the end (opening, Watched, then closed).
    public abstract class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        readonly string kind;
        internal string adUnitId;
        bool loaded;

        internal FullScreenAd(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        internal void Load()
        {
            Debug.Log("[AdMob stand-in] " + kind + " LoadAd " + adUnitId);
            // Every load succeeds on the next tick and OnAdFailedToLoad is never raised, where the
            // real SDK can fail to fill.
            SdkCallbacks.Post(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("[AdMob stand-in] " + kind + " " + adUnitId + " is not ready");
                return;
            }
            Debug.Log("[AdMob stand-in] " + kind + " Show " + adUnitId);
            loaded = false;
            // Opening, the reward hook and closing all fire in one tick, where the real ad stays
            // open until the user closes it.
            SdkCallbacks.Post(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Watched();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        internal virtual void Watched()
        {
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        RewardBasedVideoAd() : base("rewarded video", null)
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        internal override void Watched()
        {
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        readonly string adUnitId;
        readonly AdSize adSize;
        readonly AdPosition position;
        bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[AdMob stand-in] banner LoadAd " + adUnitId + " at " + position);
            SdkCallbacks.Post(() =>
            {
                if (!destroyed)
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Show and Hide only log here; no banner view is drawn.
        /// </summary>
        public void Show()
        {
            Debug.Log("[AdMob stand-in] banner Show " + adUnitId);
        }

        public void Hide()
        {
            Debug.Log("[AdMob stand-in] banner Hide " + adUnitId);
        }

        public void Destroy()
        {
            Debug.Log("[AdMob stand-in] banner Destroy " + adUnitId);
            destroyed = true;
        }

        public float GetHeightInPixels()
        {
            // Computed, not measured from a native view: a 50 dp banner at 320 dpi is 50 × 2 = 100
            // pixels.
            return adSize.HeightDp() * AdSize.Density();
        }
    }
}
