/*
 * Base for one ad unit: it keeps loaded and visible flags, a reload grace period and counts of
 * requests, loads, shows and failures. Load, Show and Hide are virtual entry points, while the
 * internal callbacks OnLoaded, OnLoadFailed, OnShowed, OnClosed and OnRewarded update the flags
 * and report to AdsController, which owns timers, network indexes and events.
 */
using System;

using UnityEngine;

namespace Assets.Main.src.app.components.ads
{
    public abstract class AdUnit 
    {
        internal AdUnitSettings settings;

        private bool isLoaded;
        private bool isVisible;
        private float gracePeriod;

        /// <summary>
        /// Placement passed to Show; reported with show events and cleared after a non-banner ad
        /// finishes.
        /// </summary>
        private string safeZone;

        // stats
        private int requested;
        private int loaded;
        private int showed;
        private int failed;

        protected AdUnit(AdUnitSettings config, EAdType type)
        {
            settings = config;
        }

        public void DebugDetails(String header)
        {
            if (!AdsController.Config.DebugLog) return;
            AdsController.Helpers.DebugMessage(String.Format("{2} [{0} - {1}] {3} | LOADED: {4} | VISIBLE: {5}",
                settings.NetworkType, settings.TypeAd, header, settings.Id, IsLoaded(), IsVisible()));
        }

        #region Stats

        public int Requested()
        {
            return requested;
        }

        public int Loaded()
        {
            return loaded;
        }

        public int Showed()
        {
            return showed;
        }

        public int Failed()
        {
            return failed;
        }

        /// <summary>
        /// Divides by at least 1, so no requests gives 0; 3 loads from 4 requests gives 0.75.
        /// </summary>
        public float LoadedRatio()
        {
            return loaded / Mathf.Max(1f, requested);
        }

        /// <summary>
        /// Same guard: 2 shows after 4 loads gives 0.5.
        /// </summary>
        public float ShownRatio()
        {
            return showed / Mathf.Max(1f, loaded);
        }

        #endregion Stats

        #region API

        /// <summary>
        /// Only records the placement; isVisible is set later by OnShowed.
        /// </summary>
        public virtual void Show(string placement)
        {
            safeZone = placement;
            AdsController.Helpers.DebugMessage("Show: " + settings.TypeAd + " (" + settings.Id + ") UseSafeZone:" + placement);
        }

        public virtual void Hide()
        {
            isVisible = false;
            AdsController.Helpers.DebugMessage("Hide: " + settings.TypeAd + " (" + settings.Id + ")");
        }

        public virtual void Load()
        {
            AdsController.Helpers.DebugMessage("Load: " + settings.TypeAd + " (" + settings.Id + ")");
            // Starts a grace window of Config.GracePeriod seconds from now; CanBeLoaded refuses
            // until it has passed.
            gracePeriod = Time.realtimeSinceStartup + AdsController.Config.GracePeriod;
            requested++;
        }

        public virtual bool IsLoaded()
        {
            return isLoaded;
        }

        public virtual bool IsVisible()
        {
            return isVisible;
        }

        public virtual int Size()
        {
            return 0;
        }

        #endregion API

        #region Call_Backs

        internal bool CanBeLoaded()
        {
            var next = (Time.realtimeSinceStartup > gracePeriod);
            if (!next)
            {
                AdsController.Helpers.DebugMessage("CannotBeLoaded: " + settings.TypeAd + " (" + settings.Id + ") | " +
                    (gracePeriod - Time.realtimeSinceStartup) + "s remaining");
            }
            return next;
        }

        internal void OnLoaded()
        {
            isLoaded = true;

            AdsController.Helpers.DebugMessage("OnLoaded: " + settings.TypeAd + " (" + settings.Id + ")");
            loaded++;
        }

        internal void OnLoadFailed(string reason)
        {
            isLoaded = false;
            AdsController.Helpers.DebugMessage("OnLoadFailed: " + settings.TypeAd + " (" + settings.Id + ") : " + reason);

            // The controller timer is reset when reloading on failure is configured or the
            // controller reports it can shift the index for this ad type.
            var canShift = AdsController.Instance.CanShiftIndex(settings.TypeAd);
            failed++;
            if (AdsController.Config.ReloadOnFail || canShift)
            {
                AdsController.Instance.ResetTimer(AdsController.Config.GracePeriod);
            }
        }

        internal void OnShowed()
        {
            AdsController.Events.OnShowed(settings.TypeAd, safeZone);
            isVisible = true;
            AdsController.Helpers.DebugMessage("OnShowed: " + settings.TypeAd + " (" + settings.Id + ")");

            // A successful show resets the controller's index for this ad type.
            AdsController.Instance.ResetIndex(settings.TypeAd);
            showed++;
        }

        /// <summary>
        /// Closing and rewarding both end the show through OnShown; closing may also reset the
        /// controller timer.
        /// </summary>
        internal void OnClosed()
        {
            OnShown();
            AdsController.Helpers.DebugMessage("OnClosed: " + settings.TypeAd + " (" + settings.Id + ")");
            if (AdsController.Config.ReloadOnClose)
            {
                AdsController.Instance.ResetTimer(AdsController.Config.GracePeriod);
            }
        }

        internal void OnRewarded()
        {
            OnShown();
            // A reward also records this unit as the controller's LastRewarded.
            AdsController.Instance.LastRewarded = this;
        }

        /// <summary>
        /// Clears both flags so the unit must load again; for every type but banners the zone is
        /// set to SAFE_ZONE and the placement is dropped.
        /// </summary>
        private void OnShown()
        {
            AdsController.Events.OnShown(settings.TypeAd, safeZone);
            isVisible = false;
            isLoaded = false;

            if (settings.TypeAd != EAdType.Banner) {
                AdsController.Helpers.UseZone("SAFE_ZONE");
                safeZone = null;
            }
        }

        #endregion Call_Backs
    }
}
