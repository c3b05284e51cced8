/*
 * Drives one symbol cell of a slot reel: it shows the sprite for a symbol type, switches draw
 * order when the cell is static, and plays win effects. Animate schedules a DOTween sequence for a
 * winning item. The sequence dims the cell back in and shows its frame at a time set by the item's
 * order. When the multiplier is above 1, it swaps a joker to the line's symbol and pulses a
 * multiplier badge. The last item then plays a line sound. StopAnimation undoes all of this by
 * killing tweens targeted at MultiplierImage and reapplying the stored type's sprite.
 */
using Assets.Main.src.app;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using SampleClassLibrary.data;
using UnityEngine;

namespace Assets.Main.src.game.engines.multiplay81 {
	public class Multiplay81ValecItemScript : MonoBehaviour, IValecItemScript {

		/// <summary>
		/// Symbol sprites picked by SetType and NahradJokera; Multi*XSprite are the badges for
		/// multipliers 2, 4 and 8.
		/// </summary>
		public Sprite CeresnaSprite;
		public Sprite CitronSprite;
		public Sprite PomarancSprite;
		public Sprite SlivkaSprite;
		public Sprite HroznoSprite;
		public Sprite MelonSprite;
		public Sprite SedmaSprite;
		public Sprite JokerSprite;

		public Sprite Multi2XSprite;
		public Sprite Multi4XSprite;
		public Sprite Multi8XSprite;

		public SpriteRenderer ImageRenderer;
		public SpriteRenderer MultiplierImageRenderer;

		public GameObject Image;
		public GameObject MultiplierImage;
		public GameObject Ramcek;

		public SpriteSheet BigFlare;
		public SpriteSheet CornerFlare;

		/// <summary>
		/// Rebuilt on each Animate call; its target is MultiplierImage, which lets StopAnimation
		/// kill it through DOTween.Kill(MultiplierImage).
		/// </summary>
		private Sequence _tweenSequence;


		// Use this for initialization
		void Awake() {
            Item = gameObject;
            _isStatic = false;
        }

		void Start () {
			
		}

	    /// <summary>
	    /// Static cells draw at sorting order 7 and moving cells at 5, so a static cell renders
	    /// above moving ones.
	    /// </summary>
	    public void SetIsStatic(bool isStatic) {
	        _isStatic = isStatic;
	        ImageRenderer.sortingOrder = _isStatic ? 7 : 5;
	    }

	    public int _type { get; set; }

	    /// <summary>
	    /// A type with no case keeps the current sprite but is still stored in _type; initParams is
	    /// not read.
	    /// </summary>
	    public void SetType(int type, params object[] initParams) {
            _type = type;

	        switch (type) {
	            case (int) BaseSymbolTypes.CERESNA:
	                ImageRenderer.sprite = CeresnaSprite;
	                break;
	            case (int)BaseSymbolTypes.CITRON:
	                ImageRenderer.sprite = CitronSprite;
	                break;
	            case (int)BaseSymbolTypes.POMARANC:
	                ImageRenderer.sprite = PomarancSprite;
	                break;
	            case (int)BaseSymbolTypes.SLIVKA:
	                ImageRenderer.sprite = SlivkaSprite;
	                break;
	            case (int)BaseSymbolTypes.HROZNO:
	                ImageRenderer.sprite = HroznoSprite;
	                break;
	            case (int)BaseSymbolTypes.MELON:
	                ImageRenderer.sprite = MelonSprite;
	                break;
	            case (int)BaseSymbolTypes.SEDMA:
	                ImageRenderer.sprite = SedmaSprite;
	                break;
	            case (int)BaseSymbolTypes.JOKER:
	                ImageRenderer.sprite = JokerSprite;
	                break;
	        }
	    }
        
	    public bool _isStatic { get; set; }

	    public GameObject Item { get; set; }

	    public void AnimateBigFlare() {
	        // Restarts the sheet from frame 0 before showing it, so a reused flare doesn't resume
	        // mid-animation.
	        BigFlare.GotoAndPlay(0);
	        BigFlare.gameObject.SetActive(true);
	    }

	    public void AnimateCorner() {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
	    }

	    /// <summary>
	    /// Items reveal 0.2s apart, and the joker and sound phase starts after every item on the
	    /// line has revealed. Example with itemsCount 3 and itemOrder 2: reveal at 0.4s, phase
	    /// start at 0.8s, multiplier shown at 0.9s, pulse at 1.1s, final sound at 2.5s.
	    /// </summary>
	    public void Animate(int type, int jokerMultiplier, int itemOrder, int itemsCount) {
	        _tweenSequence = DOTween.Sequence();
	        _tweenSequence.target = MultiplierImage;

            float bottomTime = itemOrder*0.2f;
            float leftOrRightTime = itemsCount*0.2f + 0.2f;

            _tweenSequence.InsertCallback(bottomTime, () => {
                                                      SetIsDisabled(false);
                                                  });
            _tweenSequence.InsertCallback(bottomTime, () => {
                                                          Ramcek.SetActive(true);
                                                      });
            _tweenSequence.InsertCallback(bottomTime, () => {
                SoundManager.PlaySFX(SoundModel.Instance.Multiplay81AnimGrid);
            });

            // With no joker boost (1 or less), the sequence skips straight to the line sound at
            // leftOrRightTime.
            if (jokerMultiplier > 1) {
                _tweenSequence.InsertCallback(leftOrRightTime, () => {
                    NahradJokera(type);
                });

                leftOrRightTime += 0.1f;

                _tweenSequence.InsertCallback(leftOrRightTime, () => {
                    ZobrazMultiplier(jokerMultiplier);
                });

                _tweenSequence.InsertCallback(leftOrRightTime, () => {
                    SoundManager.PlaySFX(SoundModel.Instance.MultiplayJokerMultipleAnim);
                });

                leftOrRightTime += 0.2f;

                // The yoyo loop runs twice at 0.6s each, growing then shrinking back over 1.2s;
                // the following 1.4s step leaves a 0.2s pause before the line sound.
                _tweenSequence.Insert(leftOrRightTime, MultiplierImage.transform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.6f).SetLoops(2, LoopType.Yoyo));
                leftOrRightTime += 1.4f;

            }
            _tweenSequence.InsertCallback(leftOrRightTime, () => {
                                                        PrehrajZvuk(type, itemOrder, itemsCount);
                                                   });
	    }

	    /// <summary>
	    /// Only the last item on the line plays, so a line sounds once. Lines of 3 or 4 items pick
	    /// a sound by symbol group; other counts, and a joker type, play nothing.
	    /// </summary>
	    private void PrehrajZvuk(int type, int itemOrder, int itemsCount) {
            if (itemOrder == (itemsCount - 1)) {
                if (itemsCount == 3) {
                    if (type == (int)BaseSymbolTypes.SLIVKA || type == (int)BaseSymbolTypes.POMARANC || type == (int)BaseSymbolTypes.CERESNA || type == (int)BaseSymbolTypes.CITRON) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySlivkyPomaranceCitronCeresna3);
                    }
                    else if (type == (int)BaseSymbolTypes.MELON || type == (int)BaseSymbolTypes.HROZNO) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplayMelonHrozno3);
                    }
                    else if (type == (int)BaseSymbolTypes.SEDMA) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySedma3);
                    }
                }
                else if (itemsCount == 4) {
                    if (type == (int)BaseSymbolTypes.SLIVKA || type == (int)BaseSymbolTypes.POMARANC || type == (int)BaseSymbolTypes.CERESNA || type == (int)BaseSymbolTypes.CITRON) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySlivkyPomaranceCitronCeresna4);
                    }
                    else if (type == (int)BaseSymbolTypes.MELON || type == (int)BaseSymbolTypes.HROZNO) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplayMelonHrozno4);
                    }
                    else if (type == (int)BaseSymbolTypes.SEDMA) {
                        SoundManager.PlaySFX(SoundModel.Instance.MultiplaySedma4);
                    }
                }
            }
        }

	    /// <summary>
	    /// A value of 1 hides the badge; values other than 1, 2, 4 or 8 leave it unchanged.
	    /// </summary>
	    private void ZobrazMultiplier(int jokerMultiplier) {
            switch (jokerMultiplier) {
                case 1:
                    MultiplierImage.SetActive(false);
                    break;
                case 2:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi2XSprite;
                    break;
                case 4:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi4XSprite;
                    break;
                case 8:
                    MultiplierImage.SetActive(true);
                    MultiplierImageRenderer.sprite = Multi8XSprite;
                    break;
            }
        }

	    /// <summary>
	    /// Only a cell whose own _type is joker changes. It takes the line's symbol sprite, while
	    /// _type stays joker, so StopAnimation's SetType(_type) brings the joker sprite back.
	    /// </summary>
	    private void NahradJokera(int type) {
            if (_type == (int)BaseSymbolTypes.JOKER) {
                switch (type) {
                    case (int)BaseSymbolTypes.CERESNA:
                        ImageRenderer.sprite = CeresnaSprite;
                        break;
                    case (int)BaseSymbolTypes.CITRON:
                        ImageRenderer.sprite = CitronSprite;
                        break;
                    case (int)BaseSymbolTypes.POMARANC:
                        ImageRenderer.sprite = PomarancSprite;
                        break;
                    case (int)BaseSymbolTypes.SLIVKA:
                        ImageRenderer.sprite = SlivkaSprite;
                        break;
                    case (int)BaseSymbolTypes.HROZNO:
                        ImageRenderer.sprite = HroznoSprite;
                        break;
                    case (int)BaseSymbolTypes.MELON:
                        ImageRenderer.sprite = MelonSprite;
                        break;
                    case (int)BaseSymbolTypes.SEDMA:
                        ImageRenderer.sprite = SedmaSprite;
                        break;
                    case (int)BaseSymbolTypes.JOKER:
                        ImageRenderer.sprite = JokerSprite;
                        break;
                }
            }
        }

	    public void StopAnimation() {
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);

            // This kills the sequence mid-run, so later callbacks never fire; the scale is then
            // reset because the pulse may have stopped partway.
            DOTween.Kill(MultiplierImage);
            MultiplierImage.SetActive(false);
            MultiplierImage.transform.localScale = Vector3.one;
            Ramcek.SetActive(false);
            SetType(_type);
        }

	    /// <summary>
	    /// Fades the sprite tint over 0.1s rather than setting it at once.
	    /// </summary>
	    public void SetIsDisabled(bool isDisabled) {
            if (isDisabled) {
                ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
            } else {
                ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
            }
        }
	}
}
