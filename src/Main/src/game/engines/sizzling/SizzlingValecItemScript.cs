/*
 * Drives one reel item of the sizzling engine. It shows the sprite for its symbol id, and during a
 * win it runs a DOTween sequence that restores its colour, shows the tinted Ramcek frame, plays a
 * sound, may swap a Joker to the line's symbol, starts an effect and pulses the image's scale.
 * SetType stores the item's own id in _type; Animate reads it, and StopAnimation later uses it to
 * restore the sprite. The sequence is targeted at Image, so StopAnimation can kill it with
 * DOTween.Kill(Image) before it resets scale, frame, flares and Fire. The flares are started
 * separately through AnimateBigFlare and AnimateCorner, and only StopAnimation hides them.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.core.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.sizzling
{
    public class SizzlingValecItemScript : MonoBehaviour, IValecItemScript
    {
        public Sprite CitronSprite;
        public Sprite PomarancSprite;
        public Sprite CeresnaSprite;
        public Sprite MelonSprite;
        public Sprite HroznoSprite;
        public Sprite SlivkaSprite;
        public Sprite SedmaSprite;
        public Sprite JokerSprite;
        /// <summary>
        /// Sprite shown for the Scatter id.
        /// </summary>
        public Sprite HviezdaSprite;
        /// <summary>
        /// Renderer whose sprite, sorting order and colour are changed by the methods below.
        /// </summary>
        public SpriteRenderer ImageRenderer;

        public GameObject Image;
        public GameObject Ramcek;

        /// <summary>
        /// Holds the sequence built by the latest Animate call.
        /// </summary>
        private Sequence _tweenSequence;

        public FireSpriteSheet Fire;
        public SpriteSheet BigFlare;
        public SpriteSheet CornerFlare;

        /// <summary>
        /// The item's own symbol id as last passed to SetType, kept apart from any sprite that
        /// NahradJokerov swaps in.
        /// </summary>
        public int _type { get; set; }

        public bool _isStatic { get; set; }

        public GameObject Item { get; set; }

        // Use this for initialization
        void Awake()
        {
            // Item exposes this GameObject through IValecItemScript; _isStatic starts false, but
            // the sorting order is set only by SetIsStatic.
            Item = this.gameObject;
            _isStatic = false;
        }

        // Use this for initialization
        void Start()
        {
            // Fire stays off until ShowSpecialEffect enables it for a non-Scatter win.
            Fire.enabled = false;
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;

            // A higher sortingOrder draws on top within the same sorting layer, so static items
            // (7) render above moving ones (5).
            ImageRenderer.sortingOrder = _isStatic ? 7 : 5;
        }

        /// <summary>
        /// _type is stored even for an id outside 1 to 9, and in that case the sprite is left as it
        /// was; initParams is not read.
        /// </summary>
        public void SetType(int type, params object[] initParams)
        {
            _type = type;
            switch (type)
            {
                case SizzlingSymbols.Citron:
                    ImageRenderer.sprite = CitronSprite;
                    break;
                case SizzlingSymbols.Pomaranc:
                    ImageRenderer.sprite = PomarancSprite;
                    break;
                case SizzlingSymbols.Ceresna:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case SizzlingSymbols.Melon:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case SizzlingSymbols.Hrozno:
                    ImageRenderer.sprite = HroznoSprite;
                    break;
                case SizzlingSymbols.Slivka:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case SizzlingSymbols.Sedma:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case SizzlingSymbols.Joker:
                    ImageRenderer.sprite = JokerSprite;
                    break;
                case SizzlingSymbols.Scatter:
                    ImageRenderer.sprite = HviezdaSprite;
                    break;
            }
        }

        private void ShowRamcek(bool show, Color lineColor)
        {
            // Toggles the frame and tints it with the win line's colour; the colour is applied
            // even when the frame is being hidden.
            Ramcek.SetActive(show);

            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        public void AnimateBigFlare()
        {
            // Restarts the sheet from frame 0, then activates its object; StopAnimation is what
            // hides it again.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            // Starts the corner sheet through GotoAndPlayRandom, then shows it; only StopAnimation
            // deactivates it.
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        /// <summary>
        /// type is the symbol the win is shown for and can differ from the item's own _type when
        /// this item is a Joker; itemOrder and itemsCount drive the sound choice and the length of
        /// the pulse.
        /// </summary>
        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            // Without auto-kill the sequence outlives its completion and stays alive until it is
            // killed, e.g. by DOTween.Kill(Image) in StopAnimation.
            _tweenSequence.SetAutoKill(false);

            var sequenceCurrentTime = 0.0f;

            float delay = sequenceCurrentTime;
            // Pulse length grows with the group: 3 items give 3 * 0.1 * 2 = 0.6 s up, and the
            // two-loop yoyo adds 0.6 s back, 1.2 s in all.
            float duration = (itemsCount * 0.1f) * 2f;

            // All callbacks fire together at time 0: the colour returns to white, the frame
            // appears, the sound is chosen and the effect starts.
            _tweenSequence.InsertCallback(delay, () => { SetIsDisabled(false); });
            _tweenSequence.InsertCallback(delay, () => { ShowRamcek(true, lineColor); });
            _tweenSequence.InsertCallback(delay, () => { PrehrajZvuk(type, itemOrder, itemsCount); });
            // Checks the item's own _type rather than the line's type, so only a Joker item gets
            // the line symbol's sprite.
            if (_type == SizzlingSymbols.Joker)
            {
                _tweenSequence.InsertCallback(delay, () => { NahradJokerov(type); });
            }
            _tweenSequence.InsertCallback(delay, () => { ShowSpecialEffect(type); });

            // Scales to 1.2 and back once; StopAnimation resets the scale to one because killing
            // the tween mid-yoyo would leave the image enlarged.
            _tweenSequence.Insert(delay,
                Image.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), duration).SetLoops(2, LoopType.Yoyo));

            sequenceCurrentTime += duration;

            _tweenSequence.OnComplete(SequenceComplete);
        }

        private void SequenceComplete()
        {
        }

        /// <summary>
        /// Only the last item of a group (itemOrder equal to itemsCount - 1) plays, so each group
        /// gives a single sound. Two items use one sound for every type. For 3 to 5 items the type
        /// picks the Ceresne, Melon or Sedma set, e.g. Melon with 4 items plays SizzlingAnimMelon4.
        /// A Joker type, or a count outside 2 to 5, plays nothing.
        /// </summary>
        private void PrehrajZvuk(int type, int itemOrder, int itemsCount)
        {
            if (itemOrder == itemsCount - 1)
            {
                if (itemsCount == 2)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimCeresne2, false, 0f, float.MaxValue,
                        float.MaxValue,
                        default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                }
                else if (itemsCount == 3)
                {
                    if (type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron ||
                        type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc ||
                        type == SizzlingSymbols.Scatter)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimCeresne3, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimMelon3, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Sedma)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimSedma3, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                }
                else if (itemsCount == 4)
                {
                    if (type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron ||
                        type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc ||
                        type == SizzlingSymbols.Scatter)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimCeresne4, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimMelon4, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Sedma)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimSedma4, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                }
                else if (itemsCount == 5)
                {
                    if (type == SizzlingSymbols.Ceresna || type == SizzlingSymbols.Citron ||
                        type == SizzlingSymbols.Slivka || type == SizzlingSymbols.Pomaranc ||
                        type == SizzlingSymbols.Scatter)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimCeresne5, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Melon || type == SizzlingSymbols.Hrozno)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimMelon5, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                    else if (type == SizzlingSymbols.Sedma)
                    {
                        SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimSedma5, false, 0f, float.MaxValue,
                            float.MaxValue,
                            default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
                    }
                }
            }
        }

        private void ShowSpecialEffect(int type)
        {
            // Every id except Scatter turns on the Fire sheet after clearing its _setAtlases flag;
            // Scatter instead spawns small star particles at the image's world position.
            if (type != SizzlingSymbols.Scatter)
            {
                Fire._setAtlases = false;
                Fire.enabled = true;
            }
            else
            {
                EffectHelper.Instance.ShowParticlesStarsSmall(Image.transform.position);
            }
        }

        /// <summary>
        /// Uses the same id-to-sprite mapping as SetType but leaves _type untouched, so
        /// StopAnimation can bring the Joker sprite back afterwards.
        /// </summary>
        private void NahradJokerov(int type)
        {
            switch (type)
            {
                case SizzlingSymbols.Citron:
                    ImageRenderer.sprite = CitronSprite;
                    break;
                case SizzlingSymbols.Pomaranc:
                    ImageRenderer.sprite = PomarancSprite;
                    break;
                case SizzlingSymbols.Ceresna:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case SizzlingSymbols.Melon:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case SizzlingSymbols.Hrozno:
                    ImageRenderer.sprite = HroznoSprite;
                    break;
                case SizzlingSymbols.Slivka:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case SizzlingSymbols.Sedma:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case SizzlingSymbols.Joker:
                    ImageRenderer.sprite = JokerSprite;
                    break;
                case SizzlingSymbols.Scatter:
                    ImageRenderer.sprite = HviezdaSprite;
                    break;
            }
        }

        /// <summary>
        /// Fades the renderer colour over 0.1 s to the disabled colour or back to white; Animate
        /// uses the white branch when a win starts.
        /// </summary>
        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
            }
            else
            {
                ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
            }
        }


        /// <summary>
        /// Undoes Animate and the flares: hides both flare objects, kills the Image-targeted
        /// sequence, resets scale, hides the frame, stops Fire and reapplies the sprite for _type
        /// to undo any Joker swap.
        /// </summary>
        public void StopAnimation()
        {
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);

            DOTween.Kill(Image);
            Image.transform.localScale = Vector3.one;

            ShowRamcek(false, Color.white);

            Fire.enabled = false;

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
