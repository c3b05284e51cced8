/*
 * Runs a basket-picking mini game in a popup. Init takes a bet, picks a weighted random win symbol
 * and a random number of picks, then builds one queue of fruit symbols. Both the clicks and the
 * closing reveal read that queue from its front. Each basket click sends the next queued symbol to
 * the matching fruit container. Once the pick count is reached, the untouched baskets open in a
 * timed DOTween sequence, the winning container is framed, and a result panel counts up that
 * container's credits. Close and play again stay disabled until the panel finishes, and play again
 * reruns Init with the stored bet.
 */
using System.Collections.Generic;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.miniGames.kosiky {
    public class MiniGameKosikyPopupView : ScreenView {

        public GameObject Panel;

        /// <summary>
        /// Number of clicks that ends the round, drawn in Init as 3 to 11. TryCountCurrent counts
        /// the clicks made since Init reset it.
        /// </summary>
        private int TryCountWin;
        private int TryCountCurrent;
        /// <summary>
        /// Symbol 1 to 5 that wins the round. FruitContainers[WinSymbol - 1] supplies both the
        /// frame and the credits shown at the end.
        /// </summary>
        private int WinSymbol;
        /// <summary>
        /// Queue built by PrepareSymbolList. Clicks and the reveal each take and remove its first
        /// entry, so its order decides which basket shows which fruit.
        /// </summary>
        public List<int> AllSymbolsList;
        private bool _isWin;
        public Sprite FruitSprite1;
        public Sprite FruitSprite2;
        public Sprite FruitSprite3;
        public Sprite FruitSprite4;
        public Sprite FruitSprite5;

        /// <summary>
        /// BasketList and FruitsList are matched by index: the fruit image at index i appears where
        /// basket i fades out in ShowFinalAnimation.
        /// </summary>
        public List<Button> BasketList = new List<Button>();
        public List<Image> FruitsList = new List<Image>();

        /// <summary>
        /// Indexed by symbol minus one. InitFruitContainers expects at least five entries.
        /// </summary>
        public List<FruitContainerScript> FruitContainers = new List<FruitContainerScript>();

        public Image BgImage;
        public GameObject PanelEnd;
        public Text WinCreditText;

        /// <summary>
        /// Bet from the last Init, kept so play again restarts with the same stake.
        /// </summary>
        private int _bet;

        public Button CloseButton;
        public Button PlayAgainButton;
        public Text PlayAgainButtonCurrencyText;
        public AlignFormater PlayAgainButtonFormater;

        /// <summary>
        /// These listeners are added once. Basket listeners are instead reset on every Init,
        /// because clicks remove them.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            CloseButton.onClick.AddListener(CloseButtonClick);
            PlayAgainButton.onClick.AddListener(PlayAgainButtonClick);
        }

        protected override void Start() {
            base.Start();
            WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
        }

        /// <summary>
        /// Captures the screen as the sprite behind the result panel. The material is fetched from
        /// SharedMST only when m_ShaderedMaterial is still null. CloseButtonClick destroys the
        /// texture made here.
        /// </summary>
        private void RenderBackground2() {
            if (BgImage != null) {
                BgImage.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);
                if (m_ShaderedMaterial == null) {
                    m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
                }
                BgImage.material = m_ShaderedMaterial;
            }
        }

        private void BasketClick(Button button) {
            // Clicks after the last pick are ignored, for example during the reveal animation.
            if (_isWin) {
                return;
            }
            SoundManager.PlaySFX(SoundModel.Instance.MinigameMegaJokerKosikTap);
            TryCountCurrent += 1;
            // Removing the listener and disabling the button stop a basket from being picked
            // twice. ShowFinalAnimation also uses interactable to find the baskets still closed.
            button.onClick.RemoveAllListeners();
            button.interactable = false;
            button.gameObject.GetComponent<Image>().DOFade(0f, 0.4f).OnComplete(() => {
                button.gameObject.SetActive(false);
            });
            // The front symbol picks the container, so symbol 3 goes to FruitContainers[2].
            // PrepareSymbolList puts the third win symbol at position TryCountWin - 1, so the last
            // pick delivers it.
            FruitContainers[AllSymbolsList[0] - 1].AddFruit(button.transform.position);
            AllSymbolsList.RemoveAt(0);

            if (TryCountCurrent >= TryCountWin) {
                _isWin = true;
            }

            if (_isWin) {
                ShowFinalAnimation();
            }
        }

        private void ShowFinalAnimation() {
            Sequence sequence = DOTween.Sequence();
            // Start time in seconds on the sequence. Each closed basket adds 0.1, so three closed
            // baskets open at 1.1, 1.2 and 1.3.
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
                    // Near-instant fade to transparent, so the fade-in inserted at index starts
                    // from invisible.
                    fruit.DOFade(0f, 0.001f);
                    sequence.Insert(index, fruit.DOFade(1f, 0.4f));
                }
            }

            // With three reveals, the frame appears at 1.8 s and the result window appears 3.5 s
            // later, at 5.3 s.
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

        /// <summary>
        /// The panel scales up from zero over 0.5 s. The credit count-up starts at 0.5 s, the coin
        /// flight at 2 s, and the buttons unlock at 3 s.
        /// </summary>
        public void ShowFinalWinWindow(long winCredit) {
            WinCreditText.text = string.Empty;

            RenderBackground2();
            BgImage.gameObject.SetActive(true);

            PanelEnd.SetActive(true);

            SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

            PanelEnd.transform.position = new Vector3(0, 0, 0);
            PanelEnd.transform.localScale = new Vector3(0, 0, 0);

            Sequence sequence = DOTween.Sequence();

            sequence.Insert(0, PanelEnd.transform.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack));
            sequence.InsertCallback(0.5f, () => {
                SetFinalWinCredit(winCredit);
            });
            sequence.InsertCallback(2f, () => {
                // The coin flight reads the win container's credits directly rather than
                // winCredit. When the window is opened from ShowFinalAnimation, both come from the
                // same property.
                EffectHelper.Instance.AddSoftCurrencyAnimated(FruitContainers[WinSymbol - 1].WinCredits, Vector3.zero, ListaTopScript.Instace.GetCoinPosition(), "DEFAULT");
            });

            sequence.InsertCallback(3f, ShowFinalWinWindowComplete);
        }

        private void SetFinalWinCredit(long winCredit) {
            // Resetting to zero first gives the animated number a fresh starting value every
            // round, including after play again.
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
            WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1.0f, 0.0f);
        }

        /// <summary>
        /// Ends the lockout that Init starts, so closing or replaying is possible only after the
        /// result panel has run.
        /// </summary>
        private void ShowFinalWinWindowComplete() {
            CloseButton.interactable = true;
            PlayAgainButton.interactable = true;
        }

        private void CloseButtonClick() {
            // Frees the screenshot texture and sprite made by RenderBackground2 before the popup
            // closes.
            if (this.BgImage != null && this.BgImage.sprite != null) {
                GameObject.Destroy(this.BgImage.sprite.texture);
                GameObject.Destroy(this.BgImage.sprite);
            }
            ScreenHolder.Instance.CloseLastPopup();
        }

        private void PlayAgainButtonClick() {
            // The stored int is boxed into initParams here and unboxed again by Init.
            this.Init(_bet);
        }

        /// <summary>
        /// Maps symbols 1 to 5 onto the five sprites. Any other value leaves the image with no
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
        /// If given, initParams[0] must be a boxed int, because the cast unboxes it. With no
        /// parameters the bet is 1. PrepareSymbolList must run after WinSymbol and TryCountWin are
        /// set, since it reads both.
        /// </summary>
        public override void Init(params object[] initParams) {
            int bet = 1;
            if (initParams != null && initParams.Length > 0) {
                bet = (int)initParams[0];
            }
            this._bet = bet;
            this.PlayAgainButtonCurrencyText.text = this._bet.ToString();
            this.PlayAgainButtonFormater.RefreshPosition();

            this.CloseButton.interactable = false;
            this.PlayAgainButton.interactable = false;
            // Resets the time scale to 1, so the scaled-time DOTween sequences play at normal
            // speed.
            Time.timeScale = 1f;

            this.PrepareWinSymbol();
            this._isWin = false;
            // Unity's integer Random.Range excludes the upper bound, so a round takes 3 to 11
            // picks.
            this.TryCountWin = Random.Range(3, 12);
            this.TryCountCurrent = 0;
            this.PrepareBaskets();
            this.PrepareSymbolList();
            this.InitFruitContainers(bet);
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

        private void InitFruitContainers(int bet) {
            // Prizes are the bet times 100, times 1, 5, 10, 40 and 200. A bet of 2 gives 200,
            // 1000, 2000, 8000 and 40000, computed in int.
            int valuePerSymbol = bet * 100;
            FruitContainers[0].Init(valuePerSymbol);
            FruitContainers[1].Init(valuePerSymbol * 5);
            FruitContainers[2].Init(valuePerSymbol * 10);
            FruitContainers[3].Init(valuePerSymbol * 40);
            FruitContainers[4].Init(valuePerSymbol * 200);
        }

        /// <summary>
        /// The chances are 20% for fruit 1, 50% for fruit 2, 20% for fruit 3, 7% for fruit 4 and 3%
        /// for fruit 5.
        /// </summary>
        private void PrepareWinSymbol() {
            // Each branch tests a cumulative bound on Random.value, so a symbol's share is the gap
            // between its bound and the previous one.
            float rand = Random.value;
            if (rand <= 0.2f) {
                this.WinSymbol = 1;
            } else if (rand <= 0.7f) {
                this.WinSymbol = 2;
            } else if (rand <= 0.9f) {
                this.WinSymbol = 3;
            } else if (rand <= 0.97f) {
                this.WinSymbol = 4;
            } else {
                this.WinSymbol = 5;
            }
        }

        /// <summary>
        /// The first TryCountWin entries are what the picks reveal. They hold TryCountWin - 3
        /// shuffled losing symbols, each at most twice, plus two win symbols shuffled among them,
        /// with the third win symbol last. The remainder is the fixed stock minus one copy of each
        /// used entry, shuffled, and feeds the baskets opened at the end.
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
            // TryCountWin is at most 11, so this takes at most 8 entries, which is the whole pool
            // of four losing symbols times two.
            AllSymbolsList = AllSymbolsList.GetRange(0, TryCountWin - 3);

            AllSymbolsList.Add(WinSymbol);
            AllSymbolsList.Add(WinSymbol);
            AllSymbolsList.ShuffleList();

            // Example: TryCountWin 5 and WinSymbol 2 could give [2, 4, 1, 2] before this line and
            // [2, 4, 1, 2, 2] after it.
            AllSymbolsList.Add(WinSymbol);

            // The stock holds seven 1s, six 2s, five 3s, four 4s and three 5s. Every symbol has at
            // least three copies, so each Remove below finds a match and the queue ends with 25
            // entries.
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
            Time.timeScale = 1f;
            this.Panel.transform.localPosition = new Vector3(0, 800, 0);
            this.Panel.transform.DOLocalMoveY(0, 0.4f, false).SetEase(Ease.Linear).OnComplete(this.FadeInComplete);
        }

        private void FadeInComplete() {

        }
    }
}
