/*
 * Displays one reel symbol and plays its win effects. SetType maps a type code to a sprite: codes
 * 1 to 8 are the symbol sprites, 9 is the joker, and anything else gives no sprite. It stores that
 * code in _type, which Animate and StopAnimation later read. Animate builds one DOTween sequence
 * targeted at Image: it fades the item in, shows the Ramcek object, can morph a joker, plays a
 * sound, pulses the image or the WinX2 object, then restores the stored sprite. StopAnimation
 * undoes this by hiding the effects, killing the sequence, resetting scales and reapplying the
 * stored sprite.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Main.src.game.engines.jokerPlus2
{
    [Serializable]
    public class JokerPlus2ValecItemScript : MonoBehaviour, IValecItemScript
    {
        public Sprite Symbol1Sprite;

        public Sprite Symbol2Sprite;

        public Sprite Symbol3Sprite;

        public Sprite Symbol4Sprite;

        public Sprite Symbol5Sprite;

        public Sprite Symbol6Sprite;

        public Sprite Symbol7Sprite;

        public Sprite Symbol8Sprite;

        public Sprite JokerSprite;

        public SpriteRenderer ImageRenderer;

        public GameObject Image;

        public GameObject Ramcek;

        /// <summary>
        /// Sequence built by Animate. With auto-kill off it lingers after completing until
        /// DOTween.Kill(Image) in StopAnimation removes it through its target.
        /// </summary>
        private Sequence _tweenSequence;

        public GameObject ShineAnimation;

        public GameObject WinX2;

        public SpriteSheet BigFlare;

        public SpriteSheet CornerFlare;

        /// <summary>
        /// Type code last given to SetType. Animate's joker check, Animate's final restore and
        /// StopAnimation's reset all read it.
        /// </summary>
        public int _type
        {
            get;
            set;
        }

        public bool _isStatic
        {
            get;
            set;
        }

        public GameObject Item
        {
            get;
            set;
        }

        private void Awake()
        {
            // Exposes this component's own GameObject through the interface's Item property.
            Item = base.gameObject;
            _isStatic = false;
        }

        private void Start()
        {
            ShineAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // Static items draw at sorting order 6, one above the 5 used otherwise, so they stay
            // on top where sprites overlap.
            ImageRenderer.sortingOrder = ((!_isStatic) ? 5 : 6);
        }

        public void SetType(int type, params object[] initParams)
        {
            _type = type;
            switch (type)
            {
                case 1:
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;

                case 2:
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;

                case 3:
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;

                case 4:
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;

                case 5:
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;

                case 6:
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;

                case 7:
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;

                case 8:
                    ImageRenderer.sprite = Symbol8Sprite;
                    break;

                case 9:
                    ImageRenderer.sprite = JokerSprite;
                    break;

                // Any code outside 1 to 9, including 0 or negatives, leaves the renderer with no
                // sprite while _type still keeps the code.
                default:
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        /// <summary>
        /// Swaps the shown sprite like SetType but leaves _type untouched, so Animate can show a
        /// joker as the line's symbol and later restore it.
        /// </summary>
        private void JokerSwitch(int type)
        {
            switch (type)
            {
                case 1:
                    ImageRenderer.sprite = Symbol1Sprite;
                    break;

                case 2:
                    ImageRenderer.sprite = Symbol2Sprite;
                    break;

                case 3:
                    ImageRenderer.sprite = Symbol3Sprite;
                    break;

                case 4:
                    ImageRenderer.sprite = Symbol4Sprite;
                    break;

                case 5:
                    ImageRenderer.sprite = Symbol5Sprite;
                    break;

                case 6:
                    ImageRenderer.sprite = Symbol6Sprite;
                    break;

                case 7:
                    ImageRenderer.sprite = Symbol7Sprite;
                    break;

                case 8:
                    ImageRenderer.sprite = Symbol8Sprite;
                    break;

                case 9:
                    ImageRenderer.sprite = JokerSprite;
                    break;

                default:
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        /// <summary>
        /// Toggles the Ramcek object; Animate shows it and StopAnimation hides it.
        /// </summary>
        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
        }

        public void AnimateBigFlare()
        {
            // Rewinds to frame 0 before activating, so each call plays the full sheet from the
            // start.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        /// <summary>
        /// A lineNumber of -1 selects the WinX2 path; any other value pulses the symbol image. The
        /// type argument is the line's winning symbol, which differs from this item's _type when
        /// the item is a joker. Every step is placed at an absolute time, num, on one sequence.
        /// </summary>
        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineOrder, int lineNumber, int jokerCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            // Keeps the sequence alive after it completes, so StopAnimation can still find it by
            // its target and kill it.
            _tweenSequence.SetAutoKill(false);
            float num = 0f;
            _tweenSequence.InsertCallback(num, () =>
            {
                SetIsDisabled(false);
            });
            _tweenSequence.InsertCallback(num, () =>
            {
                ShowRamcek(true, lineColor);
            });
            if (lineNumber == -1)
            {
                _tweenSequence.InsertCallback(num, () =>
                {
                    WinX2.SetActive(true);
                });
                _tweenSequence.InsertCallback(num, () =>
                {
                    PrehrajZvuk(type, itemOrder, itemsCount, lineOrder, lineNumber, jokerCount);
                });
                // Scaling to 1.2 over 0.5 s with four yoyo loops gives two grow-and-shrink pulses
                // ending at 2 s, matching the num += 2 that hides WinX2.
                _tweenSequence.Insert(num, WinX2.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f).SetLoops(4, LoopType.Yoyo));
                num += 2f;
                _tweenSequence.InsertCallback(num, () =>
                {
                    WinX2.SetActive(false);
                });
                // Leaves a 0.6 s gap, so the final sprite restore lands at 2.6 s.
                num += 0.6f;
            }
            else
            {
                // When the line has jokers, every item waits 0.9 s. Jokers spend that time shining
                // and morphing while other items idle, so all items on the line start pulsing
                // together.
                if (jokerCount > 0)
                {
                    if (_type == 9)
                    {
                        _tweenSequence.InsertCallback(num, () =>
                        {
                            ShineAnimation.SetActive(true);
                        });
                        _tweenSequence.InsertCallback(num, () =>
                        {
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2ZelenyBar);
                        });
                        num += 0.8f;
                        _tweenSequence.InsertCallback(num, () =>
                        {
                            ShineAnimation.SetActive(false);
                        });
                        _tweenSequence.InsertCallback(num, () =>
                        {
                            // At 0.8 s the joker takes the line's symbol sprite for the pulse that
                            // follows.
                            JokerSwitch(type);
                        });
                        num += 0.1f;
                    }
                    else
                    {
                        num += 0.9f;
                    }
                }
                _tweenSequence.InsertCallback(num, () =>
                {
                    PrehrajZvuk(type, itemOrder, itemsCount, lineOrder, lineNumber, jokerCount);
                });
                float b = 0.5f;
                Vector3 one = new Vector3(1.2f, 1.2f, 1f);
                // b is the total pulse time and num2 the loop count. Each loop lasts b / num2, and
                // two loops make one grow-and-shrink pulse.
                int num2 = 2;
                // Types 5 to 7 give b = 1.3 with 4 loops of 0.325 s (two pulses). Type 8 gives b =
                // 4.5 with 8 loops of 0.5625 s (four pulses). Other types keep 0.5 s, one pulse.
                if (type >= 5 && type <= 7)
                {
                    b += 0.8f;
                    num2 = 4;
                }
                else if (type == 8)
                {
                    b += 4f;
                    num2 = 8;
                }
                _tweenSequence.Insert(num, Image.transform.DOScale(one, b / (float)num2).SetLoops(num2, LoopType.Yoyo));
                // For example, a joker on a type 8 line with jokers reaches the final restore at
                // 0.9 + 4.5 = 5.4 s.
                num += b;
            }
            _tweenSequence.InsertCallback(num, () =>
            {
                // Restores the sprite of the stored _type, turning a morphed joker back into the
                // joker sprite.
                JokerSwitch(_type);
            });
            _tweenSequence.OnComplete(SequenceComplete);
        }

        private void SequenceComplete()
        {
            ShineAnimation.SetActive(false);
        }

        private void PrehrajZvuk(int type, int itemOrder, int itemsCount, int lineOrder, int lineNumber, int jokerCount)
        {
            // Only the last item of the line plays a sound, so a line sounds once even though
            // every item schedules this call. Types outside 1 to 8, such as the joker code 9, play
            // nothing on the line path.
            if (itemOrder == itemsCount - 1)
            {
                if (lineNumber == -1)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2WinX2);
                }
                else
                {
                    switch (type)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2CeresnaSPomarancSlivka);
                            break;

                        case 5:
                        case 6:
                        case 7:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2BarHroznoZvonec);
                            break;

                        case 8:
                            SoundManager.PlaySFX(SoundModel.Instance.JokerPlus2Sedma);
                            break;
                    }
                }
            }
        }

        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                // Fades the tint over 0.1 s rather than setting it at once.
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
            // Kills every tween targeted at Image, including the Animate sequence whose target was
            // set to Image. The next line then resets the scale a pulse may have left midway.
            DOTween.Kill(Image);
            Image.transform.localScale = Vector3.one;
            WinX2.SetActive(false);
            WinX2.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
            // Reapplies the stored type's sprite, undoing any JokerSwitch left in place
            // mid-sequence.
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
