/*
 * Drives one Lucky reel cell, meaning the symbol sprite it shows and its win-highlight animation.
 * SetType picks the sprite from the id stored in _type, and SetIsStatic changes the draw order and
 * which scatter sprite SetType chooses, so SetIsStatic has to run before SetType for the change to
 * show. Animate builds a DOTween sequence aimed at Image that fades the symbol to white, shows
 * Ramcek, plays a sound, turns on the shine for special symbols and pulses the scale.
 * StopAnimation kills that sequence by its target, hides every effect, resets the scale and
 * reapplies the sprite through SetType.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.Main.src.app.components;

namespace Assets.Main.src.game.engines.lucky
{
    [Serializable]
    public class LuckyValecItemScript : MonoBehaviour, IValecItemScript
    {
        /// <summary>
        /// Each SPACIAL_ constant equals one LuckySymbols id, so either name can be passed to
        /// SetType.
        /// </summary>
        public const int SPACIAL_FEET = LuckySymbols.Symbol1, SPACIAL_EYE = LuckySymbols.Symbol2, SPACIAL_PEP = LuckySymbols.Symbol3, SPACIAL_SCARAB = LuckySymbols.Symbol4, SPACIAL_SCEATER = LuckySymbols.Symbol5, SPACIAL_CROCODILE = LuckySymbols.Symbol6, SPACIAL_CAT = LuckySymbols.Symbol7, SPACIAL_PAD = LuckySymbols.Symbol8, SPACIAL_WILD = LuckySymbols.Wild, SPACIAL_SCATTER = LuckySymbols.Scatter;
        /// <summary>
        /// Holds the id last given to SetType; Animate and ShowSpecialEffect test this field, not
        /// their own type argument.
        /// </summary>
        public int _type { get; set; }

        public Sprite Symbol1Sprite;
        public Sprite Symbol2Sprite;
        public Sprite Symbol3Sprite;
        public Sprite Symbol4Sprite;
        public Sprite Symbol5Sprite;
        public Sprite Symbol6Sprite;
        public Sprite Symbol7Sprite;
        public Sprite Symbol8Sprite;
        public Sprite WildSprite;
        public Sprite ScatterSprite;
        /// <summary>
        /// Used in place of ScatterSprite only when _isStatic is true at the moment SetType runs.
        /// </summary>
        public Sprite ScatterFeatureSprite;
        public SpriteRenderer ImageRenderer;
        
        public bool _isStatic { get; set; }

        public GameObject Image;
        public GameObject Ramcek;

        /// <summary>
        /// The sequence is built by Animate with Image as its target, which is how StopAnimation's
        /// DOTween.Kill(Image) finds it.
        /// </summary>
        private Sequence _tweenSequence;

        public GameObject ShineAnimation;

        public SpriteSheet BigFlare;
        public SpriteSheet CornerFlare;

        public GameObject Item { get; set; }

        void Awake()
        {
            // Awake runs before any Start, so Item and _isStatic are set before other scripts
            // first read them.
            Item = gameObject;
            _isStatic = false;
        }

        private void Start()
        {
            ShineAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // A static cell draws at order 6 and a moving cell at order 5, so on the same sorting
            // layer a static symbol is drawn over a moving one.
            ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }

        public void SetType(int type, params object[] initParams)
        {
            _type = type;

            switch (type)
            {
                case LuckySymbols.Symbol1:
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;
                case LuckySymbols.Symbol2:
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;
                case LuckySymbols.Symbol3:
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;
                case LuckySymbols.Symbol4:
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;
                case LuckySymbols.Symbol5:
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;
                case LuckySymbols.Symbol6:
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;
                case LuckySymbols.Symbol7:
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;
                case LuckySymbols.Symbol8:
                    ImageRenderer.sprite = Symbol8Sprite;
                    break;
                case LuckySymbols.Wild:
                    ImageRenderer.sprite = WildSprite;
                    break;
                case LuckySymbols.Scatter:
                    // The sprite is chosen only here, so a later call to SetIsStatic does not swap
                    // the scatter sprite until SetType runs again.
                    ImageRenderer.sprite = _isStatic ? ScatterFeatureSprite : ScatterSprite;
                    break;
                default:
                    // An unknown id clears the sprite and leaves the cell blank.
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
        }

        public void AnimateBigFlare()
        {
            // Restarts the flare from frame 0 before showing it; StopAnimation hides it again.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            // Starts the corner flare on a random frame before showing it.
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineNumber)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            // With auto-kill off the sequence stays alive after it finishes, so only an explicit
            // kill, as in StopAnimation, removes it.
            _tweenSequence.SetAutoKill(false);

            float timeFromStart = 0;

            // All four callbacks fire at time zero, so the colour fade, the frame, the sound and
            // the shine all start together with the scale pulse.
            _tweenSequence.InsertCallback(timeFromStart, () => SetIsDisabled(false));
            _tweenSequence.InsertCallback(timeFromStart, () => ShowRamcek(true, lineColor));
            _tweenSequence.InsertCallback(timeFromStart, () => PrehrajZvuk(type, itemOrder, itemsCount, lineNumber));
            _tweenSequence.InsertCallback(timeFromStart, () => ShowSpecialEffect(type));


            float duration = 0.5f;

            Vector3 scale;
            // Wild, Scatter and Symbol8 keep scale one and rely on the shine instead. Other
            // symbols scale evenly to 1.3 on x and y.
            if (_type == LuckySymbols.Wild || _type == LuckySymbols.Scatter || _type == LuckySymbols.Symbol8)
            {
                scale = Vector3.one;
            }
            else
            {
                scale = new Vector3(1.3f, 1.3f, 1f);
            }

            // Half of 0.5 s with two yoyo loops grows the image to 1.3 over 0.25 s and shrinks it
            // back over 0.25 s, 0.5 s in all. For the scale-one symbols the tween runs but nothing
            // visibly moves.
            _tweenSequence.Insert(timeFromStart, Image.transform.DOScale(scale, duration / 2).SetLoops(2, LoopType.Yoyo));
            timeFromStart += duration;

            // When the pulse ends, the shine turned on by ShowSpecialEffect is hidden, so it lasts
            // for one pulse.
            _tweenSequence.OnComplete(SequenceComplete);
        }

        private void SequenceComplete()
        {
            ShineAnimation.SetActive(false);
        }

        private void PrehrajZvuk(int type, int itemOrder, int itemsCount, int lineNumber)
        {
            // Only the last item of the line plays a sound, so a whole line sounds once; with
            // itemsCount 3, only itemOrder 2 plays.
            if (itemOrder == itemsCount - 1)
            {
                    switch (type)
                    {
                        // A scatter uses its own sound whatever the line number.
                        case LuckySymbols.Scatter:
                            SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckScattre);
                            break;
                        default:
                            // Line numbers 0 to 19 choose sounds 1 to 20 (lineNumber 4 plays
                            // LuckyLuckWinCink5); any other number falls back to the first sound.
                            switch(lineNumber)
                            {
                                case 0:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1);
                                    break;
                                case 1:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink2);
                                    break;
                                case 2:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink3);
                                    break;
                                case 3:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink4);
                                    break;
                                case 4:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink5);
                                    break;
                                case 5:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink6);
                                    break;
                                case 6:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink7);
                                    break;
                                case 7:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink8);
                                    break;
                                case 8:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink9);
                                    break;
                                case 9:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink10);
                                    break;
                                case 10:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink11);
                                    break;
                                case 11:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink12);
                                    break;
                                case 12:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink13);
                                    break;
                                case 13:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink14);
                                    break;
                                case 14:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink15);
                                    break;
                                case 15:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink16);
                                    break;
                                case 16:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink17);
                                    break;
                                case 17:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink18);
                                    break;
                                case 18:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink19);
                                    break;
                                case 19:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink20);
                                    break;
                                default:
                                    SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1);
                                    break;
                            }
                            break;
                    }
            }
        }

        private void ShowSpecialEffect(int type)
        {
            // Only Wild, Scatter and Symbol8 get the shine, the same three that skip the scale
            // pulse in Animate.
            if (_type == LuckySymbols.Wild || _type == LuckySymbols.Scatter || _type == LuckySymbols.Symbol8)
            {
                ShineAnimation.SetActive(true);
            }
        }

        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                // Both branches fade the colour over 0.1 s instead of setting it at once.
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
            ShineAnimation.SetActive(false);
            // Passing false kills the sequence targeted at Image without jumping to its end, so
            // SequenceComplete never runs. That is why the shine is hidden above and the scale is
            // reset below.
            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
            // Reapplying the current id refreshes the sprite; for a scatter this also picks up any
            // change made by SetIsStatic since the last SetType.
            SetType(_type);
        }

        void OnDisable()
        {
        }

        void OnEnable()
        {
        }
    }
}
