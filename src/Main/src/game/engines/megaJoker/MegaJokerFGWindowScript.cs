/*
 * Shows a free-games start panel over a screenshot of the current screen, then removes it.
 * ShowPanelStart calls the engine's RefreshTimeScale(false), builds the screenshot background,
 * hides the engine's ListaBot, plays a fanfare and scales the panel in. A DOTween sequence then
 * calls ShowPanelStartComplete after 3 seconds. That method hides the window and panel, shows
 * ListaBot again, destroys the screenshot's texture and sprite, and reports completion to the
 * engine.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.megaJoker {
    /// <summary>
    /// Free games window
    /// </summary>
    public class MegaJokerFGWindowScript : MonoBehaviour {

        public Image BgImage;

        /// <summary>
        /// Filled from the shared MATERIAL_BASIC_TINT on the first RenderBackground call, then
        /// reused on later calls.
        /// </summary>
        Material m_ShaderedMaterial;

        public GameObject PanelStart;

        public virtual void RenderBackground() {
            if (BgImage != null) {
                //screenshot background 
                BgImage.sprite = External_Assets.Utils.screenshot.ScreenshotHelper.TakeScreenshot(200, 2, 2);

                // material with shader
                if (m_ShaderedMaterial == null) {
                    // Fetched only while the cached field is still null, so the shared instance is
                    // looked up once.
                    m_ShaderedMaterial = Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                BgImage.material = m_ShaderedMaterial;

                ((MegaJokerEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(false);
            }
        }

        public void ShowPanelStart() {

            ((MegaJokerEngine)LevelEngine.Instance).RefreshTimeScale(false);

            RenderBackground(); // screenshot BG
            gameObject.SetActive(true);

            PanelStart.SetActive(true);

            SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.LevelUpFanfare);

            // animation

            PanelStart.transform.position = new Vector3(0, 0, 0);
            // Scale starts at zero so the tween below grows the panel from nothing; OutBack
            // overshoots past 1 briefly before settling at full size after 0.5 s.
            PanelStart.transform.localScale = new Vector3(0, 0, 0);

            var sl = DOTween.Sequence();
            // Tagging the sequence with this id lets it be killed or controlled together with
            // other tweens that carry the same id.
            sl.SetId("LevelEngineTweensId");

            sl.Insert(0, PanelStart.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));

            // Fires 3 s after the start, so the panel stays at full size for about 2.5 s once the
            // 0.5 s scale-in ends.
            sl.InsertCallback(3, ShowPanelStartComplete);
        }

        private void ShowPanelStartComplete() {
            gameObject.SetActive(false);
            PanelStart.SetActive(false);

            ((MegaJokerEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);

            // destroy 
            if (BgImage != null && BgImage.sprite != null) {
                // Each call takes a new screenshot, so both its texture and its sprite are
                // destroyed here; destroying only the sprite would leave the texture in memory.
                Destroy(BgImage.sprite.texture);
                Destroy(BgImage.sprite);
            }

            ((MegaJokerEngine)LevelEngine.Instance).ShowPanelStartBonusGameComplete();
        }

        void Update() {
        }
    }
}
