/*
 * Base behaviour for screens and popups. Awake creates three completion signals, and the default
 * Init, FadeIn and FadeOut dispatch them right away, so subclasses override these methods to add
 * their own work. RenderBackground puts a dimmed screenshot behind the view, and FadeOut frees
 * that screenshot's sprite and texture. CanClose and NavigationBackClicked are hooks that
 * ScreenHolder consults for closing and back navigation.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.screenshot;
using Assets.External_Assets.Utils.time;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens
{
    public class ScreenView : MonoBehaviour, IScreenView
    {
        public strange.extensions.signal.impl.Signal SignalInitComplete { get; private set; }
        public strange.extensions.signal.impl.Signal SignalFadeInComplete { get; private set; }
        public strange.extensions.signal.impl.Signal SignalFadeOutComplete { get; private set; }

        protected Material m_ShaderedMaterial;
        protected RectTransform RectTransform;

        protected Image BackgroundImage;

        public bool EnableRenderBackground = true;

        /// <summary>
        /// Subclasses that override Awake must call base.Awake. Otherwise the signal properties
        /// stay null and the default Init, FadeIn and FadeOut throw when they dispatch.
        /// </summary>
        protected virtual void Awake()
        {
            SignalInitComplete = new strange.extensions.signal.impl.Signal();
            SignalFadeInComplete = new strange.extensions.signal.impl.Signal();
            SignalFadeOutComplete = new strange.extensions.signal.impl.Signal();
        }

        protected virtual void Start()
        {

        }

        protected virtual void Update()
        {

        }

        /// <summary>
        /// When normal is true a full-screen capture is used; otherwise the parameterised capture
        /// is used. EnableRenderBackground lets a view opt out entirely.
        /// </summary>
        public virtual void RenderBackground(bool normal = false)
        {
            if (!EnableRenderBackground) return;

            // The background object is created once and reused on later calls. Making it the first
            // sibling draws it beneath every other child of the view.
            if (BackgroundImage == null)
            {
                BackgroundImage = new GameObject("~DynamicBackground").AddComponent<Image>();

                BackgroundImage.transform.SetParent(transform);

                BackgroundImage.transform.SetAsFirstSibling();
            }

            if (!normal)
            {
                BackgroundImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);               
            }
            else
            {
                BackgroundImage.sprite = ScreenshotHelper.TakeScreenshotFullScreen();
            }

            if (m_ShaderedMaterial == null)
            {
                m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
            }

            BackgroundImage.material = m_ShaderedMaterial;
            // A 0.6 grey tint multiplies the captured image, darkening it behind the popup.
            BackgroundImage.color = new Color(0.6f, 0.6f, 0.6f, 1);

            var component = BackgroundImage.gameObject.GetComponent<ScaleImageFullscreen>();

            // The scaler is added and configured only once; Refresh runs on every call so the new
            // sprite is fitted again.
            if (component == null)
            {
                component = BackgroundImage.gameObject.AddComponent<ScaleImageFullscreen>();

                component.EnabledCanvasShift = false;

                component.AutoUpdate = true;
            }

            component.Refresh();
        }

        public virtual void Init(params object[] initParams)
        {
            SignalInitComplete.Dispatch();
        }

        public virtual void FadeIn()
        {
            SignalFadeInComplete.Dispatch();
        }

        public virtual void FadeOut()
        {
            // This is non-null only if RenderBackground ran. The texture is destroyed before the
            // sprite that wraps it.
            if (BackgroundImage != null)
            {
                Destroy(BackgroundImage.sprite.texture);

                Destroy(BackgroundImage.sprite);
            }

            SignalFadeOutComplete.Dispatch();
        }

        public virtual void TextMeshProAndroidFix()
        {
            // The refresh is delayed by 0.15 through CallBackManager. Passing true to
            // GetComponentsInChildren includes inactive text objects.
            CallBackManager.Instance.AddCallBack(0.15f, () =>
            {
                var _List = GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).ToList();

                for (var i = 0; i < _List.Count; i++)
                {
                    _List[i].RefreshTextAndroidFix();
                }
            });
        }

        /// <summary>
        /// ScreenHolder asks this before closing the topmost popup and when the back key is
        /// pressed; returning false keeps the popup open.
        /// </summary>
        public virtual bool CanClose()
        {
            return true;
        }

        public virtual void NavigationBackClicked()
        {
            
        }
    }
}
