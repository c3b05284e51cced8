/*
 * Runs a red-or-black double-up gamble on the level's current win. Init copies the engine's
 * _currentWin into _vyhra and builds a five-step prize ladder, and FadeIn slides the panel in and
 * deals the first card. Each Red or Black click draws a card type 1–4 and scores it at once
 * against the chosen colour pair (1–2 or 3–4). It then animates the flip and, on a hit, deals the
 * next card. A miss zeroes the win and a fifth hit plays a celebration, and either one ends the
 * round by itself. Collect writes _vyhra back to the engine before the panel slides away.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class DoubleWinCardsPopup : ScreenView
    {
        public GameObject Panel;
        public Button RedButton;
        public Button BlackButton;
        public Button CollectButton;

        public Text CollectButtonText;

        /// <summary>
        /// Five ladder steps; index i shows the prize for the (i+1)-th correct guess, and
        /// TrafilSomSpravne, RedrawWinItems and RedrawSipky index 0–4 directly.
        /// </summary>
        public List<GambleItemScript> WinItemList = new List<GambleItemScript>();
        /// <summary>
        /// Card slots dealt left to right; five draws use indices 0–4, so at least five entries are
        /// needed.
        /// </summary>
        public List<CardItemScript> CardsList = new List<CardItemScript>();   

        public Text CreditText;
        public Text WinCreditText;
    
        /// <summary>
        /// Amount at stake: it starts as the level's current win, becomes the ladder value after
        /// each hit and 0 after a miss, and Collect writes it back to the engine.
        /// </summary>
        private long _vyhra;
        /// <summary>
        /// Input lock set when a draw starts and released only when the next card finishes dealing
        /// or Finish runs, so clicks during animations are ignored.
        /// </summary>
        private bool _isTweening;
        /// <summary>
        /// True after a miss; it disables the colour buttons, blocks Collect and sends PridajKartu
        /// to the finishing branch.
        /// </summary>
        private bool _isWrongTyp;

        /// <summary>
        /// Prize ladder filled by RedrawWinItems, each step double the previous one, starting from
        /// _vyhra.
        /// </summary>
        private long _doubleCoins1;
        private long _doubleCoins2;
        private long _doubleCoins3;
        private long _doubleCoins4;
        private long _doubleCoins5;

        /// <summary>
        /// Draw counter from 1 to 6; VylosujKartu increments it first, so the card being drawn sits
        /// at index _pokusNumber - 2 and the next card to deal at _pokusNumber - 1.
        /// </summary>
        private int _pokusNumber = 1;

        private bool _alwaysWin;
        private bool _alwaysLoose;

        public GameObject _DoPlnaAnimacia;
        public ParticleSystem _ParticleDoPlna;
        public StarAnimationImage _StarAnimation;

        /// <summary>
        /// Counts draws made by this component; the DoubleUpCounter increment and the analytics
        /// checks read it, and Init leaves it unchanged.
        /// </summary>
        private int m_CounterDoubleUp;

        protected override void Awake()
        {
            base.Awake();
            CollectButton.onClick.AddListener(CollectButtonClick);
            RedButton.onClick.AddListener(RedButtonClick);
            BlackButton.onClick.AddListener(BlackButtonClick);
        }

        protected override void Start()
        {
            base.Start();
            SkovajKarty();
        }

        /// <summary>
        /// Hides every card slot and resets its type to 0, so no face shows before a card is dealt.
        /// </summary>
        private void SkovajKarty()
        {
            foreach (CardItemScript card in CardsList)
            {
                card.gameObject.SetActive(false);
                card.SetItemType(0);
            }
        }

        private void BlackButtonClick()
        {
            // With a zero win there is nothing to double, so the click does nothing; the tween
            // lock stops a second draw while a flip is animating.
            if (_vyhra <= 0) return;
            if (_isTweening) return;
            _isTweening = true;
            // Black passes 3 and red passes 1; only the pair the value falls in matters. Scoring
            // runs right after the draw, before the flip ends, because the card type is assigned
            // synchronously.
            VylosujKartu(3);
            SpocitajVyhru(3);
        }

        private void RedButtonClick()
        {
            if (_vyhra <= 0) return;
            if (_isTweening) return;

            _isTweening = true;
            VylosujKartu(1);
            SpocitajVyhru(1);
        }

        private void SpocitajVyhru(int losovanaKarta)
        {
            // Types 3–4 form one colour and 1–2 the other; the card at _pokusNumber - 2 is a hit
            // when it is in the chosen button's pair. Example: black (3) with a drawn 4 is a hit,
            // with a drawn 2 a miss.
            if (losovanaKarta == 3 || losovanaKarta == 4)
            {
                if (CardsList[_pokusNumber - 2]._cardType == 3 || CardsList[_pokusNumber - 2]._cardType == 4)
                {
                    TrafilSomSpravne();
                }
                else
                {
                    TrafilSomNespravne();
                }
            }
            else if (losovanaKarta == 1 || losovanaKarta == 2)
            {
                if (CardsList[_pokusNumber - 2]._cardType == 1 || CardsList[_pokusNumber - 2]._cardType == 2)
                {
                    TrafilSomSpravne();
                }
                else
                {
                    TrafilSomNespravne();
                }
            }

            // The preview highlight moves at once, while the text waits for the flip to finish.
            RedrawSipky();
        }

        private void TrafilSomSpravne()
        {
            _isWrongTyp = false;
            // _pokusNumber is already incremented, so 2 means the first hit and pays _doubleCoins1
            // with WinItemList[0] lit; 6 pays the top step.
            switch (_pokusNumber)
            {
                case 2:
                    _vyhra = _doubleCoins1;
                    WinItemList[0].SetIsActive(true);
                    break;
                case 3:
                    _vyhra = _doubleCoins2;
                    WinItemList[1].SetIsActive(true);
                    break;
                case 4:
                    _vyhra = _doubleCoins3;
                    WinItemList[2].SetIsActive(true);
                    break;
                case 5:
                    _vyhra = _doubleCoins4;
                    WinItemList[3].SetIsActive(true);
                    break;
                case 6:
                    _vyhra = _doubleCoins5;
                    WinItemList[4].SetIsActive(true);
                    break;
                default:
                    break;
            }
        }

        private void TrafilSomNespravne()
        {
            // A miss loses everything, the original win included, and unlights every ladder step.
            _isWrongTyp = true;
            _vyhra = 0;
            foreach (GambleItemScript winItem in WinItemList)
            {
                winItem.SetIsActive(false);
            }
        }

        private void VylosujKartu(int buttonCardType)
        {
            SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardFlip);

            // Incremented before indexing, so _pokusNumber - 2 addresses the card dealt by the
            // previous PridajKartu.
            _pokusNumber++;
            int randomCard = GetRandomCard();

            _alwaysWin = false;
            _alwaysLoose = false;
            
            // With the engine's RISK_ALWAYS_WIN flag on, the random card is replaced below by one
            // from the chosen colour's pair.
            if (Assets.Main.src.game.components.simulator.LevelEngineBoss.Instance.RISK_ALWAYS_WIN)
            {
                _alwaysWin = true;
                _alwaysLoose = false;
            }
            
            // The saved double-up counter rises and is persisted only on this component's first
            // draw.
            if (m_CounterDoubleUp == 0)
            {
                GameModel.Instance._GameStateVo.DoubleUpCounter++;
                GameModel.Instance.Save();
            }

            m_CounterDoubleUp++;

            // The start event is sent only on the first draw, when the saved double-up counter and
            // the session counter are both 1.
            if (m_CounterDoubleUp == 1 && GameModel.Instance._GameStateVo.DoubleUpCounter == 1 && Assets.Main.src.app.model.user.UserModel.Instance.UserProfileVo.SessionCounter == 1)
            {
                AnalyticsWrapper.TrackEvent("Double Win", "Start");
            }

            
            if (_alwaysWin)
            {
                if (buttonCardType == 1)
                {
                    // Integer Range excludes the upper bound: (1, 3) gives 1 or 2, and (3, 5)
                    // gives 3 or 4, matching the pairs SpocitajVyhru compares.
                    randomCard = UnityEngine.Random.Range(1, 3);
                }
                else
                {
                    randomCard = UnityEngine.Random.Range(3, 5);
                }
            }

            if (_alwaysLoose)
            {
                if (buttonCardType == 1)
                {
                    randomCard = UnityEngine.Random.Range(3, 5);
                }
                else
                {
                    randomCard = UnityEngine.Random.Range(1, 3);
                }
            }
            
            // The type is stored now so SpocitajVyhru can score it, but the visible face changes
            // only mid-flip.
            CardsList[_pokusNumber - 2]._cardType = randomCard;
            CardsList[_pokusNumber - 2].ClearBlinking();

            // Two 0.3 s half turns: at 90° the card is edge-on and its face is swapped, then it
            // turns back, and LosujSequenceComplete runs after about 0.6 s.
            Sequence s = DOTween.Sequence();
            s.Append(CardsList[_pokusNumber - 2].transform.DOLocalRotate(new Vector3(0, 90, 0), 0.3f));
            s.AppendCallback(() => LosujSequenceOtocPolovica(randomCard));
            s.Append(CardsList[_pokusNumber - 2].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f));
            s.AppendCallback(LosujSequenceComplete);
        }

        private void LosujSequenceOtocPolovica(int randomCard)
        {
            CardsList[_pokusNumber - 2].SetItemType(randomCard);
        }

        private void LosujSequenceComplete()
        {
            if (!_isWrongTyp)
            {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardWin);
            }
            else
            {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardLoose);
            }
            // The refresh shows the _vyhra and _isWrongTyp already set by scoring; the next deal
            // or the end of the round follows.
            RedrawText();
            PridajKartu();
        }

        private void PridajKartu()
        {
            // Input stays locked through the deal; only PridajKartuComplete or Finish releases it.
            _isTweening = true;
            // Under five hits, deal the next card; a fifth hit (_pokusNumber 6) celebrates;
            // otherwise it was a miss and the round ends.
            if (_pokusNumber < 6 && !_isWrongTyp)
            {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardAdd);

                CardsList[_pokusNumber - 1].gameObject.SetActive(true);
                Sequence s = DOTween.Sequence();
                // From() flies the card in from local (160, 400) with a −180° spin to its placed
                // position and rotation over 0.3 s.
                s.Insert(0, CardsList[_pokusNumber - 1].transform.DOLocalMove(new Vector3(160, 400, 0), 0.3f).From());
                s.Insert(0, CardsList[_pokusNumber - 1].transform.DOLocalRotate(new Vector3(0, 0, -180), 0.3f).From());
                s.AppendCallback(PridajKartuComplete);
            }
            else if(_pokusNumber >= 6 && !_isWrongTyp)
            {
                VybuchaneNaMax();
            }
            else
            {
                // Reports the round with _vyhra already 0, so the Collect inside Finish sets the
                // engine's win to 0.
                AnalyticsWrapper.ReportRisk(ProfileHelper.GetSoftCurrency(), LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._currentWin, _vyhra, _pokusNumber);
                Finish();
            }
        }

        private void Finish()
        {
            // Unlocking here does not reopen play, because Collect disables all three buttons
            // before the closing slide.
            _isTweening = false;
            Collect();
            ClosePopup();
        }

        private void VybuchaneNaMax()
        {
            _DoPlnaAnimacia.SetActive(true);
            _ParticleDoPlna.Clear();
            _ParticleDoPlna.Play();

            SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimSedma5);

            Sequence s = DOTween.Sequence();
            // The round ends six seconds after the celebration starts; _isTweening stays true
            // until then, so Collect is ignored.
            s.InsertCallback(6, Finish);

            if (m_CounterDoubleUp <= 5 && GameModel.Instance._GameStateVo.DoubleUpCounter == 1 && Assets.Main.src.app.model.user.UserModel.Instance.UserProfileVo.SessionCounter == 1)
            {
                AnalyticsWrapper.TrackEvent("Double Win", "Vybuchane na max");
            }
            
            AnalyticsWrapper.ReportRisk(ProfileHelper.GetSoftCurrency(), LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._currentWin, _vyhra, _pokusNumber);
        }

        private void PridajKartuComplete()
        {
            // The new card blinks until the next draw clears it, and only now are clicks accepted
            // again.
            CardsList[_pokusNumber - 1]._isBlinking = true;
            _isTweening = false;
        }

        private void RedrawText()
        {
            // The format groups thousands, e.g. 1234567 shows as $1,234,567 when the group
            // separator is a comma.
            CreditText.text = ("$" + String.Format("{0:#,##0}", ProfileHelper.GetSoftCurrency()));
            WinCreditText.text = ("$" + String.Format("{0:#,##0}", _vyhra));

            // After a miss the Collect button reads EXIT, but CollectButtonClick ignores it
            // because the round closes itself.
            if (_isWrongTyp)
            {
                RedButton.interactable = false;
                BlackButton.interactable = false;
                CollectButtonText.text = "EXIT";
                return;
            }
            else
            {
                RedButton.interactable = true;
                BlackButton.interactable = true;
                CollectButtonText.text = "TAKE";
                // After five hits the colour buttons stay off while the celebration runs.
                if (_pokusNumber > 5)
                {
                    RedButton.interactable = false;
                    BlackButton.interactable = false;
                }
            }

            
        }

        public override bool CanClose()
        {
            // Always false; back navigation goes through NavigationBackClicked and so through
            // CollectButtonClick's guards.
            return false;
        }

        public override void NavigationBackClicked()
        {
            CollectButtonClick();
        }

        public void CollectButtonClick()
        {
            // Collecting is refused during animations, after a miss and after five hits, because
            // those paths finish the round themselves.
            if (_isTweening) return;
            if (_isWrongTyp) return;
            if (_pokusNumber >= 6) return;

            // _pokusNumber 1 means no draw was made, so leaving without gambling reports nothing.
            if (_pokusNumber != 1)
            {
                AnalyticsWrapper.ReportRisk(ProfileHelper.GetSoftCurrency(), LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._currentWin, _vyhra, _pokusNumber);
            }

            Collect();
            ClosePopup();
        }

        private void Collect()
        {
            RedButton.interactable = false;
            BlackButton.interactable = false;
            CollectButton.interactable = false;
            
            // Replaces the engine's current win with the gamble result; Exit later calls
            // DoubleUpComplete so the engine can continue.
            LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._currentWin = _vyhra;
        }

        public void ClosePopup()
        {
            Sequence s = DOTween.Sequence();
            // Inserted at 1 s, so the panel waits one second and then slides up to y 800 in 0.8 s;
            // Exit runs about 1.8 s after the call.
            s.Insert(1, Panel.transform.DOLocalMoveY(800, 0.8f).SetEase(Ease.Linear));
            s.AppendCallback(Exit);
        }

        private void Exit()
        {
            // The popup is closed before DoubleUpComplete notifies the level engine.
            ScreenHolder.Instance.CloseLastPopup(true);
            LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().DoubleUpComplete();
        }

        private int GetRandomCard()
        {
            // Integer Range excludes the upper bound, giving 1 to 4 with equal chance.
            return UnityEngine.Random.Range(1, 5);
        }


        public override void FadeIn()
        {
            // The panel starts off-screen at y 800 and slides to 0 in 0.4 s; the buttons stay
            // disabled from Init until FadeInComplete.
            this.Panel.transform.localPosition = new UnityEngine.Vector3(0f, 800f, 0f);
            this.Panel.transform.DOLocalMoveY(0f, 0.4f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.FadeInComplete));


        }
		private void FadeInComplete()
		{
            // Deals CardsList[0] while _pokusNumber is 1; PridajKartu sets the tween lock, so the
            // buttons enabled here still wait for PridajKartuComplete.
            PridajKartu();
            RedButton.interactable = true;
            BlackButton.interactable = true;
            CollectButton.interactable = true;
            RedrawSipky();
		}

        private void RedrawWinItems()
        {
            _doubleCoins1 = 0;
            _doubleCoins2 = 0;
            _doubleCoins3 = 0;
            _doubleCoins4 = 0;
            _doubleCoins5 = 0;

            // Each step doubles the previous one: for _vyhra 50 the ladder is 100, 200, 400, 800,
            // 1600 before the top step is adjusted.
            _doubleCoins1 = _vyhra;
            _doubleCoins1 *= 2;
            _doubleCoins2 = _doubleCoins1;
            _doubleCoins2 *= 2;
            _doubleCoins3 = _doubleCoins2;
            _doubleCoins3 *= 2;
            _doubleCoins4 = _doubleCoins3;
            _doubleCoins4 *= 2;
            _doubleCoins5 = _doubleCoins4;
            _doubleCoins5 *= 2;

            // The top step is multiplied by 1.3 and rounded to a unit set by its size: 1600 gives
            // 2080, rounded to thousands 2000; 64 gives 83.2, rounded to tens 80.
            if (_doubleCoins5 < 100)
            {
                _doubleCoins5 = (long)(System.Math.Round((_doubleCoins5 * 1.3f) / 10f, 0)) * 10;
            }
            else if (_doubleCoins5 > 100000)
            {
                _doubleCoins5 = (long)(System.Math.Round((_doubleCoins5 * 1.3f) / 100000f, 0)) * 100000;
            }
            else if (_doubleCoins5 > 10000)
            {
                _doubleCoins5 = (long)(System.Math.Round((_doubleCoins5 * 1.3f) / 10000f, 0)) * 10000;
            }
            else if (_doubleCoins5 > 1000)
            {
                _doubleCoins5 = (long)(System.Math.Round((_doubleCoins5 * 1.3f) / 1000f, 0)) * 1000;
            }
            else
            {
                _doubleCoins5 = (long)(System.Math.Round((_doubleCoins5 * 1.3f) / 100f, 0)) * 100;
            }

            // Every step starts unlit with its amount shown.
            WinItemList[0].SetIsActive(false);
            WinItemList[0].CoinsText.text = String.Format("${0:#,##0}", _doubleCoins1);

            WinItemList[1].SetIsActive(false);
            WinItemList[1].CoinsText.text = String.Format("${0:#,##0}", _doubleCoins2);

            WinItemList[2].SetIsActive(false);
            WinItemList[2].CoinsText.text = String.Format("${0:#,##0}", _doubleCoins3);

            WinItemList[3].SetIsActive(false);
            WinItemList[3].CoinsText.text = String.Format("${0:#,##0}", _doubleCoins4);

            WinItemList[4].SetIsActive(false);
            WinItemList[4].CoinsText.text = String.Format("${0:#,##0}", _doubleCoins5);
        }

        private void RedrawSipky()
        {
            for (int i = 0; i < WinItemList.Count; i++)
            {
                WinItemList[i].PreviewMode(false);
            }

            // Highlights the step the next correct guess would pay, e.g. WinItemList[0] before the
            // first draw; nothing is highlighted after a miss or after five hits.
            if (_pokusNumber <= 5 && !_isWrongTyp)
            {
                WinItemList[_pokusNumber - 1].PreviewMode(true);
            }
        }

        public override void Init(params object[] initParams)
        {
            _alwaysWin = false;
            _alwaysLoose = false;
            _pokusNumber = 1;
            _isWrongTyp = false;

            // The stake comes from the current level's engine; a zero value leaves the colour
            // buttons inert.
            _vyhra = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._currentWin;
            RedrawSipky();
            RedButton.interactable = false;
            BlackButton.interactable = false;
            CollectButton.interactable = false;
            RedrawWinItems();
            RedrawText();
            SkovajKarty();
            _DoPlnaAnimacia.SetActive(false);
            // base.Init is called without the init parameters.
            base.Init();
        }
    }
}
