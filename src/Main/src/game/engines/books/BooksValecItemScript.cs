/*
 * Drives one reel item of the book slot. It picks the item's sprite from a symbol code, choosing
 * the F variant for the engine's feature symbol during a feature spin, and it animates the item
 * when the item is part of a winning line. Animate builds a DOTween sequence that is not
 * auto-killed and is targeted at Image. That sequence clears the disabled tint, shows the coloured
 * frame, plays one win sound from the last item of the line and pulses the image scale.
 * StopAnimation kills the sequence by its target, hides the flares and frame, and restores unit
 * scale; static items sort above moving ones.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.books
{
    public class BooksValecItemScript : MonoBehaviour, IValecItemScript
    {
        public Sprite AckoSprite;
        public Sprite AckoSpriteF;
        public Sprite KackoSprite;
        public Sprite KackoSpriteF;
        public Sprite QckoSprite;
        public Sprite QckoSpriteF;
        public Sprite JeckoSprite;
        public Sprite JeckoSpriteF;
        public Sprite DesinaSprite;
        public Sprite DesinaSpriteF;
        public Sprite VtakSprite;
        public Sprite VtakSpriteF;
        public Sprite ScarabeusSprite;
        public Sprite ScarabeusSpriteF;
        public Sprite TypekSprite;
        public Sprite TypekSpriteF;
        public Sprite SfingaSprite;
        public Sprite SfingaSpriteF;
        public Sprite KnihaSprite;

        /// <summary>
        /// Renderer whose sprite, sorting order and colour the methods below change.
        /// </summary>
        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek;
        /// <summary>
        /// Kept alive by SetAutoKill(false) until StopAnimation kills it through its Image target.
        /// </summary>
        private Sequence _tweenSequence;

        public SpriteSheet BigFlare;
        public SpriteSheet CornerFlare;

        public int _type { get; set; }
        public bool _isStatic { get; set; }
        public GameObject Item { get; set; }

        void Awake()
        {
            // Item exposes this GameObject through IValecItemScript; setting it in Awake makes it
            // ready before any Start runs.
            Item = gameObject;
            _isStatic = false;
        }

        // Use this for initialization
        void Start()
        {
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // Static items sort at 7 and non-static items at 5, so a static item draws over a
            // non-static one where they overlap.
            ImageRenderer.sortingOrder = (_isStatic) ? 7 : 5;
        }

        public void SetType(int type, params object[] initParams)
        {
            // By default the F sprite is used when this symbol is the engine's _featureSymbol and
            // a feature spin is running.
            var isF = type == ((BooksEngine) LevelEngine.Instance)._featureSymbol &&
                      ((BooksEngine) LevelEngine.Instance)._isFeautureSpin;
            if (initParams != null && initParams.Length > 0)
            {
                // A first init parameter overrides the engine state and must be a bool, or the
                // cast throws InvalidCastException.
                isF = (bool) initParams[0];
            }

            // _type is stored even for codes with no case, and those codes leave the current
            // sprite unchanged.
            _type = type;

            switch (type)
            {
                case (int) BooksSymbols.Acko:
                    ImageRenderer.sprite = isF ? AckoSpriteF : AckoSprite;
                    break;
                case (int) BooksSymbols.Kacko:
                    ImageRenderer.sprite = isF ? KackoSpriteF : KackoSprite;
                    break;
                case (int) BooksSymbols.Qcko:
                    ImageRenderer.sprite = isF ? QckoSpriteF : QckoSprite;
                    break;
                case (int) BooksSymbols.Jecko:
                    ImageRenderer.sprite = isF ? JeckoSpriteF : JeckoSprite;
                    break;
                case (int) BooksSymbols.Desina:
                    ImageRenderer.sprite = isF ? DesinaSpriteF : DesinaSprite;
                    break;
                case (int) BooksSymbols.Vtak:
                    ImageRenderer.sprite = isF ? VtakSpriteF : VtakSprite;
                    break;
                case (int) BooksSymbols.Scarabeus:
                    ImageRenderer.sprite = isF ? ScarabeusSpriteF : ScarabeusSprite;
                    break;
                case (int) BooksSymbols.Typek:
                    ImageRenderer.sprite = isF ? TypekSpriteF : TypekSprite;
                    break;
                case (int) BooksSymbols.Sfinga:
                    ImageRenderer.sprite = isF ? SfingaSpriteF : SfingaSprite;
                    break;
                case (int) BooksSymbols.Kniha:
                    // Kniha has a single sprite and ignores isF.
                    ImageRenderer.sprite = KnihaSprite;
                    break;
            }
        }

        private void ShowRamcek(bool show, Color lineColor)
        {
            // Activation and colour are set together, so the frame takes the colour of the line it
            // marks; StopAnimation passes white when it hides the frame.
            Ramcek.SetActive(show);
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        public void AnimateBigFlare()
        {
            // Restarts the big flare at frame 0 before making it visible.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            // The corner flare is started with GotoAndPlayRandom rather than at frame 0.
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, bool isFeatureWin)
        {
            _tweenSequence = DOTween.Sequence();
            // Targeting Image lets DOTween.Kill(Image) in StopAnimation find and stop this
            // sequence.
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill(false);

            float tweenStep = 0.0f;

            // All three callbacks fire at time 0, so the untinting, the frame and the sound start
            // together.
            _tweenSequence.InsertCallback(tweenStep, () => { SetIsDisabled(false); });

            _tweenSequence.InsertCallback(tweenStep, () => { ShowRamcek(true, lineColor); });

            _tweenSequence.InsertCallback(tweenStep, () => { PrehrajZvuk(type, itemOrder, itemsCount, isFeatureWin); });

            // Each leg of the pulse lasts 0.2 s per item. A 3-item line grows over 0.6 s and
            // shrinks over 0.6 s, 1.2 s in total.
            float tweenStepValec = itemsCount*0.1f*2;

            // The yoyo grows the image to 1.2 and back to the scale StopAnimation leaves, one.
            _tweenSequence.Insert(tweenStep,
                Image.transform.DOScale(new Vector3(1.2f, 1.2f, 1.0f), tweenStepValec).SetLoops(2, LoopType.Yoyo));
            tweenStep += tweenStepValec;

            _tweenSequence.OnComplete(SequenceComplete);
        }

        private void SequenceComplete()
        {
        }

        private void PrehrajZvuk(int type, int itemOrder, int itemsCount, bool isFeatureWin)
        {
            // Only the last item of the line plays a sound, so a line yields one sound rather than
            // one per item; counts outside 2 to 5 play nothing.
            if (itemOrder == itemsCount - 1)
            {
                // Feature wins pick their sound by line length alone, whatever the symbol.
                if (isFeatureWin)
                {
                    if (itemsCount == 2)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureWin2);
                    }
                    else if (itemsCount == 3)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureWin3);
                    }
                    else if (itemsCount == 4)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureWin4);
                    }
                    else if (itemsCount == 5)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.BooksAnimFeatureWin5);
                    }
                }
                else
                {
                    if (itemsCount == 2)
                    {
                        // Two-item lines sound only for codes 9, 7 and 6, or for 8; codes 1 to 5
                        // and 10 stay silent.
                        if (type == 9 || type == 7 || type == 6)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksSfingyChrobaciVtaci2);
                        }
                        else if (type == 8)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksPajac2);
                        }
                    }
                    else if (itemsCount == 3)
                    {
                        // For three to five items, codes 1 to 5 share one sound group, 9, 7 and 6
                        // share another, and 8 and 10 each have their own. For example, four
                        // Scarabeus (7) play BooksSfingyChrobaciVtaci4.
                        if (type == 5 || type == 4 || type == 3 || type == 2 || type == 1)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.Books10JQKA3);
                        }
                        else if (type == 9 || type == 7 || type == 6)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksSfingyChrobaciVtaci3);
                        }
                        else if (type == 8)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksPajac3);
                        }
                        else if (type == 10)
                        {
                            // Kniha uses the same sound for three, four and five items.
                            SoundManager.PlaySFX(SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                    else if (itemsCount == 4)
                    {
                        if (type == 5 || type == 4 || type == 3 || type == 2 || type == 1)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.Books10JQKA4);
                        }
                        else if (type == 9 || type == 7 || type == 6)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksSfingyChrobaciVtaci4);
                        }
                        else if (type == 8)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksPajac4);
                        }
                        else if (type == 10)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                    else if (itemsCount == 5)
                    {
                        if (type == 5 || type == 4 || type == 3 || type == 2 || type == 1)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.Books10JQKA5);
                        }
                        else if (type == 9 || type == 7 || type == 6)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksSfingyChrobaciVtaci5);
                        }
                        else if (type == 8)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksPajac5);
                        }
                        else if (type == 10)
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.BooksKnihyUniverzal345);
                        }
                    }
                }
            }
        }

        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                // Fades the tint over 0.1 s instead of switching at once; Animate calls this with
                // false when a win starts.
                ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
            }
            else
            {
                ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
            }
        }

        public void StopAnimation()
        {
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);
            {
                // Killing by target stops the sequence, and with it the nested scale pulse, at
                // whatever point it has reached.
                DOTween.Kill(Image);
                // A pulse stopped part way would leave the image enlarged, so scale is reset to
                // one explicitly.
                Image.transform.localScale = Vector3.one;
                ShowRamcek(false, Color.white);
            }
        }

        void OnDisable()
        {
        }

        void OnEnable()
        {
        }
    }
}
