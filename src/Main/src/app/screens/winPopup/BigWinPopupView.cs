/*
 * Shows a big-win popup that counts the coin text up from 0 to the level engine's `_totalWin` over
 * `m_TotalTime` seconds, while pooled fireballs fly in from around the panel. Fireballs spawn more
 * often as the window goes on. Update measures elapsed time against `m_StarTime`; once the window
 * ends it calls AnimationCompleted once, which fixes the final count and shows Collect and, when a
 * rewarded ad is ready, Double. `CloseStep` tracks progress: SKIP while animating, COLLECT after,
 * DONE once Collect runs. CanClose and NavigationBackClicked both depend on that step. Double's ad
 * callback replaces `_totalWin` with the doubled amount before collecting.
 */
namespace Assets.Main.src.app.screens.winPopup 
{
	using Assets.External_Assets.Utils;
	using Assets.External_Assets.Utils.extensions;
	using Assets.External_Assets.Utils.time;
	using Assets.Main.src.app.definitions;
	using Assets.Main.src.app.model;
	using Assets.Main.src.app.screens.levelScreen;
	using Assets.Main.src.game;
	using Assets.Main.src.game.components.simulator;
	using Assets.Main.src.app.components;
	using Assets.Main.src.app.components.ads;
	using DG.Tweening;
	using System.Collections.Generic;
	using System.Reflection;
	using UnityEngine;
	using UnityEngine.UI;

	public class BigWinPopupView : ScreenView
	{
        private enum CloseStep { SKIP, COLLECT, DONE }

        public GameObject Panel;
		public TextHelper CoinsText;
		public TextHelper CoinsTextFinal;
		public AnimationBasic Animations;
		public Button SkipButton;
		public Button CollectButton;
		public Button DoubleButton;
		public Text DoubleButtonText;
		public GameObject[] FireballPrefabs;

		/// <summary>
		/// Inactive fireballs, parented under `_Pool` and reused before any new prefab is
		/// instantiated.
		/// </summary>
		private List<GameObject> m_Pool;
		/// <summary>
		/// Fireballs currently flying; each leaves this list when its move tween completes or when
		/// SetAllFireballToPool runs.
		/// </summary>
		private List<GameObject> m_OnStage;
		public DynamicMaterial LeftLight;
		public DynamicMaterial RightLight;
		public DynamicMaterial WinLight;
		public GameObject _Pool;
		private float m_StarTime;
		private bool m_Start;
		private bool m_doubleRewardFromVideo;
        private CloseStep m_CanCloseStep;
        /// <summary>
        /// Length of the count-up window in seconds; the text tween, the scale tween and the end
        /// test in Update all use it.
        /// </summary>
        private const float m_TotalTime = 4;
		
		public override void Init(params object[] initParams)
		{
			// Reset on every showing so a previous doubled reward does not suppress this showing's
			// interstitial.
			m_doubleRewardFromVideo = false;
            m_CanCloseStep = CloseStep.SKIP;
            base.Init();

			WinLight.Init();
			LeftLight.Init();
			RightLight.Init();
			StartAnimation();

            // Timed callbacks drive the popup without input. Auto-test mode skips the animation,
            // then collects. While an auto spin is pending, Collect fires on its own after a
            // delay.
            if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
            {
                CallBackManager.Instance.AddCallBack(2, Skip);
                CallBackManager.Instance.AddCallBack(3.5f, Collect);
            }
            else if (LevelEngine.Instance._isWaitingToStartAutoSpin)
            {
                CallBackManager.Instance.AddCallBack(13, Collect);
            }
        }

		public override void RenderBackground(bool normal = false)
		{
			base.RenderBackground(normal);
			BackgroundImage.color = ColorHelper.UIntToColor(0x51005AFF);
		}

		protected override void Awake()
		{
			m_Pool = new List<GameObject>();
			m_OnStage = new List<GameObject>();
			base.Awake();
			CollectButton.onClick.AddListener(Collect);
			SkipButton.onClick.AddListener(Skip);
			DoubleButton.onClick.AddListener(Double);
		}

		/// <summary>
		/// Zeroing `m_StarTime` makes the next Update compute t as `Time.time / 4`, which is above
		/// 1 once more than 4 seconds have passed since startup, so the animation ends on that
		/// frame.
		/// </summary>
		private void Skip()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			if (!LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				CallBackManager.Instance.RemoveCallBack(Collect);
			}
			m_StarTime=0;
		}

		private void Collect()
		{
			// Collect can be reached from the button, a timed callback, back navigation and the
			// rewarded-ad callback, so this guard lets only the first call close the popup.
			if (m_CanCloseStep == CloseStep.DONE)
			{
				return;
			}
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			CallBackManager.Instance.RemoveCallBack(Collect);
			m_CanCloseStep = CloseStep.DONE;
			ScreenHolder.Instance.CloseAllPopups();
			if (!LevelScreenView.Instance._currentLevel.IsNullOrDestroyed())
			{
				LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().BigWinComplete();
			}

			// No interstitial after a rewarded video has already been shown for the double.
			if (!m_doubleRewardFromVideo)
			{
				AdsController.Instance.ShowIntersticial("ZONE_DEFAULT");
			}
		}

		private void Double()
		{
			// Hidden at once so the rewarded ad cannot be requested twice, and the pending
			// auto-Collect is removed so it cannot close the popup while the ad plays.
			DoubleButton.gameObject.SetActive(false);
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + MethodBase.GetCurrentMethod().Name);
			CallBackManager.Instance.RemoveCallBack(Collect);

            AdsController.Instance.ShowRewarded(() => 
            {
                m_doubleRewardFromVideo = true;
                LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin = GetDoubleReward();
                Collect();
            });
		}

		/// <summary>
		/// Multiplies the current `_totalWin` by `BIG_WIN_DOUBLE` and passes the result through
		/// `MathHelper.RoundToSignificantDigits` with 2. Called before the ad to label the button,
		/// and inside the ad callback to write the new total.
		/// </summary>
		long GetDoubleReward()
		{
			return (long)MathHelper.RoundToSignificantDigits(LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin * AllDefinitions.BIG_WIN_DOUBLE, 2);
		}

        public override void FadeIn()
		{
			SoundManager.PlaySFX(SoundModel.Instance.BigWinFanfare);
			// The panel starts at scale zero and grows to full size over 0.4 s with an
			// overshooting ease.
			Panel.transform.localPosition = new Vector3(0, 0, -90);
			Panel.transform.localScale = new Vector3(0, 0, 0);
			Panel.transform.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
		}

		void StartAnimation()
		{
			SoundManager.Play(SoundModel.Instance.MegaWinMusic, true, null);
			SoundManager.PlaySFX(SoundModel.Instance.BigWin);

			long targetWin = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin;

			LeftLight.gameObject.SetActive(true);
			RightLight.gameObject.SetActive(true);
			CollectButton.gameObject.SetActive(false);
			SkipButton.gameObject.SetActive(false);
			DoubleButton.gameObject.SetActive(false);

			CoinsTextFinal.SetPrefix("$");
			CoinsTextFinal.SetNumber(targetWin);
			// The final-amount text is filled in but hidden.
			CoinsTextFinal.gameObject.SetActive(false);

			CoinsText.SetPrefix("$");
			CoinsText.SetNumber(0);
			// The count tween and the 0.7 to 1.4 scale tween both last `m_TotalTime`, so they
			// finish as Update ends the window.
			CoinsText.SetNumberWithAnimation(targetWin, m_TotalTime);
			CoinsText.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			CoinsText.gameObject.transform.DOScale(new Vector3(1.4f, 1.4f, 1.4f), m_TotalTime).SetEase(Ease.Linear);

			m_StarTime = Time.time;
			m_Start = true;
			Animations.PlayOnIndex(0);
		}

		private void AnimationCompleted()
		{
            LevelScreenView.Instance.PlaySoundTrack();
            long targetWin = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._totalWin;
			// Stopping the count and scale tweens first keeps them from overwriting the exact
			// final values set below, which matters when Skip ends the window early.
			CoinsText.StopTweeen();
			CoinsText.SetNumber(targetWin);
			CoinsText.gameObject.transform.DOKill();
			CoinsText.gameObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            CollectButton.gameObject.SetActive(true);
            // Double appears only if a rewarded ad is ready. Its label shows the doubled amount.
            DoubleButton.gameObject.SetActive(AdsController.Instance.IsReadyAny(EAdType.Rewarded));
			DoubleButtonText.text = StringHelper.FormatCurrency(GetDoubleReward());
			SkipButton.gameObject.SetActive(false);
			Animations.PlayOnIndex(1);
			WinLight.SetAlpha(1);
			SetAllFireballToPool();
            m_CanCloseStep = CloseStep.COLLECT;
        }

		protected override void Update()
		{
			// t is the elapsed fraction of the window. Each frame during the window, two
			// independent random draws give a spawn chance of about t × 0.7. For example, at t =
			// 0.5 the chance is about 0.35.
			float t = (Time.time - m_StarTime) / m_TotalTime;
			if (t <= 1)
			{
				if (UnityEngine.Random.value <= t && UnityEngine.Random.value > 0.3f)
				{
					CreateFireBall(t);
				}
			}
            else
            {
                // `m_Start` makes AnimationCompleted run only once after t passes 1.
                if (m_Start)
                {
                    m_Start = false;
                    AnimationCompleted();
                }
            }
			if (m_Start)
			{
				// While animating, the win light fades 10% toward zero each frame (1, 0.9, 0.81…);
				// each arriving fireball sets it back to 1.
				float winAplha = WinLight._Color.a;
				winAplha += (0 - WinLight._Color.a) / 10;
				WinLight.SetAlpha(winAplha);
			}
			// Both side lights take the right light's decayed alpha, so they fade together.
			float alpha = RightLight._Color.a;
			alpha += (0 - RightLight._Color.a) / 10;
			LeftLight.SetAlpha(alpha);
			RightLight.SetAlpha(alpha);
		}

		private void SetAllFireballToPool()
		{
			// The list is replaced after the loop rather than emptied inside it. DOKill stops each
			// move tween without completing it, so its OnComplete cannot look for a fireball that
			// has already been pooled.
			m_OnStage.ForEach(delegate(GameObject x)
			{
				x.transform.SetParent(_Pool.transform);
				x.transform.DOKill();
				x.SetActive(false);
				m_Pool.Add(x);
			});
			m_OnStage = new List<GameObject>();
		}
		
		private void CreateFireBall(float t)
		{
			// Once the side lights have faded to half alpha or below, each new fireball sets them
			// to fresh random alphas, which makes them flicker.
			if (RightLight._Color.a <= 0.5f)
			{
				LeftLight.SetAlpha(UnityEngine.Random.value);
				RightLight.SetAlpha(UnityEngine.Random.value);
			}
			GameObject fireball = GetFireBallFromPool();
			Vector2 outsideCirclePos = Randomizer.OutsideCirclePos(550, 600);
			fireball.SetActive(true);
			fireball.transform.SetParent(Panel.transform);
			fireball.transform.localPosition = new Vector3(outsideCirclePos.x, outsideCirclePos.y, 0);
			fireball.transform.rotation = MathHelper.RotationFromVectors(new Vector3(0, 0, 0), fireball.transform.position, 90);

			// Flight time shrinks as the window goes on: 0.9 s at t = 0 and 0.4 s at t = 1.
			fireball.transform.DOLocalMove(new Vector3(0, -35, 0), 0.4f + (1 - t) * 0.5f).SetEase(Ease.Linear).OnComplete(delegate()
			{
				int i = m_OnStage.IndexOf(fireball);
				m_OnStage.RemoveAt(i);
				m_Pool.Add(fireball);
				fireball.transform.SetParent(_Pool.transform);
				fireball.SetActive(false);
				WinLight.SetAlpha(1);
			});
		}

		private GameObject GetFireBallFromPool()
		{
			// The pool grows by one instance of a random prefab only when it is empty. The taken
			// object moves to `m_OnStage` before it is returned.
			if (m_Pool.Count == 0)
			{
				GameObject g = Instantiate(FireballPrefabs.RandomFromArray());
				g.SetActive(false);
				g.transform.SetParent(_Pool.transform, false);
				m_Pool.Add(g);
			}
			GameObject gameObject = m_Pool[0];
			m_Pool.RemoveAt(0);
			m_OnStage.Add(gameObject);
			return gameObject;
		}

        public override bool CanClose()
        {
            return m_CanCloseStep == CloseStep.DONE;
        }

        public override void NavigationBackClicked()
        {
            // Skip leaves the step at SKIP, so the second check fails on the same press. Back
            // during the animation skips, after it collects, and once DONE does nothing.
            if (m_CanCloseStep == CloseStep.SKIP)
            {
                Skip();
            }
            if (m_CanCloseStep == CloseStep.COLLECT)
            {
                Collect();
            }
        }
    }
}
