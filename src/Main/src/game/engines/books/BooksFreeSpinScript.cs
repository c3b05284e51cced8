/*
 * Controls a small free-spin panel that shows one symbol sprite and an animated spin count.
 * SetType maps symbol values 1 to 9 to their sprites, with EmptySprite as the fallback, and
 * SetSpins animates the number. Show and Hide toggle the panel, and Show also slides it in from
 * below.
 */
using Assets.External_Assets.Utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.books
{
    public class BooksFreeSpinScript : MonoBehaviour
    {
        public Image Image;
        public Text Text;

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
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void SetType(int type)
        {
            // Same mapping as the feature window's SetType: Kniha and unknown values reach the
            // default and show EmptySprite.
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
            // A null sprite, from the default case or from an unassigned sprite field, falls back
            // to EmptySprite.
            Image.sprite = sprite ?? EmptySprite;
        }

        public void SetSpins(int spins)
        {
            // Animates the text to the new count over 0.4 s through its TextHelper.
            Text.GetComponent<TextHelper>().SetNumberWithAnimation(spins, 0.4f);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // From() starts the panel at y=-800 and moves it to its placed position over 0.5 s.
            // Activation comes first so the tween runs on a visible object.
            this.gameObject.transform.DOMoveY(-800, 0.5f).From();
        }

        public void Hide()
        {
            // Deactivates at once, with no slide-out.
            gameObject.SetActive(false);
        }
    }
}
