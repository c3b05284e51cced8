/*
 * Drives one slot machine screen: it holds the bet and win totals, wires the bottom bar's bet and
 * risk buttons, and moves the spin button through its states as spins, win displays, gamble and
 * collect follow one another. The base versions of the line, reel and win-combination hooks throw,
 * so a subclass must override them. After a win, BigWinComplete adds the win and shows the
 * combinations, and ShowWinAnimationComplete runs the level-up, piggy bank and rating checks
 * before CollectWin resets the buttons and, in autospin, calls SpinButtonClick again. Popups that
 * pause autospin call back through the *Complete methods, which resume it when
 * _isWaitingToStartAutoSpin is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.External_Assets.Utils.data;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.log;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.ui;
using Assets.External_Assets.Utils.ui.extensions;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using Assets.Main.src.game.components.simulator;
using Assets.Main.src.game.engines;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;

namespace Assets.Main.src.game {

    public class LevelEngine : MonoBehaviour, ILevelEngine, IInspectable 
    {
		/// <summary>
		/// Set in Awake, so it points to the most recently awakened engine and is only usable after
		/// Awake has run.
		/// </summary>
		public static ILevelEngine Instance;
          
        /// <summary>
        /// Must be assigned before Init, which adds listeners to its buttons and refreshes its bet
        /// and win display.
        /// </summary>
        public ListaBotScript ListaBot{ get; set; }

		public HighlightLine HighlightLine;
		
		/// <summary>
		/// Filled by a subclass in DefineLines; each entry holds one winning line's colour and
		/// path.
		/// </summary>
		protected List<LineDefinitionVo> linesList = new List<LineDefinitionVo>();

        /// <summary>
        /// Read from the profile in Init and changed by the bet buttons and SazkaAutoPercent, each
        /// of which also stores it in the game state and saves.
        /// </summary>
        public long _bet{ get; set; }
        public long _currentWin{ get; set; }
        /// <summary>
        /// Win of the last spin; BigWinComplete adds it to _currentWin, and RefreshWinType logs it
        /// against the bet.
        /// </summary>
        public long _totalWin{ get; set; }
        /// <summary>
        /// Compared with 10 and 20 in RefreshWinType to choose the win type.
        /// </summary>
        public float _totalWinMultiplier{ get; set; }

        public bool _isAutoSpin{ get; set; }
        /// <summary>
        /// Set by StopAutoSpin(true) when autospin is paused for a popup; BigWinComplete and the
        /// *Complete callbacks read it to turn autospin back on.
        /// </summary>
        public bool _isWaitingToStartAutoSpin{ get; set; }
        
        protected List<ValecScript> _valce;
        protected bool _isSpinning = false;
        protected bool _isCountingWin = false;
        /// <summary>
        /// Stays true from a win until CollectWin clears it; while true, GetIsButtonsDisabled keeps
        /// the bet, info and menu buttons locked.
        /// </summary>
        protected bool _isWin = false;
        protected IWinPrototypeVo LastPrototype = null;
        /// <summary>
        /// Left at the default 0, so the three types are 0 basic, 1 mega and 2 big.
        /// </summary>
        public static int WIN_TYPE_BASIC;
        public static int WIN_TYPE_MEGA_WIN = 1;
        public static int WIN_TYPE_BIG_WIN = 2;
        protected int _winType = WIN_TYPE_BASIC;
        
        protected Sequence SpinSequence;
        /// <summary>
        /// CollectWin kills this if it is still running.
        /// </summary>
        protected Sequence _winAnimationSequence;

		public void Awake ()
		{
			Instance = this;
		}

		/// <summary>
		/// The bet is set before the lines, reels and buttons are built, because RefreshButtons
		/// looks the bet up in the bet list. The auto-bet flag is cleared and saved right after
		/// use, so the 2.5% bet is applied only once.
		/// </summary>
		public virtual void Init()
        {
			//nastavim aktualnu stavku
			_bet = ProfileHelper.GetLastUsedBet(LevelScreenView.Instance._CurrentSlotsDefinition._SlotId);

			// novy automat zaciatok nastavujeme na 2,5% riskovanie
			if (GameModel.Instance._GameStateVo.CanAutoSetbetOnStart)
            {
				// For example, with 8000 credits this aims at a bet near 200 (8000 × 0.025).
				SazkaAutoPercent(0.025f);
				
				GameModel.Instance._GameStateVo.CanAutoSetbetOnStart = false;
				GameModel.Instance.Save();
			}

			DefineLines();

			// button signal/action
			ListaBot.BetPlusButton.SIGNAL_CLICK.AddListener(SazkaPlusButtonClick);
			ListaBot.BetMinusButton.onClick.AddListener(SazkaMinusButtonClick);
			ListaBot.RiskButton.onClick.AddListener(RiskButtonClick);
			
			NaplnValce();
            InitValce();
			
			ListaBot.RefreshWin(false, 0.4f);
			ListaBot.RefreshBet();

			RefreshButtons();
		}

		protected virtual void DefineLines()
		{
			// A machine that does not override this fails in Init before any button is wired.
			throw new NotImplementedException("Musis nadefinovat vyherne linie automatu");
		}

		protected virtual void NaplnValce()
        {
            throw new NotImplementedException();
        }

        protected virtual void InitValce(bool isGeneratorMode = false)
        {
            throw new NotImplementedException();
        }
		
		/// <summary>
		/// The base version only applies the auto-test bet and refreshes the time scale; nothing
		/// here starts the reels.
		/// </summary>
		public virtual void SpinButtonClick()
		{
			//min. delay pre testovanie
			if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				SazkaAutoPercent(LevelEngineBoss.Instance._testPercStavka);
			}

            RefreshTimeScale();
        }

		/// <summary>
		/// For example, a multiplier of 15 gives WIN_TYPE_BIG_WIN, 20 or more gives
		/// WIN_TYPE_MEGA_WIN, and anything below 10 stays basic.
		/// </summary>
		protected virtual void RefreshWinType()
		{
			// zapis vyhry v pomere k stavke
			LevelEngineBoss.Instance.AddSpinLog(_bet, _totalWin);

			if (_totalWinMultiplier >= 10 && _totalWinMultiplier < 20)
			{
				_winType = WIN_TYPE_BIG_WIN;
			}
			else if (_totalWinMultiplier >= 20)
			{
				_winType = WIN_TYPE_MEGA_WIN;
			}
			else
			{
				_winType = WIN_TYPE_BASIC;
			}
		}

		/// <summary>
		/// Re-enables bet and spin, then RefreshButtons recomputes them from the bet limits, so a
		/// bet at MaxSuperBet leaves plus disabled again. In autospin it starts the next spin at
		/// once.
		/// </summary>
		protected virtual void CollectWin()
		{
			_isWin = false;

			ListaBot.BetPlusButton.SetInteractable(true);
			ListaBot.BetMinusButton.interactable = true;
			ListaBot.SpinButton.interactable = true;

			RefreshButtons();

			// A win display still running is killed and then finished with the killed flag, so the
			// subclass can end it without playing the rest.
			if (!(_winAnimationSequence).IsNullOrDestroyed() && !_winAnimationSequence.IsComplete())
			{
				_winAnimationSequence.Kill();
				ZobrazVyherneKombinacieComplete(true);
			}

			// State 2 is used while autospin is running or pending and state 1 otherwise; state 3
			// is set elsewhere after a win.
			if (_isAutoSpin || _isWaitingToStartAutoSpin)
			{
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
			}
			else
			{
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
			}

			if (_isAutoSpin)
			{
				SpinButtonClick();
			}
		}
		
		/// <summary>
		/// Every press stops autospin. While the win is still counting, it only speeds up playback,
		/// and only once the win sequence has run at least 0.21 s. With a pending win, it silences
		/// the button's looping sound, locks risk and spin, and opens the gamble popup.
		/// </summary>
		protected virtual void RiskButtonClick()
		{
			StopAutoSpin();

			if (_isCountingWin)
			{
				if (_winAnimationSequence != null && _winAnimationSequence.Elapsed(true) >= 0.21f)
				{
					// zrychlenie prehravania po uplynuti vyherne combinacie
					RefreshTimeScale(true);
				}
				return;
			}

			if (_isWin)
			{
				//vypnem pipanie riskovacieho buttonu
				SoundManager.StopSFXObject(ListaBot.RiskButton.gameObject);

				ListaBot.RiskButton.interactable = false;
				ListaBot.SpinButton.interactable = false;

				ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = false;

				ScreenHolder.Instance.ShowScreen("DoubleWinCardsPopup");
			}
		}

		public virtual void SetMaxBet()
		{
			ListaBot.SetMaxBet();

			RefreshButtons();
		}

		/// <summary>
		/// On an inactive engine it logs the level prefab and stops instead. If the spin button is
		/// not interactable, autospin is only armed, and the next spin comes from CollectWin.
		/// </summary>
		public void StartAutoSpin()
		{
			if (!isActiveAndEnabled)
			{
				AnalyticsWrapper.TrackException(this.GetType().Name + "/" + MethodBase.GetCurrentMethod().Name + "/ spin na neaktivnom objekte: " + LevelScreenView.Instance._CurrentSlotsDefinition._LevelPrefabId);
				StopAutoSpin();
				return;
			}

			_isWaitingToStartAutoSpin = false;

			if (ListaBot.SpinButton.interactable)
			{
				_isAutoSpin = true;
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
				SpinButtonClick();
			}
			else
			{
				_isAutoSpin = true;
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
			}
		}

		/// <summary>
		/// Callers pass _isAutoSpin so a running autospin is paused and resumed after the popup,
		/// while a stopped one stays stopped. The time scale is refreshed even when autospin was
		/// already off.
		/// </summary>
		public void StopAutoSpin(bool autoStartAfterAction = false)
		{
			_isWaitingToStartAutoSpin = autoStartAfterAction;

			if (_isAutoSpin)
			{
				_isAutoSpin = false;

				//ak je autospin vypnuty a mame vyhru - a nie je to fs, zobrazim button
				if (GetStopAutoSpinStateCollectCondition())
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
				}
				else if (_isWaitingToStartAutoSpin)
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
				}
				else
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
				}

				RefreshButtons();
			}
			
			RefreshTimeScale();
		}

		/// <summary>
		/// The base version leaves the spin button in state 3 only for a pending basic win;
		/// subclasses can widen this.
		/// </summary>
		protected virtual bool GetStopAutoSpinStateCollectCondition() 
		{
			return _isWin && _winType == WIN_TYPE_BASIC;
		}
		
		/// <summary>
		/// The win is added to _currentWin before RefreshWin, so the bar shows the accumulated
		/// amount. In auto-test mode autospin restarts after 2 s through CallBackManager. Otherwise
		/// a pending resume turns autospin back on without starting a spin here.
		/// </summary>
		public virtual void BigWinComplete()
		{
			_currentWin += _totalWin;

			ListaBot.RefreshWin(true, 2f);
			_isCountingWin = false;

			PrepareRiskButton();

			// mam vyhru a nie je FS ak ano, zobrazim button
			if (_isWin)
			{
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);

				//pipanie riskovacieho buttonu zapnem
				SoundManager.PlaySFX(ListaBot.RiskButton.gameObject, SoundModel.Instance.CollectOrGamble, true, 0, float.MaxValue);

				ListaBot.RiskButton.GetComponent<GambleButtonScript>().CanBlink = true;
			}

			ZobrazVyherneKombinacie();

			//v min. delay je moj atuospin, system blbne cize po min. delay pustim autospin
			if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				CallBackManager.Instance.AddCallBack(2f, StartAutoSpin);
			}
			else if (_isWaitingToStartAutoSpin)
			{
				_isWaitingToStartAutoSpin = false;
				_isAutoSpin = true;
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(2);
				
				RefreshTimeScale();
			}
		}

		/// <summary>
		/// With a pending win it shows the risk button; during autospin the spin button state is
		/// left unchanged.
		/// </summary>
		protected virtual void PrepareRiskButton()
		{
			if (_isWin)
			{
				//ak som v autospine, necham button vypnuty
				if (!_isAutoSpin)
				{
					ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(3);
				}

				ListaBot.RiskButton.gameObject.SetActive(true);
			}
		}

		protected virtual void ZobrazVyherneKombinacie()
		{
			throw new NotImplementedException();
		}
		
		protected virtual void ZobrazVyherneKombinacieComplete(bool winAnimationSequenceWasKilled = false)
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Re-enables spin and replays the win display through ListaBot.
		/// </summary>
		public virtual void DoubleUpComplete()
		{
			ListaBot.RefreshWin(false, 0.4f);
			ListaBot.SpinButton.interactable = true;

			ListaBot.ShowWinAnimation();
		}

		/// <summary>
		/// The checks run before CollectWin. If a check paused autospin, _isAutoSpin is already
		/// false, so CollectWin does not start another spin.
		/// </summary>
		public virtual void ShowWinAnimationComplete(long lastWinCredits)
		{
			AfterWinSpinActions(lastWinCredits);

			//autospin sa zavola aj po skonceni levelupcheck v pripade troch actionov
			CollectWin();
		}

		public virtual void RateUsComplete()
		{
			if (_isWaitingToStartAutoSpin)
			{
				StartAutoSpin();
			}
		}

		/// <summary>
		/// At most one of level-up, piggy bank offer or rating dialog is shown per call, tried in
		/// that order; the rating dialog is tried only when credits were won.
		/// </summary>
		protected void AfterWinSpinActions(long lastWinCredits)
		{
			if (TryShowLevelUp())
			{
				return;
			}

			if (TryShowPiggyBankFull())
			{
				StopAutoSpin(_isAutoSpin);
				return;
			}
			
			//pokial sa nezobrazil levelup (level up vyskoci ak je zaderok v hlavnej mene po spine, pri zasobniku)
			//pokusam sa zobrazit rateus a zastavit autospin tym padom
			if (lastWinCredits > 0 && RateUsMediator.Instance.TryShowRateDialog())
			{
				//rateUsMediator sa pokusi pustit autostart ak je nastaveny, autospin musim zastavit, inak by sa nerozjelo nove
				// kolo po zatvoreni rateus dialogu, lebo tento check sa nevola po kazdom spine,					
				StopAutoSpin(_isAutoSpin);
			}
		}

		/// <summary>
		/// Spin end is reported only for ordinary spins and the last feature spin. When the win
		/// display was killed, the balance already includes the win, so _totalWin is subtracted;
		/// for example, a balance of 1200 after a 200 win reports 1000.
		/// </summary>
		protected void AfterEverySpinActions(bool isFeatureSpin, bool featuregameEnd, bool winAnimationSequenceWasKilled)
		{
			if (!isFeatureSpin || featuregameEnd) //iba pre simple win a koniec FS
			{
				if (winAnimationSequenceWasKilled)
				{
					//skor sa aktulizuje zostatok po vyhre, nez je skloneme zobrazenie vyhry po circle spine,
					//YOLO funcia AnalyticsWrapper.ReportSpinEnd pouziva ako parameter MAX_WIN_OVER_TIME zaokruhleny
					//cize ak je aktualny stav zostatku 1000, je zaokruhleny oboma smermi 990 - 1010
					AnalyticsWrapper.ReportSpinEnd(ProfileHelper.GetSoftCurrency() - _totalWin, _totalWin,
					                               _totalWinMultiplier, featuregameEnd);
				}
				else
				{
					AnalyticsWrapper.ReportSpinEnd(ProfileHelper.GetSoftCurrency(), _totalWin, _totalWinMultiplier, featuregameEnd);
				}
			}

			// With no accumulated win, the same level-up and piggy bank checks run here.
			if (_currentWin <= 0)
			{
				if (TryShowLevelUp())
				{
					return;
				}

				if (TryShowPiggyBankFull())
				{
					StopAutoSpin(_isAutoSpin);
				}
			}
		}

		/// <summary>
		/// Tries only when an offer is waiting, and clears the waiting flag only if the offer was
		/// created, so a failed attempt is tried again on a later call.
		/// </summary>
		protected bool TryShowPiggyBankFull()
		{
			bool created = false;
			if (PiggyBankHelper._isWaitingToShowOffer)
			{
				created = SpecialOfferManager.Instance.ActionPigyFull();
			}

			if (created)
			{
				PiggyBankHelper._isWaitingToShowOffer = false;
			}

			return created;
		}
		
		public void PiggyClosedComplete()
		{
			if (_isWaitingToStartAutoSpin)
			{
				StartAutoSpin();
			}
			else
			{
				ListaBot.SpinButton.gameObject.GetComponent<SpinButtonScript>().SetState(1);
			}
		}

		/// <summary>
		/// Acts only when _currentWin is zero or less. A quiet level-up that is not the session's
		/// first only animates the reward and returns false, so later checks still run. Otherwise
		/// the popup opens and autospin is paused. The flag is cleared either way, so each level-up
		/// is handled once.
		/// </summary>
		protected virtual bool TryShowLevelUp()
		{
			bool created = false;
			if (ProfileHelper.LastLevelUpInfo.IsLevelUp && _currentWin <= 0)
			{
				if (ProfileHelper.LastLevelUpInfo.IsQuietLevelUp && !ProfileHelper.LastLevelUpInfo.IsFirstLevelUpThisSession)
				{
					//iba animacia odmena levelup (level up skryty)
					ListaTopScript.Instace.AnimateLevelUpReward();
				}
				else
				{
					StopAutoSpin(_isAutoSpin);

					ScreenHolder.Instance.ShowScreen("LevelUpPopup");
					created = true;
				}
					
				ProfileHelper.LastLevelUpInfo.IsLevelUp = false;
			}

			return created;
		}

		/// <summary>
		/// In auto-test mode autospin always resumes. Otherwise, slots newly unlocked at the
		/// player's level open their popup first, keeping the resume flag for
		/// LevelUpUnlockSlotComplete.
		/// </summary>
		public void LevelUpComplete()
		{
			if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				StartAutoSpin();
			}
			else
			{
				List<SlotsDefinition> newSlotsDefinition = SlotsFactory.GetUnlockedSlotsByLevel(UserModel.Instance.UserProfileVo.PlayerLevel);
				
				if (newSlotsDefinition.Count > 0)
				{
					StopAutoSpin(_isWaitingToStartAutoSpin);
					
					ScreenHolder.Instance.ShowScreen("LevelUpUnlockSlotPopup", newSlotsDefinition);
				}
				else if (_isWaitingToStartAutoSpin) 
				{
					StartAutoSpin();
				}
			}
		}

		public void LevelUpUnlockSlotComplete()
		{
			if (_isWaitingToStartAutoSpin)
			{
				StartAutoSpin();	
			}
			else
			{
				StopAutoSpin();
			}
		}

		protected virtual bool GetIsButtonsDisabled()
		{
			return _isSpinning || _isAutoSpin || _isWin;
		}

		/// <summary>
		/// Plus is enabled only while the bet comes before MaxSuperBet in BetListAll, and minus
		/// only while it comes after MinBet, so the order of BetListAll defines the usable range.
		/// </summary>
		public void RefreshButtons()
		{
			ListaBot.RefreshBet();
						
			if (GetIsButtonsDisabled())
			{
				ListaTopScript.Instace.BackButton.interactable = false;
				ListaTopScript.Instace.MenuButton.interactable = false;

				ListaBot.BetPlusButton.SetInteractable(false);
				ListaBot.BetMinusButton.interactable = false;
				ListaBot.InfoButton.interactable = false;
			}
			else
			{
				ListaTopScript.Instace.BackButton.interactable = true;
				ListaTopScript.Instace.MenuButton.interactable = true;

				ListaBot.BetPlusButton.SetInteractable(ProfileHelper.BetInfo.BetListAll.IndexOf(_bet) < ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MaxSuperBet));
				ListaBot.BetMinusButton.interactable = ProfileHelper.BetInfo.BetListAll.IndexOf(_bet) > ProfileHelper.BetInfo.BetListAll.IndexOf(ProfileHelper.BetInfo.MinBet);
				ListaBot.InfoButton.interactable = true;
			}
		}

		/// <summary>
		/// Steps one entry down BetListAll and wraps from MinBet or below to MaxSuperBet; any
		/// change stops autospin and saves the new bet.
		/// </summary>
		protected virtual void SazkaMinusButtonClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue);
			AnalyticsWrapper.TrackButtonClick(this.GetType().Name+"/"+MethodBase.GetCurrentMethod().Name);

			StopAutoSpin();

			if(_bet <= ProfileHelper.BetInfo.MinBet)
			{
				_bet = ProfileHelper.BetInfo.MaxSuperBet;
			}
			else
			{
				_bet = ProfileHelper.BetInfo.BetListAll[ProfileHelper.BetInfo.BetListAll.IndexOf(_bet) - 1];
			}

			GameModel.Instance._GameStateVo.CurrentSelectedBet = _bet;
            GameModel.Instance.Save();

            RefreshButtons();
		}

		/// <summary>
		/// Mirrors the minus button: one step up BetListAll, wrapping from MaxSuperBet or above to
		/// MinBet.
		/// </summary>
		protected virtual void SazkaPlusButtonClick()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick, false, 0, float.MaxValue);
			AnalyticsWrapper.TrackButtonClick(this.GetType().Name+"/"+MethodBase.GetCurrentMethod().Name);
			
			ListaBot.BetPlusButton.HideNewBetUnlocked();
			
			StopAutoSpin();

			if(_bet >= ProfileHelper.BetInfo.MaxSuperBet)
			{
				_bet = ProfileHelper.BetInfo.MinBet;
			}
			else
			{
				_bet = ProfileHelper.BetInfo.BetListAll[ProfileHelper.BetInfo.BetListAll.IndexOf(_bet) + 1];
			}

			GameModel.Instance._GameStateVo.CurrentSelectedBet = _bet;
            GameModel.Instance.Save();

            RefreshButtons();
		}

        /// <summary>
        /// Fast mode takes priority over autospin. Time.timeScale is global, so every time-scaled
        /// animation speeds up; with _timeScaleMultiplier 2 the scales are 6, 3 and 2.
        /// </summary>
        public void RefreshTimeScale(bool isFastMode = false)
        {
            if (isFastMode)
            {
                //defsult 3
                Time.timeScale = 3 * LevelEngineBoss.Instance._timeScaleMultiplier;
            }
            else if (_isAutoSpin)
            {
                //defsult 1.5
                Time.timeScale = 1.5f * LevelEngineBoss.Instance._timeScaleMultiplier;
            }
            else
            {
                Time.timeScale = 1 * LevelEngineBoss.Instance._timeScaleMultiplier;
            }
        }

        
        /// <summary>
        /// Tweens tagged with this id are paused, resumed and killed along with the engine.
        /// </summary>
        public const string TweensId = "LevelEngineTweensId";
        public const string ShakeAnimationId = "Shake2";

        private void OnDestroy()
        {
	        DOTween.Kill(TweensId);
        }

        private void OnDisable()
        {
	        // TogglePause flips the paused state, so pausing while inactive relies on OnDisable
	        // and OnEnable alternating.
	        DOTween.TogglePause(TweensId);
        }

        private void OnEnable()
        {
	        DOTween.TogglePause(TweensId);
        }

        /// <summary>
        /// Picks the BetListByLevel entry nearest to the given share of soft currency and clamps it
        /// to MinBet..MaxBet. For example, 10000 credits at 0.025 targets 250, and from 100, 200
        /// and 500 it picks 200.
        /// </summary>
        public void SazkaAutoPercent(float creditPercent, bool onlyIncrease = false)
        {
	        ListaBot.BetPlusButton.HideNewBetUnlocked();

	        long percent = (long)(ProfileHelper.GetSoftCurrency() * creditPercent);
	        long maxBetInSaldoLimit = ProfileHelper.BetInfo.MaxBet;
	        long minBetInSaldoLimit = ProfileHelper.BetInfo.MinBet;
	        // The comparison is strict, so on equal distance the later entry wins; on an empty
	        // list, Aggregate throws.
	        long closestBet =  ProfileHelper.BetInfo.BetListByLevel.Aggregate((x,y) => Math.Abs(x - percent) < Math.Abs(y - percent) ? x : y);

	        // sa pokusa zmenit stavku iba na vyssiu # jedna sa o to ze ak je stavka manualne nastavena nesmie sa zmenit
	        if(onlyIncrease && closestBet <= _bet) return;

	        if(closestBet <= minBetInSaldoLimit)
	        {
		        _bet =  minBetInSaldoLimit;
	        }
	        else if(closestBet >= maxBetInSaldoLimit)
	        {
		        _bet =  maxBetInSaldoLimit;
	        }
	        else
	        {
		        _bet =  closestBet;
	        }

	        GameModel.Instance._GameStateVo.CurrentSelectedBet = _bet;
            GameModel.Instance.Save();
            
            ListaBot.RefreshBet();

            RefreshButtons();
        }
    }

   
}
