/*
 * One reel cell. SetType picks the sprite for a ChipRunnerSymbols code, and SetIsStatic moves the
 * sprite's sorting layer. During a win, Animate removes the greyscale, shows the Ramcek border and
 * plays a group sound, while the flare methods show sprite-sheet effects. StopAnimation hides the
 * flares and border and kills tweens targeting Image, which is the target Animate gives its
 * sequence.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerValecItemScript : MonoBehaviour, IValecItemScript
    {
        public Sprite CeresnaSprite;
        public Sprite SlivkaSprite;
        public Sprite HruskaSprite;
        public Sprite ZvonecSprite;
        public Sprite MelonSprite;
        public Sprite BarSprite;
        public Sprite SedmaSprite;
        public Sprite BlueChipSprite;
        public Sprite RedChipSprite;

        public SpriteRenderer ImageRenderer;
        public GameObject Image;
        public GameObject Ramcek;

        private Sequence _tweenSequence;

        /// <summary>
        /// Holds whatever code was last passed to SetType, even one that matched no sprite.
        /// </summary>
        public int _type { get; set; }
        public bool _isStatic { get; set; }

        public GameObject Item { get; set; }

        public DynamicMaterial GrayScaleEffect;
        public SpriteSheet BigFlare;
        public SpriteSheet CornerFlare;

        void Awake()
        {
            this.Item = this.gameObject;
            this._isStatic = false;
        }

        void Start()
        {
            GrayScaleEffect.SetGrey(0);
        }

        public void SetIsStatic(bool isStatic)
        {
            _isStatic = isStatic;
            // Static cells draw at order 7, above moving cells at 5.
            ImageRenderer.sortingOrder = _isStatic ? 7 : 5;
        }

        public void SetType(int type, params object[] initParams)
        {
            _type = type;

            // An unmatched code leaves the previous sprite shown.
            switch (type)
            {
                case ChipRunnerSymbols.Ceresna:
                    ImageRenderer.sprite = CeresnaSprite;
                    break;
                case ChipRunnerSymbols.Slivka:
                    ImageRenderer.sprite = SlivkaSprite;
                    break;
                case ChipRunnerSymbols.Hruska:
                    ImageRenderer.sprite = HruskaSprite;
                    break;
                case ChipRunnerSymbols.Melon:
                    ImageRenderer.sprite = MelonSprite;
                    break;
                case ChipRunnerSymbols.Zvonec:
                    ImageRenderer.sprite = ZvonecSprite;
                    break;
                case ChipRunnerSymbols.Bar:
                    ImageRenderer.sprite = BarSprite;
                    break;
                case ChipRunnerSymbols.Sedma:
                    ImageRenderer.sprite = SedmaSprite;
                    break;
                case ChipRunnerSymbols.BlueChip:
                    ImageRenderer.sprite = BlueChipSprite;
                    break;
                case ChipRunnerSymbols.RedChip:
                    ImageRenderer.sprite = RedChipSprite;
                    break;
            }
        }

        public void AnimateBigFlare()
        {
            // Rewinds to frame 0 before showing, so each call replays the flare from the start.
            BigFlare.GotoAndPlay(0);
            BigFlare.gameObject.SetActive(true);
        }

        public void AnimateCorner()
        {
            CornerFlare.GotoAndPlayRandom();
            CornerFlare.gameObject.SetActive(true);
        }

        public void Animate(int type, int itemOrder, int itemsCount)
        {
            _tweenSequence = DOTween.Sequence();
            _tweenSequence.target = Image;
            // Targeting Image lets StopAnimation remove this sequence through DOTween.Kill(Image);
            // without auto-kill it survives completion until then. Each call creates a new
            // sequence, and all three callbacks fire at time 0.
            _tweenSequence.SetAutoKill(false);

            var insertTime = 0f;

            _tweenSequence.InsertCallback(insertTime, () => SetIsDisabled(false));

            _tweenSequence.InsertCallback(insertTime, () =>
            {
                // Addds border around the chip
                Ramcek.SetActive(true);
            });

            _tweenSequence.InsertCallback(insertTime, () =>
            {
                PrehrajZvuk(type, itemOrder, itemsCount);
            });
        }

        private void PrehrajZvuk(int type, int itemOrder, int itemsCount)
        {
            // zvuk len na poslednom policku...
            if (itemOrder == itemsCount - 1)
            {
                // Symbols come in pairs that share one clip, and Sedma has its own. Example: with
                // itemsCount 3, only itemOrder 2 plays, so a line sounds once; codes outside 1..9
                // play nothing.
                if (type == ChipRunnerSymbols.Ceresna || type == ChipRunnerSymbols.Slivka)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceCeresneSlivky3);
                }
                else if (type == ChipRunnerSymbols.Zvonec || type == ChipRunnerSymbols.Hruska)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceZvonceHrusky3);
                }
                else if (type == ChipRunnerSymbols.Melon || type == ChipRunnerSymbols.Bar)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceMelonyBary3);
                }
                else if (type == ChipRunnerSymbols.Sedma)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceSedma3);
                }
                else if (type == ChipRunnerSymbols.BlueChip || type == ChipRunnerSymbols.RedChip)
                {
                    SoundManager.PlaySFX(SoundModel.Instance.ChipChanceChips3);
                }
            }
        }

        public void StopAnimation()
        {
            BigFlare.gameObject.SetActive(false);
            CornerFlare.gameObject.SetActive(false);
            // Also removes the sequence from Animate, since its target is Image. Greyscale is left
            // as it is.
            DOTween.Kill(Image);

            Ramcek.SetActive(false);
        }

        public void SetIsDisabled(bool isDisabled)
        {
            // A grey value of 1 shows the cell in greyscale and 0 in normal colour; Start and
            // Animate both set 0.
            if(isDisabled)
            {
                GrayScaleEffect.SetGrey(1);
            }
            else
            {
                GrayScaleEffect.SetGrey(0);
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
