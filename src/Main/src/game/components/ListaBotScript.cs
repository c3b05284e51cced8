/*
 * Runs the bottom bar of the level screen: the bet and win texts, the bet plus/minus, spin, risk
 * and info buttons, and the win effects (animation, fire and coin particles). It reads and writes
 * the bet and the current win on LevelEngine, and picks the bet-plus style from the bet lists in
 * ProfileHelper.BetInfo. When a win is collected, a DOTween sequence tagged TweensId flies the
 * coins, zeroes the win and finally calls LevelEngine.ShowWinAnimationComplete. Tweens under that
 * id pause and resume with the component's enabled state and are killed on destroy.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.screens.levelScreen;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Main.src.game.components
{
    public class ListaBotScript : MonoBehaviour
    {
        /// <summary>
        /// Every tween this bar starts carries this id, so the whole group can be paused, resumed
        /// and killed at once.
        /// </summary>
        public const string TweensId = "ListaBotTweensId";

        public ILevelEngine LevelEngine;

        public Text WinText;
        public GameObject BetPanel;
        public GameObject WiningPanel;
        public Text BetText;

        public Assets.Main.src.app.components.AnimationBasic Anim;

        public ParticleSystem CoinsFallLeft;
        public ParticleSystem CoinsFallRight;
        public ParticleSystem FireLeft;
        public ParticleSystem FireRight;

        public Button SpinButton;

        public BetPlusButtonScript BetPlusButton;
        public Button BetMinusButton;

        public Button RiskButton;

        public Button InfoButton;

        private void Awake()
        {
            // Win amounts are shown with a "$" prefix, and the helper's clear-zero flag is turned
            // on.
            WinText.gameObject.GetComponent<TextHelper>().SetPrefix("$");
            WinText.gameObject.GetComponent<TextHelper>()._clearZero = true;

            InfoButton.onClick.AddListener(PaytableButtonClick);
        }

        private void PaytableButtonClick()
        {
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0);
            AnalyticsWrapper.TrackButtonClick(this.GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            ScreenHolder.Instance.ShowScreen("PayTablePopup");
        }

        public void AnimationWinPlay(int lineNumber, int lineTotal, float totalWinMultiplier)
        {
            // The strong animation with fire plays only on the last line of a win of at least 5x.
            // For example, with 3 lines only lineNumber 2 gets it. Every other line plays
            // animation 0.
            if ((totalWinMultiplier >= 5f)
                && (lineNumber == lineTotal - 1))
            {
                AnimateFire();
                Anim.StopCurrentAnimation();
                Anim.PlayOnIndex(1, true);
            }
            else
            {
                Anim.StopCurrentAnimation();
                Anim.PlayOnIndex(0, true);
            }
        }


        private void AnimateFire()
        {
            SoundManager.PlaySFX(SoundModel.Instance.FireWin, false, 0);

            FireLeft.gameObject.SetActive(true);
            FireRight.gameObject.SetActive(true);
            FireLeft.Play();
            FireRight.Play();
        }


        public void AnimationMegaBigWinPlay()
        {
            CoinsFallLeft.gameObject.SetActive(true);
            CoinsFallLeft.Play();

            CoinsFallRight.gameObject.SetActive(true);
            CoinsFallRight.Play();
        }


        public void AnimationMegaBigWinStop()
        {
            CoinsFallLeft.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            CoinsFallRight.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }


        public void AnimationWinStop()
        {
            WiningPanel.transform.localScale = new Vector3(1, 1, 1);
            Anim.StopCurrentAnimation();
        }


        public void RefreshBet()
        {
            // Example with BetListByLevel [10, 20, 50] and a non-empty super-bet list: bet 100 is
            // not in the level list and gives OVER_BET_ACTIVE, bet 50 is the last level bet and
            // gives OVER_BET_ENABLE, and bet 20 stays normal. With no super bets the style is
            // always normal.
            int type = BetPlusButtonScript.TYPE_NORMAL_BET;

            if (ProfileHelper.BetInfo.BetListSuperBet.Count > 0
                && ProfileHelper.BetInfo.BetListByLevel.IndexOf(LevelEngine._bet) == -1)
            {
                type = BetPlusButtonScript.TYPE_OVER_BET_ACTIVE;
            }
            else if (ProfileHelper.BetInfo.BetListSuperBet.Count > 0
                     && ProfileHelper.BetInfo.BetListByLevel.IndexOf(LevelEngine._bet) != -1
                     && ProfileHelper.BetInfo.BetListByLevel[ProfileHelper.BetInfo.BetListByLevel.Count - 1] ==
                     LevelEngine._bet)
            {
                type = BetPlusButtonScript.TYPE_OVER_BET_ENABLE;
            }

            BetText.text = (LevelEngine._bet).FormatCurrency();
            BetPlusButton.SetBetButtonStyle(type);
        }


        public void RefreshWin(bool withAnimation, float timeAnim = 0.4f)
        {
            if (withAnimation)
            {
                WinText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(LevelEngine._currentWin, timeAnim, 0);
            }
            else
            {
                WinText.gameObject.GetComponent<TextHelper>().SetNumber(LevelEngine._currentWin);
            }
        }


        public void ShowWinAnimation()
        {
            // The spin button is turned off below and is not turned back on in this method, so a
            // repeated call while it is off returns at once.
            if (!SpinButton.interactable)
            {
                return;
            }

            SpinButton.interactable = false;

            // Stops the risk button's sound and blinking and hides it. It is left interactable
            // while hidden.
            SoundManager.StopSFXObject(RiskButton.gameObject);
            RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;
            RiskButton.gameObject.SetActive(false);
            RiskButton.interactable = true;

            // The bet buttons are shown but stay locked while the win is being collected.
            BetPlusButton.SetActive(true);
            BetPlusButton.SetInteractable(false);
            BetMinusButton.gameObject.SetActive(true);
            BetMinusButton.interactable = false;


            Sequence mySequence = DOTween.Sequence().SetId(TweensId);

            float sequenceTime = 0;

            // Captured before the win is zeroed at 0.1, so the completion callback still receives
            // the collected amount.
            long lastWinCredits = LevelEngine._currentWin;

            // With a win, the coins fly at 0, the win is zeroed at 0.1, the text counts down at
            // 0.2 and completion moves to 1.0. With no win, completion is the only callback and
            // runs at 0.
            if (LevelEngine._currentWin > 0)
            {
                mySequence.InsertCallback(sequenceTime,
                    () =>
                    {
                        // Reads _currentWin when the callback fires, which is before the reset at
                        // 0.1.
                        EffectHelper.Instance.AddSoftCurrencyAnimated(LevelEngine._currentWin, WinText.gameObject.transform.position, ListaTopScript.Instace.GetCoinPosition(), "DEFAULT");
                    }
                );

                mySequence.InsertCallback(sequenceTime + 0.1f,
                    () =>
                    {
                        LevelEngine._currentWin = 0;
                    }
                );

                mySequence.InsertCallback(sequenceTime + 0.2f,
                    () =>
                    {
                        RefreshWin(true);
                    }
                );


                sequenceTime += 1f;
            }

            mySequence.InsertCallback(sequenceTime,
                () =>
                {
                    LevelEngine.ShowWinAnimationComplete(lastWinCredits);
                }
            );
        }

        public void SetMaxBet()
        {
            // If the max bet is within AUTOSET_MAX_BET_LITMIT and above the current bet, the bet
            // is raised to it, stored in the game state, saved and shown. Otherwise, when the bet
            // differs from the max, the unlocked notice appears only if the bet is at most 5% of
            // soft currency: bet 100 against 4000 gives 0.025 and shows it. With zero currency the
            // ratio is infinity or NaN, so no notice appears.
            if (ProfileHelper.BetInfo.MaxBet <= AllDefinitions.AUTOSET_MAX_BET_LITMIT
                && LevelEngine._bet < ProfileHelper.BetInfo.MaxBet)
            {
                LevelEngine._bet = ProfileHelper.BetInfo.MaxBet;
                GameModel.Instance._GameStateVo.CurrentSelectedBet = ProfileHelper.BetInfo.MaxBet;
                GameModel.Instance.Save(false);
                RefreshBet();
            }
            else
            {
                if (LevelEngine._bet != ProfileHelper.BetInfo.MaxBet
                    && ((double)LevelEngine._bet)/(double)ProfileHelper.GetSoftCurrency() <= 0.05f)
                {
                    BetPlusButton.ShowNewBetUnlocked();
                }
            }
        }

        private void OnDestroy()
        {
            DOTween.Kill(TweensId);
        }


        private void OnDisable()
        {
            // TogglePause switches between paused and playing, so this depends on disable and
            // enable alternating: each disable pauses the running tweens and the next enable
            // resumes them.
            DOTween.TogglePause(TweensId);
        }


        private void OnEnable()
        {
            DOTween.TogglePause(TweensId);
        }
    }
}
