/*
 * Runs the basket-picking bonus inside the MegaJoker level. The caller's parameter fixes which
 * symbol wins, while the number of picks and the symbol order are random. Clicks and the end
 * reveal read one shared queue of symbols from its front, and each clicked symbol goes to its
 * fruit container. When the pick count is reached, the remaining baskets open, the winning
 * container is framed, and a result panel counts up its credits. Afterwards the popup destroys its
 * screenshot, closes all popups and passes the credits to the MegaJoker engine, and in auto test
 * mode the reveal starts without clicks.
 */
using System.Collections.Generic;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using Assets.Main.src.game.components.simulator;
using Assets.Main.src.game.engines.megaJoker;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.miniGames.kosiky {
    public class MiniGameMegaJokerPopupView : ScreenView {

        public GameObject Panel;

        /// <summary>
        /// Number of picks that ends the round, set to 3 to 11 by Init. TryCountCurrent counts the
        /// picks made since Init.
        /// </summary>
        private int TryCountWin;
        private int TryCountCurrent;
        /// <summary>
        /// Set by PrepareWinSymbol from the Init parameter. It selects FruitContainers[WinSymbol -
        /// 1] for the frame and the paid credits.
        /// </summary>
        private int WinSymbol;
        /// <summary>
        /// Queue consumed from its front, first by clicks and then by the reveal.
        /// </summary>
        public List<int> AllSymbolsList;
        private bool _isWin;
        public Sprite FruitSprite1;
        public Sprite FruitSprite2;
        public Sprite FruitSprite3;
        public Sprite FruitSprite4;
        public Sprite FruitSprite5;

        /// <summary>
        /// Matched by index with FruitsList: the fruit at index i appears where basket i fades out.
        /// </summary>
        public List<Button> BasketList = new List<Button>();
        public List<Image> FruitsList = new List<Image>();

        public List<FruitContainerScript> FruitContainers = new List<FruitContainerScript>();

        public Image BgImage;
        public GameObject PanelEnd;
        public Text WinCreditText;

        protected override void Start() {
            base.Start();
            WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
        }

        /// <summary>
        /// Screenshot sprite behind the result panel. ShowFinalWinWindowComplete destroys its
        /// texture and sprite.
        /// </summary>
        private void RenderBackground() {
            if (BgImage != null) {
                BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
                if (m_ShaderedMaterial == null) {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                BgImage.material = m_ShaderedMaterial;
            }
        }

        private void BasketClick(Button button) {
            // Blocks clicks after the last pick, and in auto test mode once FadeInComplete sets
            // _isWin.
            if (_isWin) {
                return;
            }
            SoundManager.PlaySFX(SoundModel.Instance.MinigameMegaJokerKosikTap);
            TryCountCurrent += 1;
            button.onClick.RemoveAllListeners();
            button.interactable = false;
            button.gameObject.GetComponent<Image>().DOFade(0f, 0.4f).OnComplete(() => {
                button.gameObject.SetActive(false);
            });
            // Symbol n goes to FruitContainers[n - 1]. PrepareSymbolList puts the third win symbol
            // at the last pick.
            FruitContainers[AllSymbolsList[0] - 1].AddFruit(button.transform.position);
            AllSymbolsList.RemoveAt(0);

            if (TryCountCurrent >= TryCountWin) {
                _isWin = true;
            }

            if (_isWin) {
                this.ShowFinalAnimation();
            }
        }

        private void ShowFinalAnimation() {
            Sequence sequence = DOTween.Sequence();
            // Closed baskets open 0.1 s apart, starting at 1.1 s. The frame appears 0.5 s after
            // the last one, and the result window 3.5 s after the frame.
            float index = 1f;
            for (int i = 0; i < BasketList.Count; i++) {
                Button button = BasketList[i];
                if (button.interactable) {
                    button.interactable = false;
                    index += 0.1f;
                    button.onClick.RemoveAllListeners();
                    sequence.Insert(index, button.gameObject.GetComponent<Image>().DOFade(0f, 0.4f).OnComplete(() => {
                        button.gameObject.SetActive(false);
                    }));

                    sequence.InsertCallback(index, () => {
                        SoundManager.PlaySFX(SoundModel.Instance.TigersWildSwitch);
                    });

                    Image fruit = FruitsList[i];
                    SetFruitTextureByType(fruit, AllSymbolsList[0]);
                    AllSymbolsList.RemoveAt(0);
                    fruit.gameObject.SetActive(true);
                    // Near-instant fade to transparent, so the fade-in at index starts from
                    // invisible.
                    fruit.DOFade(0f, 0.001f);
                    sequence.Insert(index, fruit.DOFade(1f, 0.4f));
                }
            }

            index += 0.5f;
            sequence.InsertCallback(index, () => {
                FruitContainers[WinSymbol - 1].Ramcek.gameObject.SetActive(true);
            });
            sequence.InsertCallback(index, () => {
                SoundManager.PlaySFX(SoundModel.Instance.MinigameMegaJokerFruitWin);
            });

            index += 3.5f;
            sequence.InsertCallback(index, () => {
                ShowFinalWinWindow(FruitContainers[WinSymbol - 1].WinCredits);
            });
        }

        public void ShowFinalWinWindow(long winCredit) {
            WinCreditText.text = string.Empty;

            RenderBackground();
            BgImage.gameObject.SetActive(true);

            PanelEnd.SetActive(true);

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            PanelEnd.transform.position = new Vector3(0, 0, 0);
            PanelEnd.transform.localScale = new Vector3(0, 0, 0);

            Sequence sequence = DOTween.Sequence();
            // Tags the sequence so DOTween calls that target this id, such as kill or pause by id,
            // also reach it.
            sequence.SetId<Sequence>("LevelEngineTweensId");

            sequence.Insert(0, PanelEnd.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack));
            sequence.InsertCallback(0.5f, () => {
                SetFinalWinCredit(winCredit);
            });
            // At 3 s the completion step hands the credits to the engine and closes the popups.
            sequence.InsertCallback(3f, ShowFinalWinWindowComplete);
        }

        private void SetFinalWinCredit(long winCredit) {
            // Zeroing first gives the animated number a fresh starting value each time the panel
            // is shown.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1.0f, 0.0f);
        }

        /// <summary>
        /// LevelEngine.Instance must be a MegaJokerEngine, or the cast throws InvalidCastException.
        /// The credits passed on come from the win container, not from the animated text.
        /// </summary>
        private void ShowFinalWinWindowComplete() {

            if (this.BgImage != null && this.BgImage.sprite != null) {
                GameObject.Destroy(this.BgImage.sprite.texture);
                GameObject.Destroy(this.BgImage.sprite);
            }
            ScreenHolder.Instance.CloseAllPopups();
            ((MegaJokerEngine)LevelEngine.Instance).ShowFeatureGameComplete(this.FruitContainers[WinSymbol - 1].WinCredits);
        }

        /// <summary>
        /// Symbols 1 to 5 map onto the five sprites. Any other value leaves the image with no
        /// sprite.
        /// </summary>
        private void SetFruitTextureByType(Image fruit, int type) {
            switch (type) {
                case 1:
                fruit.sprite = FruitSprite1;
                break;
                case 2:
                fruit.sprite = FruitSprite2;
                break;
                case 3:
                fruit.sprite = FruitSprite3;
                break;
                case 4:
                fruit.sprite = FruitSprite4;
                break;
                case 5:
                fruit.sprite = FruitSprite5;
                break;
                default:
                fruit.sprite = null;
                break;
            }
        }

        /// <summary>
        /// WinSymbol and TryCountWin are set before PrepareSymbolList, which reads both. The level
        /// engine, not this popup, decides the time scale.
        /// </summary>
        public override void Init(params object[] initParams) {
            ((MegaJokerEngine)LevelEngine.Instance).RefreshTimeScale(false);

            this.PrepareWinSymbol(initParams);
            this._isWin = false;
            // Integer Random.Range excludes 12, so a round takes 3 to 11 picks.
            this.TryCountWin = Random.Range(3, 12);
            this.TryCountCurrent = 0;
            this.PrepareBaskets();
            this.PrepareSymbolList();
            this.InitFruitContainers();
            this.BgImage.gameObject.SetActive(false);
            this.PanelEnd.SetActive(false);
        }

        private void PrepareBaskets() {

            for (int i = 0; i < BasketList.Count; i++) {
                var button = BasketList[i];
                button.interactable = true;
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => { this.BasketClick(button); });
                button.gameObject.GetComponent<Image>().DOFade(1f, 0.01f).OnComplete(() => {
                    button.gameObject.SetActive(true);
                });

                var fruit = FruitsList[i];
                fruit.gameObject.SetActive(false);
            }
        }

        private void InitFruitContainers() {
            // Prizes scale from the current level engine's _bet, or from 10 when no level is
            // loaded. With _bet 5 the containers get 50, 100, 150, 200 and 250.
            long betAmountValue = 10;
            if (LevelScreenView.Instance._currentLevel != null) {
                betAmountValue = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._bet;
            }

            FruitContainers[0].Init(betAmountValue * 10);
            FruitContainers[1].Init(betAmountValue * 20);
            FruitContainers[2].Init(betAmountValue * 30);
            FruitContainers[3].Init(betAmountValue * 40);
            FruitContainers[4].Init(betAmountValue * 50);
        }

        /// <summary>
        /// If given, initParams[0] must be a boxed float, because the cast unboxes it. Values 10,
        /// 20, 30, 40 and 50 pick symbols 1 to 5, while any other value, or no parameter, picks
        /// symbol 1. Container n is initialised with the bet times 10n, so a parameter of 30 pays
        /// the container set to bet × 30.
        /// </summary>
        private void PrepareWinSymbol(params object[] initParams) {
            int bet = 10;
            if (initParams != null && initParams.Length > 0) {
                bet = (int)((float)initParams[0]);
            }

            switch (bet) {
                case 10:
                this.WinSymbol = 1;
                break;
                case 20:
                this.WinSymbol = 2;
                break;
                case 30:
                this.WinSymbol = 3;
                break;
                case 40:
                this.WinSymbol = 4;
                break;
                case 50:
                this.WinSymbol = 5;
                break;
                default:
                this.WinSymbol = 1;
                break;
            }
        }

        /// <summary>
        /// The first TryCountWin entries are what the picks reveal: shuffled losing symbols, each
        /// at most twice, then two win symbols shuffled among them and the third placed last. The
        /// leftover stock follows for the reveal.
        /// </summary>
        private void PrepareSymbolList() {
            this.AllSymbolsList = new List<int>();
            for (int i = 1; i < 6; i++) {
                if (i == WinSymbol) {
                    continue; 
                }
                AllSymbolsList.Add(i);
                AllSymbolsList.Add(i);
            }

            AllSymbolsList.ShuffleList();
            // TryCountWin is at most 11, so at most 8 losing entries are taken, which is the whole
            // pool.
            AllSymbolsList = AllSymbolsList.GetRange(0, TryCountWin - 3);

            AllSymbolsList.Add(WinSymbol);
            AllSymbolsList.Add(WinSymbol);
            AllSymbolsList.ShuffleList();

            AllSymbolsList.Add(WinSymbol);

            // The stock has seven 1s, six 2s, five 3s, four 4s and three 5s. Each Remove below
            // therefore finds a match, and the queue ends with 25 entries.
            var fillUpFruits = new List<int>() {
                1,1,1,1,
                1,1,1,2,
                2,2,2,2,
                2,3,3,3,
                3,3,4,4,
                4,4,5,5,
                5
            };
            foreach (var fruit in AllSymbolsList) {
                fillUpFruits.Remove(fruit);
            }
            fillUpFruits.ShuffleList();
            AllSymbolsList.AddRange(fillUpFruits);
        }

        /// <summary>
        /// Slides the panel down from 800 units above its rest position over 0.4 s.
        /// </summary>
        public override void FadeIn() {
            ((MegaJokerEngine)LevelEngine.Instance).RefreshTimeScale(false);
            this.Panel.transform.localPosition = new Vector3(0, 800, 0);
            this.Panel.transform.DOLocalMoveY(0, 0.4f, false).SetEase(Ease.Linear).OnComplete(this.FadeInComplete);
        }

        private void FadeInComplete() {
            // In auto test mode, _isWin blocks clicks and the reveal starts 2 s after the panel
            // lands. Every basket still closed then opens, taking the queue from its current
            // front.
            if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE) {
                _isWin = true;
                CallBackManager.Instance.AddCallBack(2f, ShowFinalAnimation);
            }
        }
    }
}
