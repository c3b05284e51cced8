/*
 * Runs the modal windows of the tiger bonus flow: a feature start window with three choice
 * buttons, a feature end window that counts up the win, and a jackpot window that counts up the
 * user's jackpot. Each Show method puts a screenshot behind the window, hides ListaBot, enables
 * only its own panel, plays a fanfare and scales the panel in with a DOTween sequence. Timed
 * callbacks in that sequence then hand control back to the TigersEngine. WindowsHide closes every
 * panel, restores ListaBot and destroys the screenshot sprite and its texture.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using DG.Tweening.Core;
using Assets.Main.src.app;
using Assets.Main.src.app.components;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.model;
using Assets.Main.src.game.components.simulator;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.DORDELIX;

namespace Assets.Main.src.game.engines.tigers
{
	public class TigersFgWindowsScript : MonoBehaviour
	{
		public Image BgImage;
		/// <summary>
		/// Taken from SharedMST on the first background render and reused on every later one.
		/// </summary>
		private Material m_ShaderedMaterial;

		public GameObject TigerEyeJackpotWindow;
		public TextHelper TigerEyeJackpotWindowText;

		public GameObject FeatureGameStartWindow;

		/// <summary>
		/// Each start button reports a different bonus type to the engine: the 20 button sends 1,
		/// the 10 button 2 and the 5 button 3.
		/// </summary>
		public Button FeatureGameStartButton20;
		public Button FeatureGameStartButton10;
		public Button FeatureGameStartButton5;

		public GameObject FeatureGameEndWindow;
		public TextHelper FeatureGameEndWindowText;

		void Start()
		{
			// Both amounts are shown with a dollar prefix. Listeners are added once here, and the
			// buttons stay disabled until the intro tween of the start window finishes.
			TigerEyeJackpotWindowText.SetPrefix("$");
			FeatureGameEndWindowText.SetPrefix("$");

			FeatureGameStartButton20.onClick.AddListener(FeatureGameStartButton20Click);
			FeatureGameStartButton10.onClick.AddListener(FeatureGameStartButton10Click);
			FeatureGameStartButton5.onClick.AddListener(FeatureGameStartButton5Click);
		}
	
		void FeatureGameStartButton20Click()
		{
			// All three buttons are disabled before anything else, so further clicks on any of
			// them cannot report a second choice. WindowsHide runs before the engine is told, so
			// the backdrop and ListaBot are already restored when the engine continues.
			FeatureGameStartButton20.interactable = false;
			FeatureGameStartButton10.interactable = false;
			FeatureGameStartButton5.interactable = false;

			WindowsHide();
			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.ShowBonusStartWindowComplete(1);
		}

		void FeatureGameStartButton10Click()
		{
			FeatureGameStartButton20.interactable = false;
			FeatureGameStartButton10.interactable = false;
			FeatureGameStartButton5.interactable = false;

			WindowsHide();
			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.ShowBonusStartWindowComplete(2);
		}

		void FeatureGameStartButton5Click()
		{
			FeatureGameStartButton20.interactable = false;
			FeatureGameStartButton10.interactable = false;
			FeatureGameStartButton5.interactable = false;

			WindowsHide();
			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.ShowBonusStartWindowComplete(3);
		}

		/// <summary>
		/// Puts a screen snapshot into BgImage as a backdrop, applies the shared tint material, and
		/// hides ListaBot and the spins panel. Does nothing when BgImage is unset. The sprite it
		/// stores is destroyed later in WindowsHide. Each Show method calls this before it
		/// activates the window.
		/// </summary>
		private void RenderBackground()
		{
			if (BgImage != null)
			{
				BgImage.sprite = ScreenshotHelper.TakeScreenshot(200);

				if (m_ShaderedMaterial == null)
				{
					m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
				}
				BgImage.material = m_ShaderedMaterial;

				var tigersEngine = LevelEngine.Instance as TigersEngine;
				tigersEngine.ListaBot.gameObject.SetActive(false);
				tigersEngine.FeatureSpinsScript.gameObject.SetActive(false);
			}
		}

		public void ShowBonusStartWindow()
		{
			// The buttons stay disabled during the 0.5 s scale-in, and the callback at 0.6 s, just
			// after the tween ends, enables them.
			FeatureGameStartButton20.interactable = false;
			FeatureGameStartButton10.interactable = false;
			FeatureGameStartButton5.interactable = false;

			RenderBackground();
			gameObject.SetActive(true);
			TigerEyeJackpotWindow.SetActive(false);
			FeatureGameStartWindow.SetActive(true);
			FeatureGameEndWindow.SetActive(false);

			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.RefreshTimeScale();
			SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

			// The panel starts at the world origin with zero scale, so the OutBack ease grows it
			// from nothing to full size with a brief overshoot.
			FeatureGameStartWindow.transform.position = new Vector3(0, 0, 0);
			FeatureGameStartWindow.transform.localScale = new Vector3(0, 0, 0);
			Sequence sequence = DOTween.Sequence();
			// DOTween groups tweens by id, so one call with this id reaches every sequence tagged
			// with it.
			sequence.SetId("LevelEngineTweensId");
			sequence.Insert(0, FeatureGameStartWindow.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
			sequence.InsertCallback(0.6f, ShowBonusStartWindowComplete);
		}

		private void ShowBonusStartWindowComplete()
		{
			FeatureGameStartButton20.interactable = true;
			FeatureGameStartButton10.interactable = true;
			FeatureGameStartButton5.interactable = true;

			// In auto test mode the 5 button clicks itself after 2 seconds, which sends bonus type
			// 3 to the engine.
			if (LevelEngineBoss.Instance.IS_AUTO_TEST_MODE)
			{
				CallBackManager.Instance.AddCallBack(2.0f, FeatureGameStartButton5.onClick.Invoke);
			}
		}

		public void ShowBonusEndWindow()
		{
			// The text is reset to 0 so the count-up at 0.5 s starts from zero, not from the last
			// amount shown.
			FeatureGameEndWindowText.SetNumber(0);
			RenderBackground();

			gameObject.SetActive(true);
			TigerEyeJackpotWindow.SetActive(false);
			FeatureGameStartWindow.SetActive(false);
			FeatureGameEndWindow.SetActive(true);

			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.RefreshTimeScale();
			SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

			FeatureGameEndWindow.transform.position = new Vector3(0, 0, 0);
			FeatureGameEndWindow.transform.localScale = new Vector3(0, 0, 0);
			Sequence sequence = DOTween.Sequence();
			sequence.SetId("LevelEngineTweensId");
			sequence.Insert(0, FeatureGameEndWindow.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
			// The engine's _currentWin is read inside this callback, at 0.5 s, not when the window
			// opens. The window then closes itself at 4 s.
			sequence.InsertCallback(0.5f, delegate() {
				var tigersEngine1 = LevelEngine.Instance as TigersEngine;
				FeatureGameEndWindowText.SetNumberWithAnimation(tigersEngine1._currentWin, 1.0f);
			});
			sequence.InsertCallback(4f, ShowBonusEndWindowComplete);
		}

		private void ShowBonusEndWindowComplete()
		{
			// Hides the windows first, then lets the engine carry on past the bonus end.
			WindowsHide();

			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.ShowBonusEndWindowComplete();
		}

		public void ShowTigerEyeJackpotWindow()
		{
			// Same flow as the end window, but it counts up TigersJackpot from the user profile.
			TigerEyeJackpotWindowText.SetNumber(0);
			RenderBackground();

			gameObject.SetActive(true);
			TigerEyeJackpotWindow.SetActive(true);
			FeatureGameStartWindow.SetActive(false);
			FeatureGameEndWindow.SetActive(false);

			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.RefreshTimeScale();
			SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);

			TigerEyeJackpotWindow.transform.position = new Vector3(0, 0, 0);
			TigerEyeJackpotWindow.transform.localScale = new Vector3(0, 0, 0);
			Sequence sequence = DOTween.Sequence();
			sequence.SetId("LevelEngineTweensId");
			sequence.Insert(0, TigerEyeJackpotWindow.transform.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack));
			sequence.InsertCallback(0.5f, delegate() {
				TigerEyeJackpotWindowText.SetNumberWithAnimation(UserModel.Instance.UserProfileVo.TigersJackpot, 1.0f);
			});
			sequence.InsertCallback(4f, ShowTigerEyeJackpotWindowComplete);
		}

		private void ShowTigerEyeJackpotWindowComplete()
		{
			var tigersEngine = LevelEngine.Instance as TigersEngine;
			// Flies TigersJackpot coins from the TigerEye jackpot text to ListaTopScript's coin
			// position. The amount is read again here, at 4 s, then the windows close and the
			// engine is told.
			EffectHelper.Instance.AddSoftCurrencyAnimated(UserModel.Instance.UserProfileVo.TigersJackpot, tigersEngine.TigerEye.JackpotText.gameObject.transform.position, ListaTopScript.Instace.GetCoinPosition(), "DEFAULT", 1.0f);

			WindowsHide();
			tigersEngine.ShowTigerEyeJackpotWindowComplete();
		}

		private void WindowsHide()
		{
			// This is the close path for all three windows. Only ListaBot is reactivated; the
			// spins panel that RenderBackground hid is not turned back on here.
			gameObject.SetActive(false);
			TigerEyeJackpotWindow.SetActive(false);
			FeatureGameStartWindow.SetActive(false);
			FeatureGameEndWindow.SetActive(false);

			var tigersEngine = LevelEngine.Instance as TigersEngine;
			tigersEngine.ListaBot.gameObject.SetActive(true);

			if (BgImage != null && BgImage.sprite != null)
			{
				// The texture and the sprite are both destroyed to release the screenshot made by
				// RenderBackground.
				Destroy(BgImage.sprite.texture);
				Destroy(BgImage.sprite);
			}
		}
	}
}
