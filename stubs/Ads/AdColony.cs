// Stand-in for the AdColony SDK (namespace AdColony; the ad service is not available here): configured zones always fill, a shown ad is watched to the end and granted its reward.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;

namespace AdColony
{
    public enum AdOrientationType
    {
        AdColonyOrientationAll
    }

    public class AppOptions
    {
        public AdOrientationType AdOrientation { get; set; }
    }

    public class AdOptions
    {
    }

    public class InterstitialAd
    {
        public string ZoneId { get; private set; }
        // A shown ad cannot be shown again.
        public bool Expired { get; internal set; }

        internal InterstitialAd(string zoneId)
        {
            ZoneId = zoneId;
        }
    }

    public static class Ads
    {
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        static readonly HashSet<string> configuredZones = new HashSet<string>();

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            Debug.Log("[AdColony stand-in] Configure " + appId + " zones: " + string.Join(", ", zoneIds));
            configuredZones.UnionWith(zoneIds);
        }

        // Only zones passed to Configure can be requested, as with the real SDK.
        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            Debug.Log("[AdColony stand-in] RequestInterstitialAd " + zoneId);
            SdkCallbacks.Post(() =>
            {
                if (configuredZones.Contains(zoneId))
                    OnRequestInterstitial?.Invoke(new InterstitialAd(zoneId));
                else
                    OnRequestInterstitialFailedWithZone?.Invoke(zoneId);
            });
        }

        // The ad is watched to the end: opened, reward granted (success, the zone's reward is not known here), closed.
        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null || ad.Expired)
            {
                Debug.Log("[AdColony stand-in] ShowAd: no ad to show");
                return;
            }
            Debug.Log("[AdColony stand-in] ShowAd " + ad.ZoneId);
            ad.Expired = true;
            SdkCallbacks.Post(() =>
            {
                OnOpened?.Invoke(ad);
                OnRewardGranted?.Invoke(ad.ZoneId, true, string.Empty, 0);
                OnClosed?.Invoke(ad);
            });
        }
    }
}
