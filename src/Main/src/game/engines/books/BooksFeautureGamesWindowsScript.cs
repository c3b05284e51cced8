/*
 * Drives the overlay windows of the books feature: a symbol draw window, a more-spins window and a
 * final win window. Each Show method turns on exactly one of the three. Each Show call first
 * captures a screenshot into Background and hides the engine's ListaBot and _BookSelector. It then
 * slides its window in from y=800 on a DOTween sequence and, after a fixed delay, calls the
 * matching completion method on the BooksEngine. The symbol draw shuffles symbols 1 to 9, flashes
 * them in turn and stores the last one as the engine's _featureSymbol, while HideAll reverses the
 * hiding and destroys the screenshot sprite and texture.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.screenshot;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.books
{
    public class BooksFeautureGamesWindowsScript : MonoBehaviour
    {
        public Image Background;
        /// <summary>
        /// Tint material put over the screenshot; it is fetched from SharedMST the first time a
        /// background is rendered and reused on later calls.
        /// </summary>
        private Material m_ShaderedMaterial;
        public GameObject KnihyWindow;
        public GameObject MoreSpinsWindows;
        public GameObject FinalWinWindow;
        public Image KnihyWindowImage;
        public Text WinCreditText;
        public Sprite EmptySprite;
        public Sprite AckoSprite;
        public Sprite KackoSprite;
        public Sprite QckoSprite;
        public Sprite JeckoSprite;
        public Sprite DesinaSprite;
        public Sprite VtakSprite;
        public Sprite ScarabeusSprite;
        public Sprite TypekSprite;
        public Sprite SfingaSprite;
        // Use this for initialization
        void Start()
        {
            // Passes "$" once at startup as the prefix of the final win text's TextHelper, before
            // any credit is set on it.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
        }

        public virtual void RenderBackground()
        {
            // With no Background image nothing here happens, including the hiding of ListaBot and
            // _BookSelector, yet HideAll still turns both back on.
            if (Background != null)
            {
                // A new screenshot sprite is made on every call, and HideAll is where it gets
                // destroyed.
                Background.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
                if (m_ShaderedMaterial == null)
                {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                Background.material = m_ShaderedMaterial;
                LevelEngine.Instance.ListaBot.gameObject.SetActive(false);
                ((BooksEngine) LevelEngine.Instance)._BookSelector.gameObject.SetActive(false);
            }
        }

        public void ShowKnihyWindow()
        {
            RenderBackground();
            gameObject.SetActive(true);
            KnihyWindow.SetActive(true);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(false);

            // The nine symbol values 1 to 9; Kniha, code 10, is never drawn here.
            var types = new List<int>() {1, 5, 4, 2, 3, 7, 9, 8, 6};
            // Ordering by a new Guid per element gives a random permutation, and its last element
            // is both the final sprite shown and the stored _featureSymbol.
            types = types.OrderBy(x => Guid.NewGuid()).ToList();

            Sequence tweenSequence = DOTween.Sequence();
            // All sequences in this class share this id, so DOTween can address them together by
            // it.
            tweenSequence.SetId("LevelEngineTweensId");

            // From() makes the window start at y=800 and move to its laid-out position over 0.4 s.
            tweenSequence.Insert(0, KnihyWindow.transform.DOMoveY(800, 0.4f).From());

            float tweenStep = 0.2f;
            float tweenOffset = 0.5f;
            foreach (var type in types)
            {
                // Copied into a local so each callback captures its own symbol value.
                int symbol1 = type;
                tweenSequence.InsertCallback(tweenOffset, () => { VylosujSymbol(symbol1); });
                // With a 0.5 s start and a 0.2 s step, the nine flashes fire at 0.5, 0.7 … 2.1 s,
                // which leaves tweenOffset at 2.3.
                tweenOffset += tweenStep;
            }

            // Completion fires 0.8 s after the last flash slot, at 3.1 s, and tells the engine the
            // draw is finished.
            tweenSequence.InsertCallback(tweenOffset + 0.8f, ShowKnihyWindowComplete);

            ((BooksEngine) LevelEngine.Instance)._featureSymbol = types.Last();
        }

        private void VylosujSymbol(int type)
        {
            SoundManager.PlaySFX(SoundModel.Instance.BooksAnimLosovanieSymbolu);
            SetType(type);
        }

        public void SetType(int type)
        {
            // Symbol values map to their sprites; anything else, Kniha included, falls to the
            // default and shows EmptySprite.
            switch (type)
            {
                case (int) BooksSymbols.Acko:
                    SetSprite(AckoSprite);
                    break;
                case (int) BooksSymbols.Kacko:
                    SetSprite(KackoSprite);
                    break;
                case (int) BooksSymbols.Qcko:
                    SetSprite(QckoSprite);
                    break;
                case (int) BooksSymbols.Jecko:
                    SetSprite(JeckoSprite);
                    break;
                case (int) BooksSymbols.Desina:
                    SetSprite(DesinaSprite);
                    break;
                case (int) BooksSymbols.Vtak:
                    SetSprite(VtakSprite);
                    break;
                case (int) BooksSymbols.Scarabeus:
                    SetSprite(ScarabeusSprite);
                    break;
                case (int) BooksSymbols.Typek:
                    SetSprite(TypekSprite);
                    break;
                case (int) BooksSymbols.Sfinga:
                    SetSprite(SfingaSprite);
                    break;
                default:
                    SetSprite(null);
                    break;
            }
        }

        public void SetSprite(Sprite sprite)
        {
            // A null sprite, from the default case or from an unassigned field, is replaced by
            // EmptySprite.
            KnihyWindowImage.sprite = sprite ?? EmptySprite;
        }

        private void ShowKnihyWindowComplete()
        {
            ((BooksEngine) LevelEngine.Instance).ShowKnihyWindowComplete();
        }

        public void ShowMoreSpinsWindow()
        {
            RenderBackground();
            gameObject.SetActive(true);
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(true);
            FinalWinWindow.SetActive(false);

            Sequence tweenSequence = DOTween.Sequence();
            tweenSequence.SetId("LevelEngineTweensId");

            tweenSequence.Insert(0, MoreSpinsWindows.transform.DOMoveY(800, 0.4f).From());

            // Nothing inside this window animates, so it stays up until the engine is notified at
            // 2.5 s.
            tweenSequence.InsertCallback(2.5f, ShowMoreSpinsWindowComplete);
        }

        private void ShowMoreSpinsWindowComplete()
        {
            ((BooksEngine) LevelEngine.Instance).ShowMoreSpinsWindowComplete();
        }

        public void ShowFinalWinWindow(long winCredit)
        {
            RenderBackground();
            gameObject.SetActive(true);
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(true);

            Sequence tweenSequence = DOTween.Sequence();
            tweenSequence.SetId("LevelEngineTweensId");

            tweenSequence.Insert(0, FinalWinWindow.transform.DOMoveY(800, 0.4f).From());

            // The counter starts at 0.5 s, as the 0.4 s slide-in ends, and counts for one second;
            // the engine is then notified at 4 s.
            tweenSequence.InsertCallback(0.5f, () => { SetFinalWinCredit(winCredit); });

            tweenSequence.InsertCallback(4, ShowFinalWinWindowComplete);
        }

        private void ShowFinalWinWindowComplete()
        {
            ((BooksEngine) LevelEngine.Instance).ShowFinalWinWindowComplete();
        }

        private void SetFinalWinCredit(long winCredit)
        {
            // Reset to zero first, so the count always animates up from 0 rather than from the
            // previous win.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1f);
        }

        public void HideAll()
        {
            // Turns all windows off and restores the engine's ListaBot and _BookSelector that
            // RenderBackground hid.
            gameObject.SetActive(false);
            KnihyWindow.SetActive(false);
            MoreSpinsWindows.SetActive(false);
            FinalWinWindow.SetActive(false);
            ((BooksEngine) LevelEngine.Instance).ListaBot.gameObject.SetActive(true);
            ((BooksEngine) LevelEngine.Instance)._BookSelector.gameObject.SetActive(true);

            //http://stackoverflow.com/questions/31918405/destroying-sprite-appears-to-cache-it
            if (Background != null && Background.sprite != null)
            {
                // Both the texture and the sprite are destroyed, because destroying only the
                // sprite leaves its texture in memory. Unity defers Destroy to the end of the
                // frame, so the sprite can still be read here when its texture is queued.
                Destroy(Background.sprite.texture);
                Destroy(Background.sprite);
            }
        }
    }
}
