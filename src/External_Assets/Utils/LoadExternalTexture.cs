/*
 * Downloads the image at URL with WWW, turns it into a centered sprite, and assigns it to this
 * object's SpriteRenderer, UI Image, or both. Sprites are cached per URL in a static dictionary
 * shared by every instance, so a repeated URL is shown without downloading. When a download fails
 * while InternetChecker reports a connection, Update counts down five seconds and then restarts
 * the download. Enabling loads the current URL, and disabling stops any download in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils
{
    public class LoadExternalTexture : MonoBehaviour
    {
        private const float TIME_TO_CHECK_ITERNET = 7f;

        /// <summary>
        /// Cache keyed by URL and shared across instances; this class only adds to it.
        /// </summary>
        public static Dictionary<string, Sprite> _CachedSprites = new Dictionary<string, Sprite>();

        public Sprite SpriteDefault;

        public string URL = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";
        public float pixelToUnits = 1f;

        /// <summary>
        /// True once a sprite has been shown from the cache or a download, or when the URL is
        /// empty; the retry in Update runs only while this is false.
        /// </summary>
        private bool m_Loaded;

        /// <summary>
        /// Seconds until a retry; -1 means none is pending. It is set to 5 after an error while the
        /// internet is available.
        /// </summary>
        private float m_RefreshConection = -1f;
        /// <summary>
        /// Counts down only while the internet is unavailable, and rewinds to TIME_TO_CHECK_ITERNET
        /// when it reaches zero.
        /// </summary>
        private float m_CheckInternetConection = TIME_TO_CHECK_ITERNET;

        void OnEnable()
        {
            SetTextureAsych(URL);
        }

        void OnDisable()
        {
            StopAllCoroutines();
        }

        void SetSprite(Sprite sprite)
        {
            var sprtRenderer = GetComponent<SpriteRenderer>();
            var image = GetComponent<Image>();

            if (sprtRenderer != null)
            {
                sprtRenderer.sprite = sprite;
            }

            if (image != null)
            {
                image.sprite = sprite;
                image.SetNativeSize();
                // After SetNativeSize, sizeDelta is set explicitly to the sprite's pixel size.
                image.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }

        IEnumerator LoadTextureAsynch()
        {
            var url = URL;
            var www = new WWW(url);

            yield return www;

            // The URL is captured before waiting. If SetTextureAsych changed it during the
            // download, the result is dropped, so an older request cannot replace the newer
            // sprite.
            if (url != URL)
                yield break;


            if (string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                // The pivot is at the center, and pixelToUnits pixels map to one unit, so a
                // 512x256 texture at 1 becomes a 512x256-unit sprite.
                var sprt = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f), pixelToUnits);
                _CachedSprites[URL] = sprt;
                m_Loaded = true;
                SetSprite(sprt);
            }
            else
            {
                // A retry is scheduled only on an actual error with a connection present; a null
                // texture without an error leaves the default sprite and no retry.
                if (string.IsNullOrEmpty(www.error) == false)
                {
                    if (InternetChecker.Instance.IsInternetAvailable)
                    {
                        m_RefreshConection = 5f;
                    }
                }
            }
        }


        public void SetTextureAsych(string url)
        {
            // Shows the default sprite straight away as a placeholder until the real one arrives.
            m_Loaded = false;

            if (SpriteDefault != null)
            {
                SetSprite(SpriteDefault);
            }

            URL = url;

            // An empty URL counts as loaded; nothing is downloaded and the default sprite stays.
            if (string.IsNullOrEmpty(URL))
            {
                m_Loaded = true;
                return;
            }

            Sprite sprite = null;

            if (_CachedSprites.ContainsKey(url))
            {
                sprite = _CachedSprites[url];
                m_Loaded = true;
                SetSprite(sprite);
            }
            else
            {
                // While inactive, no coroutine starts; OnEnable calls this again with the stored
                // URL, so the load happens on enable.
                if (isActiveAndEnabled)
                    StartCoroutine(LoadTextureAsynch());
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (m_RefreshConection > 0 && m_Loaded == false)
            {
                // The retry countdown runs only while a connection is reported, so being offline
                // pauses it.
                if (InternetChecker.Instance.IsInternetAvailable)
                {
                    m_RefreshConection -= Time.deltaTime;

                    if (m_RefreshConection <= 0)
                    {
                        StartCoroutine(LoadTextureAsynch());
                    }
                }
                else
                {
                    m_CheckInternetConection -= Time.deltaTime;

                    if (m_CheckInternetConection <= 0)
                    {
                        m_CheckInternetConection = TIME_TO_CHECK_ITERNET;
                    }
                }
            }
        }
    }
}
