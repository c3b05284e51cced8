/*
 * Shows the mega-win popup: a six-second count-up of the level's total win, with growing coin
 * text, flashing side lights and pooled fireballs flying to the centre, followed by Collect and
 * optional Double buttons. Init resets the close step and starts the animation. Update spawns
 * fireballs more often as time passes, and calls AnimationCompleted once the time has elapsed.
 * Skip cuts the wait short, Double plays a rewarded ad and then collects a raised win, and Collect
 * closes all popups and reports BigWinComplete to the level engine. The close step moves from SKIP
 * to COLLECT to DONE, and back navigation and CanClose follow it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.components;
using Assets.Main.src.app.components.ads;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.game;
using Assets.Main.src.game.components.simulator;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.winPopup
{
    public class MegaWinPopupView : ScreenView
    {
		/// <summary>
		/// Closing stages in order: SKIP while counting, COLLECT after the count ends, DONE once
		/// collected.
		/// </summary>
		enum CloseStep
		{
			SKIP,
			COLLECT,
			DONE,
		}
        public new GameObject Panel;
	    public TextHelper CoinsText;
	    public TextHelper CoinsTextFinal;
		public AnimationBasic Animations;
	    public Button SkipButton;
	    public Button CollectButton;
	    public Button DoubleButton;
	    public Text DoubleButtonText;

	    public GameObject[] FireballPrefabs;
	    /// <summary>
	    /// Idle fireballs parented under _Pool and inactive; GetFireBallFromPool moves one to
	    /// m_OnStage, and a landing tween or SetAllFireballToPool moves it back.
	    /// </summary>
	    private List<GameObject> m_Pool;
		private List<GameObject> m_OnStage;

	    public DynamicMaterial LeftLight;
	    public DynamicMaterial RightLight;
	    public DynamicMaterial WinLight;
        public GameObject _Pool;

	    /// <summary>
	    /// Time.time when the count-up began; Update measures progress from it.
	    /// </summary>
	    private float m_StarTime;
        /// <summary>
        /// True from StartAnimation until AnimationCompleted, which keeps completion from running
        /// twice.
        /// </summary>
        private bool m_Start;
		/// <summary>
		/// Set when the win was doubled through a rewarded video, so Collect skips the
		/// interstitial.
		/// </summary>
		private bool m_doubleRewardFromVideo = false;
		CloseStep m_CanCloseStep = CloseStep.SKIP;

        /// <summary>
        /// Seconds for the count-up, the coin scale tween and the fireball phase.
        /// </summary>
        private float m_TotalTime = 6;

		public MegaWinPopupView ()
		{
			
		}

		#region init

		public override void Init (params object[] initParams)
		{
			// Cleared on each Init so a doubled reward from an earlier showing cannot suppress the
			// interstitial.
			m_doubleRewardFromVideo = false;

			this.m_CanCloseStep = MegaWinPopupView.CloseStep.SKIP;
			base.Init(new object[0]);

			this.WinLight.Init();
			this.LeftLight.Init();
			this.RightLight.Init();

			this.StartAnimation();

			// In auto test mode the popup drives itself: Skip at 2 seconds, Collect at 3.5.
			if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				CallBackManager.Instance.AddCallBack(2f, new Action(this.Skip), 0);
				CallBackManager.Instance.AddCallBack(3.5f, new Action(this.Collect), 0);
			}
			else if (LevelEngine.Instance._isWaitingToStartAutoSpin)
            {
                // With an auto spin waiting, Collect fires after 13 seconds so play continues
                // without input; Skip, Double and Collect remove this callback.
                CallBackManager.Instance.AddCallBack(13f, new Action(this.Collect), 0);
            }
		}

		public override void RenderBackground (bool normal = false)
		{
			base.RenderBackground(normal);
			// Replaces the base background colour with a fixed packed colour value.
			this.BackgroundImage.color = ColorHelper.UIntToColor(1075449087u);
		}
			
		#endregion

		#region monobehaviour

		protected override void Awake ()
		{
			m_Pool = new List<GameObject>();
			m_OnStage = new List<GameObject>();
			base.Awake();
			// Listeners are added in Awake, which Unity runs once per component, so Init calls add
			// no duplicates.
			this.CollectButton.onClick.AddListener(new UnityAction(this.Collect));
            this.SkipButton.onClick.AddListener(new UnityAction(this.Skip));
            this.DoubleButton.onClick.AddListener(new UnityAction(this.Double));
		}

		#endregion

		#region action

		private void Skip ()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);

			// Outside test mode the timed Collect is cancelled; in test mode the one scheduled at
			// 3.5 seconds is kept.
			if (!LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
				CallBackManager.Instance.RemoveCallBack(new Action(this.Collect));
			// With the start time at zero, progress becomes Time.time / 6, so once the game has
			// run over six seconds the next Update completes the animation.
			m_StarTime = 0f;
		}

		private void Collect ()
		{
			// Guards against a second collect, for example a click arriving after the timed
			// callback or the ad callback has already collected.
			if (this.m_CanCloseStep == MegaWinPopupView.CloseStep.DONE)
			{
				return;
			}
            SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
           
			CallBackManager.Instance.RemoveCallBack(new Action(this.Collect));
			this.m_CanCloseStep = MegaWinPopupView.CloseStep.DONE;
			ScreenHolder.Instance.CloseAllPopups();
			if (!LevelScreenView.Instance._currentLevel.IsNullOrDestroyed())
			{
				LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().BigWinComplete();
			}

			// An interstitial follows only when the reward was not doubled through a rewarded ad.
			if (!m_doubleRewardFromVideo)
				AdsController.Instance.ShowIntersticial("ZONE_DEFAULT");
		}

        public override void FadeIn()
        {

            SoundManager.PlaySFX(SoundModel.Instance.MegaWin);

            // Placed at z -90 and grown from zero to full size over 0.4 s with an overshooting
            // ease.
            Panel.transform.localPosition = new Vector3(0, 0, -90);
            Panel.transform.localScale = new Vector3(0, 0, 0);
            Panel.transform.DOScale(new Vector3(1,1,1), 0.4f).SetEase(Ease.OutBack);
        }

		#endregion

		#region start animations


		private void StartAnimation ()
		{
            SoundManager.Play(SoundModel.Instance.MegaWinMusic, true);
            SoundManager.PlaySFX(SoundModel.Instance.MegaWin);

			long win = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin;
            LeftLight.gameObject.SetActive(true);
            RightLight.gameObject.SetActive(true);
			// All buttons stay hidden during the count-up; AnimationCompleted reveals Collect, and
			// Double when an ad is ready.
			CollectButton.gameObject.SetActive(false);
			SkipButton.gameObject.SetActive(false);
			DoubleButton.gameObject.SetActive(false);

			CoinsTextFinal.SetPrefix("$");
			CoinsTextFinal.SetNumber(win);
			CoinsTextFinal.gameObject.SetActive(false);

			CoinsText.SetPrefix("$");
			CoinsText.SetNumber(0);
			// Counts from 0 to the win over m_TotalTime while the text scales linearly from 0.7 to
			// 1.4.
			CoinsText.SetNumberWithAnimation(win, m_TotalTime, 0);
			CoinsText.gameObject.transform.localScale = new Vector3(.7f, .7f, .7f);

            CoinsText.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), m_TotalTime).SetEase(Ease.Linear);
			this.m_StarTime = UnityEngine.Time.time;
			this.m_Start = true;
			this.Animations.PlayOnIndex(0, true);
		}

		private void AnimationCompleted ()
		{
			this.m_Start = false;
            LevelScreenView.Instance.PlaySoundTrack();
            long win = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin;
			// Kills both tweens and snaps the text to its end value and scale, which matters when
			// Skip cut the count short.
			this.CoinsText.StopTweeen();
			this.CoinsText.SetNumber(win);
			this.CoinsText.gameObject.transform.DOKill();
			this.CoinsText.gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            // Double is offered only if a rewarded ad is ready; its label shows the doubled
            // amount.
            DoubleButton.gameObject.SetActive(AdsController.Instance.IsReadyAny(EAdType.Rewarded));
            this.DoubleButtonText.text = StringHelper.FormatCurrency(GetDoubleReward(), false);

			this.CollectButton.gameObject.SetActive(true);
			this.SkipButton.gameObject.SetActive(false);
			EffectHelper.Instance.ShowParticlesCoinsFall();
			this.Animations.PlayOnIndex(1, true);
            this.WinLight.SetAlpha(1);

            // Fireballs still in flight go back to the pool; killing their tweens means their
            // landing callbacks do not run.
            SetAllFireballToPool();
            this.m_CanCloseStep = CloseStep.COLLECT;
		}

		private void Double()
		{
            DoubleButton.gameObject.SetActive(false);

			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
            AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
            
			// The timed Collect is cancelled so it cannot close the popup while the ad plays.
			CallBackManager.Instance.RemoveCallBack(new Action(this.Collect));
			// The win is replaced with the doubled amount before Collect hands control to the
			// level engine.
			AdsController.Instance.ShowRewarded(() =>
			{
				m_doubleRewardFromVideo = true;
				LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin = GetDoubleReward();
				Collect();
			});
		}

		private long GetDoubleReward()
		{
            // Multiplies the total win by MEGA_WIN_DOUBLE and rounds to two significant digits,
            // e.g. a win of 12345 with a multiplier of 2 gives 24690, which becomes 25000.
            return (long)MathHelper.RoundToSignificantDigits(LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin * AllDefinitions.MEGA_WIN_DOUBLE, 2);
        }

		protected override void Update ()
		{
            // Progress t runs from 0 to 1 over m_TotalTime; 3 seconds in gives t = 0.5.
            float t = (Time.time - m_StarTime) / m_TotalTime;
            if(t <=  1 ) {
                // Two independent draws give a per-frame spawn chance of about 0.7 × t: roughly
                // 35% at t = 0.5, rising to 70% near the end.
                if(UnityEngine.Random.value <= t  && UnityEngine.Random.value > 0.3f)
                {
                    CreateFireBall(t);
                }
            } else if(m_Start) {
                AnimationCompleted();
            }

			if (this.m_Start)
            {
                // While counting, the win light loses a tenth of its alpha each frame (1, 0.9,
                // 0.81...); each landing fireball resets it to 1.
                float winAlpha = WinLight._Color.a;
                winAlpha -= WinLight._Color.a / 10f;
                WinLight.SetAlpha(winAlpha);
            }

            // The side lights decay the same way every frame, both using the right light's alpha
            // as the base.
            float sideAlpha = RightLight._Color.a;
            sideAlpha -= RightLight._Color.a / 10f;
            LeftLight.SetAlpha(sideAlpha);
            RightLight.SetAlpha(sideAlpha);
		}
		#endregion


        private void SetAllFireballToPool()
		{
			// Reparents, stops and hides each fireball in flight, then adds it to the pool.
			m_OnStage.ForEach (x => { 
				x.transform.SetParent(_Pool.transform);
				x.transform.DOKill();
				x.SetActive(false);
				m_Pool.Add(x);
			});

			m_OnStage = new List<GameObject>();
		}

        private void CreateFireBall(float t)
		{
			
            // Once the side lights have faded to half alpha or less, they are re-lit with random
            // alphas, which gives the flicker.
            if (RightLight._Color.a <= 0.5f)
            {
                LeftLight.SetAlpha(UnityEngine.Random.value);
                RightLight.SetAlpha(UnityEngine.Random.value);
			}

            GameObject fireball = GetFireBallFromPool();

			Vector2 v = Randomizer.OutsideCirclePos(550 ,600);
			
			fireball.SetActive(true);
			fireball.transform.SetParent(Panel.transform, false);
			fireball.transform.localPosition = new Vector3(v.x,v.y,0);
			fireball.transform.rotation = MathHelper.RotationFromVectors(new Vector3(0, 0, 0), fireball.transform.position, 90);
			// Flight to (0, -35) takes 0.9 s at t = 0 and shortens to 0.4 s at t = 1; on arrival
			// the fireball returns to the pool and re-lights the win light.
			fireball.transform.DOLocalMove(new Vector3(0,-35, 0), 0.4f + (1-t) * (0.5f)).SetEase(Ease.Linear).OnComplete(() => {
				int index = m_OnStage.IndexOf(fireball);
				m_OnStage.RemoveAt(index);
				m_Pool.Add(fireball);
				fireball.transform.SetParent(_Pool.transform);
				fireball.SetActive(false);
                WinLight.SetAlpha(1);
			});

		}

		private GameObject GetFireBallFromPool()
		{
			// The pool grows by one random prefab instance only when it is empty, so the number of
			// instances matches the peak number in flight.
			if (m_Pool.Count == 0) 
			{
				GameObject created =GameObject.Instantiate(Randomizer.RandomFromArray(FireballPrefabs));
				created.SetActive(false);
				created.transform.SetParent(_Pool.transform, false);
				m_Pool.Add(created);	
			}

			// Tracked in m_OnStage so a landing tween or SetAllFireballToPool can find it again.
			GameObject fireball = m_Pool[0];
			m_Pool.RemoveAt(0);
			m_OnStage.Add(fireball);
			return fireball;
		}

		public override bool CanClose() 
		{
			// The popup counts as closable only after Collect has run.
			return m_CanCloseStep == MegaWinPopupView.CloseStep.DONE;
		}

		public override void NavigationBackClicked ()
		{
			// Back acts as Skip during the count and as Collect afterwards, and does nothing once
			// DONE; Skip leaves the step at SKIP, so the second check does not also collect.
			if(m_CanCloseStep == CloseStep.SKIP)
				Skip();
            if(m_CanCloseStep == CloseStep.COLLECT)
				Collect();
		}
	}
}
