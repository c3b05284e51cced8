/*
 * One reel cell. It shows the sprite for its symbol id and draws above other cells when marked
 * static. It also plays its part of a win-line animation as a DOTween sequence. That sequence
 * shows a colored frame, then either an x2 badge for the special line or a shine on Joker cells,
 * which then take the line's symbol. Scale pulses follow, longer for higher symbols, and only the
 * line's last cell plays a sound. SetType changes both the stored id and the sprite. JokerSwitch
 * changes only the sprite, so a Joker can look like the winning symbol during the animation and
 * switch back at the end. StopAnimation cuts the sequence short and restores the resting look.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using System;
using UnityEngine;


namespace Assets.Main.src.game.engines.jokerStrong
{

    [Serializable]

    public class JokerStrongValecItemScript : MonoBehaviour, IValecItemScript
    {


        /// <summary>
        /// Sprites picked by SetType and JokerSwitch, one per symbol id.
        /// </summary>
        public Sprite Symbol1Sprite;
        public Sprite Symbol2Sprite;
        public Sprite Symbol3Sprite;
        public Sprite Symbol4Sprite;
        public Sprite Symbol5Sprite;
        public Sprite Symbol6Sprite;
        public Sprite Symbol7Sprite;
        public Sprite ScatterSprite;
        public Sprite JokerSprite;


        public SpriteRenderer ImageRenderer;
        public GameObject Image;

        public GameObject Ramcek;

        /// <summary>
        /// The sequence targets Image and is not auto-killed, so it stays alive after completing
        /// until DOTween.Kill(Image) in StopAnimation removes it.
        /// </summary>
        private Sequence _tweenSequence;

        public GameObject ShineAnimation;

        public GameObject WinX2;

        public SpriteSheet BigFlare;

        public SpriteSheet CornerFlare;

        /// <summary>
        /// Symbol id from JokerStrongSymbols; while a Joker is animating it stays Joker even if the
        /// sprite shows another symbol.
        /// </summary>
        public int _type { get; set; }
        public bool _isStatic { get; set; }


        public GameObject Item { get; set; }



        private void Awake()
        {
            Item = gameObject;
            _isStatic = false;
        }


        void Start()
        {
            ShineAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic) {
            _isStatic = isStatic;
            // Static cells use sorting order 6 and others 5, so static cells draw on top of moving
            // ones.
            ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }

        public void SetType(int type, params object[] initParams)
        {
            _type = type;

            switch (type)
            {
                case JokerStrongSymbols.Symbol1:
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;

                case JokerStrongSymbols.Symbol2:
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;

                case JokerStrongSymbols.Symbol3:
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;

                case JokerStrongSymbols.Symbol4:
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;

                case JokerStrongSymbols.Symbol5:
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;

                case JokerStrongSymbols.Symbol6:
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;

                case JokerStrongSymbols.Symbol7:
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;

                case JokerStrongSymbols.Scatter:
                    ImageRenderer.sprite = ScatterSprite;
                    break;

                case JokerStrongSymbols.Joker:
                    ImageRenderer.sprite = JokerSprite;
                    break;

                // An unknown id leaves the cell with no sprite.
                default:
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        /// <summary>
        /// Same id-to-sprite mapping as SetType, but _type is left unchanged, so only the look
        /// changes.
        /// </summary>
        private void JokerSwitch(int type)
        {
            switch (type)
            {
               
                case JokerStrongSymbols.Symbol1:
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;

                case JokerStrongSymbols.Symbol2:
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;

                case JokerStrongSymbols.Symbol3:
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;

                case JokerStrongSymbols.Symbol4:
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;

                case JokerStrongSymbols.Symbol5:
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;

                case JokerStrongSymbols.Symbol6:
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;

                case JokerStrongSymbols.Symbol7:
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;

                case JokerStrongSymbols.Scatter:
                    ImageRenderer.sprite = ScatterSprite;
                    break;

                case JokerStrongSymbols.Joker:
                    ImageRenderer.sprite = JokerSprite;
                    break;

                default:
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        /// <summary>
        /// Shows or hides the frame and tints it with the win line's color.
        /// </summary>
        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
            Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
        }

        public void AnimateBigFlare()
        {
            // Restarts the flare from its first frame before making it visible.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        /// <summary>
        /// Builds the timeline for this cell on one win line. On the special line the x2 badge
        /// pulses 4 × 0.5 s, hides at 2 s and the sequence ends at 2.6 s. On other lines, when
        /// jokerCount &gt; 0, every cell waits 0.9 s so all cells on the line pulse together. Joker
        /// cells fill that wait with a 0.8 s shine and then show the line's symbol. The pulses then
        /// take 0.5 s by default, 1.3 s for Symbol5/6 and 4.5 s for Symbol7. Example: a Joker cell
        /// on a Symbol7 line shines until 0.8 s, pulses from 0.9 s to 5.4 s, then shows Joker
        /// again.
        /// </summary>
        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineOrder, int lineNumber,
                        int jokerCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = this.Image;
            // Kept alive after completion; StopAnimation kills it by its Image target.
            _tweenSequence.SetAutoKill(false);

            float timeStart = 0;

            _tweenSequence.InsertCallback(timeStart, () => { SetIsDisabled(false); });

            _tweenSequence.InsertCallback(timeStart, () => { ShowRamcek(true, lineColor); });

            // The special line plays the x2 badge instead of joker and symbol pulses.
            if (lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
            {
               
                _tweenSequence.InsertCallback(timeStart, () => { WinX2.SetActive(true); });

                _tweenSequence.InsertCallback(timeStart, () => { PrehrajZvuk(type, itemOrder, itemsCount, lineOrder, lineNumber, jokerCount); });

                _tweenSequence.Insert(timeStart, WinX2.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f).SetLoops(4, LoopType.Yoyo));


                timeStart = timeStart + 2;

                _tweenSequence.InsertCallback(timeStart, () => { WinX2.SetActive(false); });

                timeStart = timeStart + 0.6f;

            }
            else
            {

                if (jokerCount > 0)
                {
                    // Checked when Animate runs, not when the callback fires, using the cell's
                    // stored type.
                    if (_type == JokerStrongSymbols.Joker)
                    {
                        _tweenSequence.InsertCallback(timeStart, () => { ShineAnimation.SetActive(true); });

                        _tweenSequence.InsertCallback(timeStart, () => { SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2ZelenyBar); });

                        timeStart = timeStart + 0.8f;

                        _tweenSequence.InsertCallback(timeStart, () => { ShineAnimation.SetActive(false); });

                        _tweenSequence.InsertCallback(timeStart, () => { JokerSwitch(type); });

                        timeStart = timeStart + 0.1f;
                    }
                    else
                    {
                        // Non-Joker cells wait as long as the Joker shine, so all cells on the
                        // line start pulsing at once.
                        timeStart = timeStart + 0.9f;
                    }

                }

                _tweenSequence.InsertCallback(timeStart, () => { PrehrajZvuk(type, itemOrder, itemsCount, lineOrder, lineNumber, jokerCount); });

                float timeAnim = 0.5f;
                Vector3 scaleTo = new Vector3(1.2f, 1.2f, 1f);
                int countOfAnim = 2;
                switch (type)
                {
                    case JokerStrongSymbols.Symbol5:
                    case JokerStrongSymbols.Symbol6:
                        timeAnim = timeAnim + 0.8f;
                        countOfAnim = 4;
                        break;
                    case JokerStrongSymbols.Symbol7:
                        timeAnim = timeAnim + 4;
                        countOfAnim = 8;
                        break;
                }


                // Each loop lasts timeAnim / countOfAnim, so the whole pulse fills timeAnim. For
                // Symbol7 that is 4.5 / 8 = 0.5625 s per half-swing.
                _tweenSequence.Insert(timeStart, Image.transform.DOScale(scaleTo, timeAnim / countOfAnim).SetLoops(countOfAnim, LoopType.Yoyo));

                timeStart = timeStart + timeAnim;



            }
            // Shows the cell's own symbol again, which turns a Joker cell back to the Joker
            // sprite.
            _tweenSequence.InsertCallback(timeStart, () => { JokerSwitch(_type); });

            _tweenSequence.OnComplete(SequenceComplete);

        }
               

        void SequenceComplete()
        {
            ShineAnimation.SetActive(false);
        }

        private void PrehrajZvuk(int type, int itemOrder, int itemsCount, int lineOrder, int lineNumber,
                        int jokerCount)
        {

            // Only the last cell on the line makes a sound, so each line plays one sound. With 3
            // items that is itemOrder 2.
            if (itemOrder == (itemsCount - 1))
            {

                if (lineNumber == JokerStrongWinLineVo.LINE_NUMBER_PLNKA)
                {
                 
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2WinX2);
                }
                else
                {
                    // Joker has no case here, so a Joker type plays nothing.
                    switch (type)
                    {

                        case JokerStrongSymbols.Symbol1:
                        case JokerStrongSymbols.Symbol2:
                        case JokerStrongSymbols.Symbol3:
                        case JokerStrongSymbols.Symbol4:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                            break;

                        case JokerStrongSymbols.Symbol5:
                        case JokerStrongSymbols.Symbol6:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2BarHroznoZvonec);
                            break;

                        case JokerStrongSymbols.Symbol7:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2Sedma);
                            break;
                        case JokerStrongSymbols.Scatter:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                            break;
                    }

                }
            }

            
        }


        /// <summary>
        /// Fades the tint over 0.1 s instead of switching it at once.
        /// </summary>
        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {

                DG.Tweening.ShortcutExtensions43.DOColor(ImageRenderer, ColorDef.COLOR_DISABLED, 0.1f);

            }
            else
            {
                DG.Tweening.ShortcutExtensions43.DOColor(ImageRenderer, ColorDef.COLOR_WHITE, 0.1f);
            }
        }
        public void StopAnimation()
        {
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);
            ShineAnimation.SetActive(false);
            // Passing false stops the tweens where they are, so the sequence's closing callbacks
            // never run.
            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
            WinX2.SetActive(false);
            // Sets the sprite for the stored type again, since the killed sequence may have left a
            // JokerSwitch sprite showing.
            SetType(_type);

        }

        private void OnDisable()
        {


        }

        private void OnEnable()
        {

        }
    }
}
