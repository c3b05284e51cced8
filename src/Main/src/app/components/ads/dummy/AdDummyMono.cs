using Assets.Main.src.app.components.ads.config;
using Assets.Main.src.app.components.ads.units;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components.ads.dummy
{
    public class AdDummyMono : MonoBehaviour
    {
        private EAdType TargetType;
        private bool IsSmart;
        /// <summary>
        /// The realtime deadline of the current showing; 0 means no countdown, either before the
        /// first Show or after expiry.
        /// </summary>
        private float LifeTill;
        private bool WillLoadSucceed = false;
        private Vector2 SizeVector;

        public Image BackgroundImage;
        public Text StatusText;
        public Button CloseButton;

        [Range(0f, 1f)]
        public float LoadSuccedProbability;

        public event EventHandler OnAdLoaded;
        public event EventHandler OnAdFailedToLoad;
        public event EventHandler OnAdOpened;
        public event EventHandler OnAdClosed;
        public event EventHandler OnAdRewarded;

        public void Init(AdUnit unit, bool isSmart = false)
        {
            this.TargetType = unit.settings.TypeAd;
            this.IsSmart = isSmart;
            RefreshSizeByType(unit.settings.TypeAd);

            CloseButton.onClick.AddListener(Hide);

            LoadSuccedProbability = AdsController.Instance.Tester.LOAD_SUCC_PROBABILITY;

            if (TargetType == EAdType.Banner || TargetType == EAdType.BannerSmart)
            {
                Canvas canvas = gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                // A nested canvas with override sorting at order 512 draws banners above canvases
                // with a lower order.
                canvas.sortingOrder = 512;
            }

            CloseButtonReady(false);
            this.Close();
        }

        public void Load()
        {
            // Random.value lies in [0,1], so a probability of 1 always succeeds and 0.3 succeeds
            // about 30% of the time; the outcome is fixed now, before the delay.
            WillLoadSucceed = UnityEngine.Random.value <= LoadSuccedProbability;
            // ProceedLoad runs once the tester's load time has elapsed.
            Invoke("ProceedLoad", AdsController.Instance.Tester.GetLoadTime());
        }

        public void Show()
        {
            LifeTill = Time.realtimeSinceStartup + AdsController.Instance.Tester.GetDuration(TargetType);

            this.gameObject.SetActive(true);

            // Only z is reset to 0 before the ad is brought to the front of its siblings.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0);
            this.transform.SetAsLastSibling();
            OnAdOpened(this, EventArgs.Empty);

            if (TargetType == EAdType.Rewarded)
                CloseButtonReady(true);
        }

        public void Hide()
        {
            CloseButtonReady(false);
            // LifeTill becomes 0 only in ProceedExpired, so closing a rewarded ad before its
            // countdown ends grants no reward.
            if (TargetType == EAdType.Rewarded && LifeTill <= 0f)
            {
                OnAdRewarded(this, EventArgs.Empty);
            }

            // Banners are not closed here: hiding starts a new load, which shows the banner again
            // on success or closes it on failure.
            if (TargetType == EAdType.Banner || TargetType == EAdType.BannerSmart)
            {
                Load();
            }
            else
            {
                this.Close();
                this.OnAdClosed(this, EventArgs.Empty);
            }
        }

        public float Size()
        {
            return SizeVector.y;
        }

        private void Close()
        {
            this.gameObject.SetActive(false);
        }

        void Update()
        {
            // ProceedExpired zeroes LifeTill, so expiry fires only once per Show.
            if (LifeTill > 0f)
            {
                if (Time.realtimeSinceStartup > LifeTill)
                    ProceedExpired();

                StatusText.text = name + " (" + RemainingTimeFormatted() + ")";
            }
        }

        void ProceedLoad()
        {
            if (WillLoadSucceed)
            {
                OnAdLoaded(this, EventArgs.Empty);
                if (TargetType == EAdType.Banner || TargetType == EAdType.BannerSmart)
                {
                    // Banners display themselves once loaded.
                    Show();
                }
            }
            else
            {
                OnAdFailedToLoad(this, EventArgs.Empty);
                if (TargetType == EAdType.Banner || TargetType == EAdType.BannerSmart)
                {
                    this.Close();
                    this.OnAdClosed(this, EventArgs.Empty);
                }
            }
        }

        void ProceedExpired()
        {
            LifeTill = 0f;
            if (TargetType == EAdType.Intersticial)
            {
                CloseButtonReady(true);
            }
            else if (TargetType == EAdType.Rewarded)
            {
                CloseButtonReady(true);
            }
            else
            {
                // Banners hide on expiry, which starts their reload.
                this.Hide();
            }
        }

        void CloseButtonReady(bool shown)
        {
            CloseButton.gameObject.SetActive(shown);
        }

        #region UTILITY

        private enum AdPosition
        {
            FullScreen,
            Top,
            Bottom
        }

        private void RefreshSizeByType(EAdType type)
        {
            RectTransform rect = this.GetComponent<RectTransform>();

            if (type == EAdType.Banner || type == EAdType.BannerSmart)
            {
                // A smart banner is full screen width by 60, a normal one is 320 by 50, and other
                // types stretch to fill their parent.
                if (IsSmart)
                    SetDimensions(rect, AdPosition.Bottom, new Vector2(Screen.width, 60f));
                else
                    SetDimensions(rect, AdPosition.Bottom, new Vector2(320f, 50f));
            }
            else
            {
                SetDimensions(rect, AdPosition.FullScreen, Vector2.zero);
            }
        }

        private void SetDimensions(RectTransform rect, AdPosition position, Vector2 size)
        {
            this.SizeVector = size;

            if (position == AdPosition.FullScreen)
            {
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.pivot = new Vector2(0.5f, 0.5f);
                rect.offsetMin = Vector2.zero;
                rect.offsetMax = Vector2.zero;
            }
            else if (position == AdPosition.Top)
            {
                rect.anchorMin = new Vector2(0.5f, 1);
                rect.anchorMax = new Vector2(0.5f, 1);
                rect.pivot = new Vector2(0.5f, 1f);
                rect.sizeDelta = size;
            }
            else if (position == AdPosition.Bottom)
            {
                rect.anchorMin = new Vector2(0.5f, 0);
                rect.anchorMax = new Vector2(0.5f, 0);
                rect.pivot = new Vector2(0.5f, 0);
                rect.sizeDelta = size;
            }

            rect.localScale = Vector3.one;
            // Both positions move the ad down by its own height; full-screen ads have a height of
            // 0 and stay at zero.
            rect.position = Vector3.zero + new Vector3(0f, -SizeVector.y, 0f);
            rect.anchoredPosition = Vector2.zero + new Vector2(0f, -SizeVector.y);
        }

        private string RemainingTimeFormatted()
        {
            float time = (LifeTill - Time.realtimeSinceStartup);
            if (time > 0)
            {
                // With 3.46 seconds left, this reads "3.5s".
                return string.Format("{0:0.0}s", time);
            }
            else
            {
                return "EXPIRED";
            }
        }

        #endregion
    }
}
