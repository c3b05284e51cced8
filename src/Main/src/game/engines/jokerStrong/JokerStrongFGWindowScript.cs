/*
 * Shows a start panel or a final-win panel of the bonus round over a screenshot of the screen,
 * then closes itself after 3 seconds and reports back to JokerStrongEngine. Each show method first
 * calls RefreshTimeScale(false) on the engine. It then renders the screenshot background, hides
 * the engine's ListaBot, plays a fanfare and scales its panel in from zero with a DOTween sequence
 * tagged "LevelEngineTweensId". A callback at 3 s hides the window and shows ListaBot again. It
 * also destroys the screenshot sprite and texture, then calls ShowPanelStartBonusGameComplete or
 * ShowPanelEndBonusGameComplete. The final-win path also counts the credit text up once the panel
 * is fully scaled.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.jokerStrong
{
    public class JokerStrongFGWindowScript : MonoBehaviour
    {

        public Image BgImage;
        private Material m_ShaderedMaterial;
        public GameObject PanelStart;
        public GameObject PanelEnd;
        public Text WinCreditText;

        void Start()
        {
            // Every number shown in the credit text gets a "$" prefix.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");

        }

        /// <summary>
        /// Takes a new screenshot each call; the sprite and its texture are created here and
        /// destroyed in the two completion handlers.
        /// </summary>
        public virtual void RenderBackground()
        {
            if (BgImage != null)
            {
                BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);

                // The tint material is fetched once from SharedMST and reused on later calls.
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }

                BgImage.material = m_ShaderedMaterial;
                ((JokerStrongEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(false);
            }
        }

        public void ShowFinalWinWindow(long winCredit)
        {
            ((JokerStrongEngine)LevelEngine.Instance).RefreshTimeScale(false);
            // Cleared so no old amount shows while the panel grows; the count starts at 0.5 s.
            WinCreditText.text = string.Empty;
            RenderBackground();
            gameObject.SetActive(true);
            PanelEnd.SetActive(true);
            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            // Panel is reset to the origin and zero scale so the scale-in always starts from
            // nothing.
            PanelEnd.transform.position = new Vector3(0.0f, 0.0f, 0f);
            PanelEnd.transform.localScale = new Vector3(0.0f, 0.0f, 0f);

            Sequence animationSequence = DOTween.Sequence();
            animationSequence.SetId("LevelEngineTweensId");

            // 0.5 s scale-in with an overshoot ease.
            animationSequence.Insert(0.0f, PanelEnd.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack));

            // Starts the credit count right after the scale-in finishes.
            animationSequence.InsertCallback(0.5f, () => { SetFinalWinCredit(winCredit); });

            // Closes the window 3 s after it opened, whether or not anything else is still
            // running.
            animationSequence.InsertCallback(3f, ShowFinalWinWindowComplete);
        }

        private void SetFinalWinCredit(long winCredit)
        {
            // Reset to 0 first so SetNumberWithAnimation counts from 0 up to winCredit over 1 s.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1.0f);
        }

        private void ShowFinalWinWindowComplete()
        {
            gameObject.SetActive(false);
            PanelEnd.SetActive(false);

            ((JokerStrongEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);
            // Guarded because RenderBackground does nothing when BgImage is unset.
            if (BgImage != null && BgImage.sprite != null)
            {
                // Both the texture and the sprite come from the screenshot, so both are destroyed
                // to free them.
                Destroy(BgImage.sprite.texture);
                Destroy(BgImage.sprite);
            }

            ((JokerStrongEngine)LevelEngine.Instance).ShowPanelEndBonusGameComplete();

        }

        public void ShowPanelStart()
        {
            ((JokerStrongEngine)LevelEngine.Instance).RefreshTimeScale(false);
            RenderBackground();
            gameObject.SetActive(true);
            PanelStart.SetActive(true);
            // The end panel is hidden in case it is still showing from an earlier round.
            PanelEnd.SetActive(false);
            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            PanelStart.transform.position = new Vector3(0.0f, 0.0f, 0f);
            PanelStart.transform.localScale = new Vector3(0.0f, 0.0f, 0f);

            Sequence animationSequence = DOTween.Sequence();
            animationSequence.SetId("LevelEngineTweensId");

            animationSequence.Insert(0.0f, PanelStart.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack));

            // At 3 s the window closes and the engine is told the start panel is done.
            animationSequence.InsertCallback(3f, ShowPanelStartComplete);
        }

        private void ShowPanelStartComplete()
        {
            gameObject.SetActive(false);
            PanelStart.SetActive(false);
            PanelEnd.SetActive(false);

            ((JokerStrongEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);
            if (BgImage != null && BgImage.sprite != null)
            {
                Destroy(BgImage.sprite.texture);
                Destroy(BgImage.sprite);
            }

            ((JokerStrongEngine)LevelEngine.Instance).ShowPanelStartBonusGameComplete();

        }

        void Update()
        {

        }

    }
}
