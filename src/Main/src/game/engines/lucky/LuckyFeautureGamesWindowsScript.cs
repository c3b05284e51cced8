/*
 * Shows a full-screen overlay during the Lucky feature game, either announcing how many feature
 * spins were awarded or counting up the final win. RenderBackground turns a fresh screenshot into
 * the overlay's tinted background and hides the engine's ListaBot. Each Show method then scales
 * its panel up from zero in a DOTween sequence. After a fixed delay the sequence hands control
 * back to the matching Complete method on LuckyEngine. HideAll undoes this: it deactivates the
 * panels, shows ListaBot again and destroys the screenshot texture and sprite, so every later show
 * has to take a new screenshot.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.game.engines;
using Assets.Main.src.app.model;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.lucky
{
    public class LuckyFeautureGamesWindowsScript : MonoBehaviour
    {
        /// <summary>
        /// When BgImage is null, RenderBackground does nothing at all, so ListaBot is never hidden,
        /// although HideAll still activates it.
        /// </summary>
        public Image BgImage;
        /// <summary>
        /// Taken from SharedMST on the first render and reused on every later render.
        /// </summary>
        private Material m_ShaderedMaterial;

        public GameObject FeatureSpinsWindow;
        public Text FeatureSpinsWindowText;
        public GameObject FinalWinWindow;
        public Text WinCreditText;

        void Start()
        {
            // Start sets the "$" prefix once, before SetFinalWinCredit writes any numbers through
            // the same TextHelper.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
        }

        public virtual void RenderBackground()
        {
            if (BgImage != null)
            {
                // A new screenshot is taken on every call because HideAll destroys the previous
                // sprite and its texture.
                BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                BgImage.material = m_ShaderedMaterial;
                ((LuckyEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(false);
            }
        }

        public void ShowFeatureSpinsWindow()
        {
            // The count is read from the engine at the moment the window opens, not kept up to
            // date while it is open.
            FeatureSpinsWindowText.text = ((LuckyEngine)LevelEngine.Instance)._featureSpins.ToString();



            RenderBackground();
            gameObject.SetActive(true);
            FeatureSpinsWindow.SetActive(true);
            FinalWinWindow.SetActive(false);

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            // Moving the panel to the world origin and setting its scale to zero lets the tween
            // below grow it from nothing.
            FeatureSpinsWindow.transform.position = new Vector3(0, 0, 0);
            FeatureSpinsWindow.transform.localScale = new Vector3(0, 0, 0);


            // All sequences here share this id, so DOTween can address them together by it.
            var sequence = DOTween.Sequence().SetId("LevelEngineTweensId");
            sequence.Insert(0, FeatureSpinsWindow.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
            // Fires at 2 s, which is 1.5 s after the 0.5 s scale-up ends, and passes control to
            // the engine.
            sequence.InsertCallback(2, ShowFeatureSpinsWindowComplete);
        }

        private void ShowFeatureSpinsWindowComplete()
        {
            ((LuckyEngine)LevelEngine.Instance).ShowFeatureSpinsWindowComplete();
        }

        public void ShowFinalWinWindow(long winCredit)
        {

            RenderBackground();
            gameObject.SetActive(true);
            FeatureSpinsWindow.SetActive(false);
            FinalWinWindow.SetActive(true);


            // Cleared so the previous amount is not visible while the panel scales in.
            WinCreditText.text = string.Empty;

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            FinalWinWindow.transform.position = new Vector3(0, 0, 0);
            FinalWinWindow.transform.localScale = new Vector3(0, 0, 0);


            var sequence = DOTween.Sequence().SetId("LevelEngineTweensId");
            sequence.Insert(0, FinalWinWindow.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
            // The count starts at 0.5 s, when the scale-up ends; the lambda captures this call's
            // winCredit.
            sequence.InsertCallback(0.5f, () => SetFinalWinCredit(winCredit));
            sequence.InsertCallback(4, ShowFinalWinWindowComplete);
        }

        private void ShowFinalWinWindowComplete()
        {
            
            ((LuckyEngine)LevelEngine.Instance).ShowFinalWinWindowComplete();
        }

        private void SetFinalWinCredit(long winCredit)
        {
            // Resetting to 0 first makes the one-second animation count up from zero rather than
            // from the last amount.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1f);
        }

        public void HideAll()
        {
            gameObject.SetActive(false);
            FeatureSpinsWindow.SetActive(false);
            FinalWinWindow.SetActive(false);
            ((LuckyEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);

            // The sprite check skips cleanup when no screenshot was ever rendered; the texture is
            // destroyed along with the sprite so the screenshot does not stay in memory.
            if (BgImage != null && BgImage.sprite != null)
            {
                Destroy(BgImage.sprite.texture);
                Destroy(BgImage.sprite);
            }
        }

        void Update()
        {
        }
    }
}
