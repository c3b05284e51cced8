/*
 * Runs one reel cell of the tiger slot: it shows the sprite for a TigersSymbols id and plays the
 * win highlight for that cell. SetType swaps the sprite and, for the three tiger ids only, turns
 * on a matching background. Animate builds a sequence targeted at Image that restores the cell's
 * colour and shows a shine for 1.8 s. StopAnimation kills the tweens targeted at Image, hides
 * every effect and reapplies the stored _type. _type is the state these calls share.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using DG.Tweening;
using strange.extensions.signal.impl;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.screens.components;
using Assets.External_Assets.DORDELIX;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.screens;
using Assets.External_Assets.Utils.log;
using Assets.Main.src.game.components.simulator;

namespace Assets.Main.src.game.engines.tigers
{
    [Serializable]
    public class TigersValecItemScript : MonoBehaviour, IValecItemScript
    {     
        public Sprite Symbol1Sprite; 
        public Sprite Symbol2Sprite; 
        public Sprite Symbol3Sprite; 
        public Sprite Symbol4Sprite; 
        public Sprite Symbol5Sprite; 
        public Sprite Symbol6Sprite; 
        public Sprite Symbol7Sprite; 
        public Sprite Symbol8Sprite; 
        public Sprite WildSprite; 
        public Sprite BonusSprite; 
        public Sprite Tiger1Sprite; 
        public Sprite Tiger2Sprite; 
        public Sprite Tiger3Sprite; 

        /// <summary>
        /// Backgrounds for Tiger1, Tiger2 and Tiger3 in that order; all other ids hide TigerBg.
        /// </summary>
        public Sprite TigerBg1;
        public Sprite TigerBg2;
        public Sprite TigerBg3;

        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek;
        public SpriteRenderer TigerBg;

        public int _type { get; set; } 
        public bool _isStatic { get; set; }
        public GameObject Item { get; set; }

        private Sequence _tweenSequence;

        public GameObject ShineAnimation; 
        public GameObject ShineTigerAnimation; 
        /// <summary>
        /// Shown for 0.6 s whenever SetType receives any extra parameter.
        /// </summary>
        public GameObject ShineShinyWild; 

        public SpriteSheet BigFlare;
        public SpriteSheet CornerFlare;

        private void Awake()
        {
            // Item points at this cell's own GameObject, and a cell starts out non-static.
            Item = gameObject;
            _isStatic = false;
        }

        private void Start()
        {
            ShineAnimation.SetActive(false);
            ShineTigerAnimation.SetActive(false);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // A static cell draws with sorting order 6 and a non-static one with 5, so a static
            // symbol draws above the others in the same sorting layer.
            ImageRenderer.sortingOrder = _isStatic ? 6 : 5;
        }

        public void SetType(int type, params object [] initParams)
        {
            // An unknown id clears the sprite and leaves TigerBg untouched.
            _type = type;

            switch (type)
            { 
                case TigersSymbols.Symbol1: 
                    ImageRenderer.sprite = Symbol1Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol2: 
                    ImageRenderer.sprite = Symbol2Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol3: 
                    ImageRenderer.sprite = Symbol3Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol4: 
                    ImageRenderer.sprite = Symbol4Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol5: 
                    ImageRenderer.sprite = Symbol5Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol6: 
                    ImageRenderer.sprite = Symbol6Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol7: 
                    ImageRenderer.sprite = Symbol7Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Symbol8: 
                    ImageRenderer.sprite = Symbol8Sprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Wild: 
                    ImageRenderer.sprite = WildSprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                case TigersSymbols.Bonus: 
                    ImageRenderer.sprite = BonusSprite;
                    TigerBg.gameObject.SetActive(false);
                    break;
                // Each tiger id also enables TigerBg with its matching background. Tiger3 sets the
                // sprite before enabling it and the others after, with the same end state.
                case TigersSymbols.Tiger1: 
                    ImageRenderer.sprite = Tiger1Sprite;
                    TigerBg.gameObject.SetActive(true);
                    TigerBg.sprite = TigerBg1;
                    break;
                case TigersSymbols.Tiger2: 
                    ImageRenderer.sprite = Tiger2Sprite;
                    TigerBg.gameObject.SetActive(true);
                    TigerBg.sprite = TigerBg2;
                    break;
                case TigersSymbols.Tiger3: 
                    ImageRenderer.sprite = Tiger3Sprite;
                    TigerBg.sprite = TigerBg3;
                    TigerBg.gameObject.SetActive(true);
                    break;
                default :
                    ImageRenderer.sprite = null;
                    break;
            }

            // Any non-empty initParams, whatever it holds, flashes ShineShinyWild for 0.6 s. A
            // null or empty array leaves the flash as it is, which is why StopAnimation can
            // reapply the type without a flash.
            if (initParams != null && initParams.Length > 0)
            {
                    ShineShinyWild.SetActive(true);

                        Sequence sequence = DOTween.Sequence();
                        sequence.SetId("LevelEngineTweensId");
                        sequence.InsertCallback(0.6f, delegate() {
                            ShineShinyWild.SetActive(false);
                        });
                    

            }
        }

        private void ShowRamcek(bool show, Color lineColor)
        {
            Ramcek.SetActive(show);
        } 

        public void AnimateBigFlare()
        {
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineNumber)
        {
            // Auto-kill is off, so the sequence stays alive after it plays until StopAnimation
            // kills it through its Image target.
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            _tweenSequence.SetAutoKill(false);

            float timeStart = 0.0f;
            _tweenSequence.InsertCallback(timeStart, delegate()
                {
                    SetIsDisabled(false);
                });

            float symbolDelay = 1.8f;

            // Example for a Tiger2 cell: its sorting order goes up by one, it scales to 1.35 over
            // 0.6 s and back over another 0.6 s, and its order goes down again in OnComplete after
            // those 1.2 s. The shine shows at time 0 and is hidden at 1.8 s.
            switch (_type)
            {
                case TigersSymbols.Tiger1: 
                    ImageRenderer.sortingOrder++;
                    ImageRenderer.transform.DOScale(1.35f,0.6f).SetLoops(2,LoopType.Yoyo).SetEase(Ease.OutSine).OnComplete(delegate() { ImageRenderer.sortingOrder--; });
                    // The shine colour is set on the animator before the callback shows the shine.
                    // The three tiger cases differ only in this colour.
                    ShineTigerAnimation.GetComponent<DynamicMaterialAnimator>()._ColorShiny = new Color(0.28f,1.0f,0.9f,1.0f);
                    _tweenSequence.InsertCallback(timeStart, delegate() { ShineTigerAnimation.SetActive(true); });
                    break;
                case TigersSymbols.Tiger2: 
                    ImageRenderer.sortingOrder++;
                    ImageRenderer.transform.DOScale(1.35f,0.6f).SetLoops(2,LoopType.Yoyo).SetEase(Ease.OutSine).OnComplete(delegate() { ImageRenderer.sortingOrder--; });
                    ShineTigerAnimation.GetComponent<DynamicMaterialAnimator>()._ColorShiny = new Color(0.35f,1.0f,0.35f,1.0f);
                    _tweenSequence.InsertCallback(timeStart, delegate() { ShineTigerAnimation.SetActive(true); });
                    break;
                case TigersSymbols.Tiger3: 
                    ImageRenderer.sortingOrder++;
                    ImageRenderer.transform.DOScale(1.35f,0.6f).SetLoops(2,LoopType.Yoyo).SetEase(Ease.OutSine).OnComplete(delegate() { ImageRenderer.sortingOrder--; });
                    ShineTigerAnimation.GetComponent<DynamicMaterialAnimator>()._ColorShiny = new Color(1.0f,0.91f,0.15f,1.0f);
                    _tweenSequence.InsertCallback(timeStart, delegate() { ShineTigerAnimation.SetActive(true); });
                    break;
                // Every non-tiger id, Wild and Bonus included, gets the plain shine and no
                // scaling.
                default: _tweenSequence.InsertCallback(timeStart, delegate() { ShineAnimation.SetActive(true); }); break;
            }

            // This schedules SequenceComplete 1.8 s after the start.
            timeStart += symbolDelay;

            _tweenSequence.InsertCallback(timeStart, SequenceComplete);
        }

        private void SequenceComplete()
        {
            ShineAnimation.SetActive(false);
            ShineTigerAnimation.SetActive(false);
        }

        /// <summary>
        /// Dims or restores both the symbol and TigerBg over 0.1 s. Animate calls this with false,
        /// so a dimmed cell is restored when its win plays.
        /// </summary>
        public void SetIsDisabled(bool isDisabled)
        {
            if (isDisabled)
            {
                ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
                TigerBg.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
            }
            else
            {
                ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
                TigerBg.DOColor(ColorDef.COLOR_WHITE, 0.1f);
            }
        }

        public void StopAnimation()
        {
            // Resets the cell after a highlight. It hides all four effects, kills the sequences
            // targeted at Image, sets its scale back to 1 and hides the frame. It then calls
            // SetType with the stored _type and no params, so the sprite comes back without the
            // wild flash.
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);
            ShineAnimation.SetActive(false);
            ShineTigerAnimation.SetActive(false);

            DOTween.Kill(Image, false);
            Image.transform.localScale = Vector3.one;
            ShowRamcek(false, Color.white);
            SetType(_type);
        }

        void OnDisable()
        {
            
        }

        private void OnEnable()
        {
            
        }

    }
}
