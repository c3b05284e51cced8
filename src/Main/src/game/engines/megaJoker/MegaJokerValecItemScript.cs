/*
 * Drives one reel cell. SetType shows the sprite that matches a symbol id. On a win, Animate
 * builds a DOTween sequence that un-dims the cell, shows its frame, plays a sound for the last
 * cell of the line, and turns on a shine for Wild or Scatter. The sequence also pulses the cell's
 * scale and hides the shine when it finishes. StopAnimation undoes all of this: it hides the
 * flares and shine, kills the sequence through its Image target, resets the scale, hides the frame
 * and reapplies the sprite.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.megaJoker {
    [System.Serializable]
    public class MegaJokerValecItemScript : MonoBehaviour, IValecItemScript {

        public Sprite Symbol1Sprite;
        public Sprite Symbol2Sprite;
        public Sprite Symbol3Sprite;
        public Sprite Symbol4Sprite;
        public Sprite Symbol5Sprite;
        public Sprite Symbol6Sprite;
        public Sprite Symbol7Sprite;
        public Sprite Symbol8Sprite;
        public Sprite Symbol9Sprite;
        public Sprite Symbol10Sprite;
        public Sprite SymbolWildSprite;
        public Sprite SymbolScatterSprite;

        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek; //zelena ramcek v ktorom je sloto
        /// <summary>
        /// Auto-kill is switched off, so the sequence object outlives its completion; setting its
        /// target to Image is what lets StopAnimation kill it with DOTween.Kill(Image).
        /// </summary>
        private Sequence _tweenSequence;

        public GameObject ShineAnimation;

        // Big Bonus - multiple hits effect
        public SpriteSheet BigFlare;

        // Corner flare - one hit
        public SpriteSheet CornerFlare;

        //properties

        public int _type { get; set; }
        /// <summary>
        /// Changed through SetIsStatic, which also moves the renderer's sorting order.
        /// </summary>
        public bool _isStatic { get; set; }
        public GameObject Item { get; set; }

        void Awake() {
            Item = gameObject;
            _isStatic = false;
        }

        void Start() {
            ShineAnimation.SetActive( false );
        }

        public void SetIsStatic( bool isStatic ) {
            _isStatic = isStatic;
            // A static cell draws at order 6, above the non-static cells at order 5 in the same
            // sorting layer.
            this.ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }

        /// <summary>
        /// Ids 1..12 pick the matching serialized sprite, in the same order as MegaJokerSymbols.
        /// Any other id sets the sprite to null, so the cell shows nothing while _type still keeps
        /// that id.
        /// </summary>
        public void SetType( int type, params object[] initParams ) {
            _type = type;

            switch( type ) {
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
                    ImageRenderer.sprite = Symbol9Sprite;
                    break;
                case 10:
                    ImageRenderer.sprite = Symbol10Sprite;
                    break;
                case 11:
                    ImageRenderer.sprite = SymbolWildSprite;
                    break;
                case 12:
                    ImageRenderer.sprite = SymbolScatterSprite;
                    break;
                default:
                    ImageRenderer.sprite = null;
                    break;
            }
        }

        /// <summary>
        /// Only turns the frame object on or off.
        /// </summary>
        private void ShowRamcek( bool show, Color lineColor ) {
            Ramcek.SetActive( show );
        }

        public void AnimateBigFlare() {
            // Rewinds to frame 0 before activating, so each call replays the flare from its start.
            BigFlare.GotoAndPlay( 0 );
            BigFlare.gameObject.SetActive( true );
        }

        public void AnimateCorner() {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive( true );
        }
        
        /// <summary>
        /// All four callbacks are inserted at time 0, so they fire together as soon as the sequence
        /// starts.
        /// </summary>
        public void Animate( int type, int itemOrder, int itemsCount, Color lineColor, int lineNumber ) {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill( false );

            float time = 0;

            _tweenSequence.InsertCallback( time, () => {
                SetIsDisabled( false );
            } );

            _tweenSequence.InsertCallback( time, () => {
                ShowRamcek( true, lineColor );
            } );

            _tweenSequence.InsertCallback( time, () => {
                PrehrajZvuk( type, itemOrder, itemsCount, lineNumber );
            } );

            _tweenSequence.InsertCallback( time, () => {
                ShowSpecialEffect( type );
            } );

            float animationAppearingTime = 0.5f;

            // Wild and scatter has different scaling when activated
            Vector3 activeScale;

            // Tests the stored _type, not the type parameter, so the scale follows the last
            // SetType call.
            if(_type == MegaJokerSymbols.Wild || _type == MegaJokerSymbols.Scatter ) {
                activeScale = Vector3.one;
            } else {
                activeScale = new Vector3( 1.2f, 1.2f, 1 );
            }

            // With the 0.5 s appearing time, each yoyo leg takes 0.25 s. A regular symbol grows to
            // 1.2 and returns within 0.5 s; Wild or Scatter targets scale 1, so a cell already at
            // 1 does not grow and the shine stands in for the pulse.
            _tweenSequence.Insert( time, Image.transform.DOScale( activeScale, animationAppearingTime / 2f ).SetLoops( 2, LoopType.Yoyo ) );

            time += animationAppearingTime;

            // The shine turned on by ShowSpecialEffect stays visible until the pulse ends.
            _tweenSequence.OnComplete( SequenceComplete );
        }

        private void SequenceComplete() {
            ShineAnimation.SetActive( false );
        }

        private void PrehrajZvuk( int type, int itemOrder, int itemsCount, int lineNumber ) {

            // Only the last cell of a line plays a sound, so a line of 5 cells sounds once, at
            // itemOrder 4. Scatter gets its own sound; other symbols pick a chime by lineNumber
            // 0..19, and any other line number (for example -1 or 20) falls back to the first
            // chime.
            if( itemOrder == itemsCount - 1 ) {//ak je to posledny itemChar, tak prehravame zvuk

                if( type == MegaJokerSymbols.Scatter ) {
                    SoundManager.PlaySFX( SoundModel.Instance.LuckyLuckScattre );
                } else {
                    //cinky, translacia je nizsia pretoze samotny item je cinkac
// @formatter:off
					switch ( lineNumber ) {
                        case 0:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1); break;
                        case 1:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink2); break;
                        case 2:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink3); break;
                        case 3:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink4); break;
                        case 4:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink5); break;
                        case 5:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink6); break;
                        case 6:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink7); break;
                        case 7:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink8); break;
                        case 8:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink9); break;
                        case 9:  SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink10); break;
                        case 10: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink11); break;
                        case 11: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink12); break;
                        case 12: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink13); break;
                        case 13: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink14); break;
                        case 14: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink15); break;
                        case 15: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink16); break;
                        case 16: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink17); break;
                        case 17: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink18); break;
                        case 18: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink19); break;
                        case 19: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink20); break;
                        default: SoundManager.PlaySFX(SoundModel.Instance.LuckyLuckWinCink1); break;
                    }
// @formatter:on
                }
            }
        }

        private void ShowSpecialEffect( int type ) {
            // Wild and scatter has special animation - when appearing
            if( _type == MegaJokerSymbols.Wild || _type == MegaJokerSymbols.Scatter ) {
                ShineAnimation.SetActive( true );
            }
        }

        public void SetIsDisabled( bool isDisabled ) {
            if( isDisabled ) {
                // Fades over 0.1 s instead of switching the colour at once.
                ImageRenderer.DOColor( ColorDef.COLOR_DISABLED, 0.1f );
            } else {
                ImageRenderer.DOColor( ColorDef.COLOR_WHITE, 0.1f );
            }  
        }

        public void StopAnimation() {
            BigFlare.gameObject.SetActive( false );
            CornerFlare.gameObject.SetActive( false );
            ShineAnimation.SetActive( false );
            // Kills the sequence whose target was set to Image, which also stops its scale tween
            // partway; the next line then resets the scale.
            DOTween.Kill( Image );
            Image.transform.localScale = Vector3.one;
            ShowRamcek( false, Color.white );
            // Reapplies the sprite for the current type.
            SetType( _type );
        }

        void OnDisable() {
        }

        void OnEnable() {
        }
    }
}
