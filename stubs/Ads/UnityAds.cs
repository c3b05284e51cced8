// Stand-in for Unity Ads (UnityEngine.Advertisements; the ad service is not available here): ads are ready once initialised and a shown ad is watched to the end.
using System;
using StandIns;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public class BannerLoadOptions
    {
        public delegate void LoadCallback();
        public delegate void ErrorCallback(string message);

        public LoadCallback loadCallback { get; set; }
        public ErrorCallback errorCallback { get; set; }
    }

    public class BannerOptions
    {
        public delegate void BannerCallback();

        public BannerCallback showCallback { get; set; }
        public BannerCallback hideCallback { get; set; }
    }

    public static class Advertisement
    {
        // The stand-in plays a phone, where Unity Ads runs.
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("[Unity Ads stand-in] Initialize " + gameId + " testMode=" + testMode);
            // Initialised at once here, while the real SDK finishes asynchronously.
            isInitialized = true;
        }

        // Every placement is filled as soon as the SDK is initialised; none is ready while an ad plays.
        public static bool IsReady(string placementId)
        {
            // The placement id is ignored.
            return isInitialized && !isShowing;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                Debug.Log("[Unity Ads stand-in] Show " + placementId + ": not ready");
                SdkCallbacks.Post(() => showOptions?.resultCallback?.Invoke(ShowResult.Failed));
                return;
            }
            Debug.Log("[Unity Ads stand-in] Show " + placementId);
            isShowing = true;
            // The ad is watched to the end: the SDK reports Finished when it closes.
            SdkCallbacks.Post(() =>
            {
                isShowing = false;
                Debug.Log("[Unity Ads stand-in] " + placementId + " finished");
                // Always Finished here; the real SDK can also report Skipped.
                showOptions?.resultCallback?.Invoke(ShowResult.Finished);
            });
        }

        public static class Banner
        {
            public static bool isLoaded { get; private set; }
            static bool isVisible;
            static BannerOptions.BannerCallback hideCallback;

            public static void Load(string placementId, BannerLoadOptions options)
            {
                Debug.Log("[Unity Ads stand-in] Banner.Load " + placementId);
                // Loading always succeeds here; errorCallback is never called.
                SdkCallbacks.Post(() =>
                {
                    isLoaded = true;
                    options?.loadCallback?.Invoke();
                });
            }

            public static void Show(string placementId, BannerOptions options)
            {
                Debug.Log("[Unity Ads stand-in] Banner.Show " + placementId);
                isVisible = true;
                hideCallback = options?.hideCallback;
                SdkCallbacks.Post(() => options?.showCallback?.Invoke());
            }

            public static void Hide(bool destroy = false)
            {
                Debug.Log("[Unity Ads stand-in] Banner.Hide destroy=" + destroy);
                if (destroy)
                    isLoaded = false;
                if (!isVisible)
                    return;
                isVisible = false;
                var callback = hideCallback;
                hideCallback = null;
                SdkCallbacks.Post(() => callback?.Invoke());
            }
        }
    }
}
