/*
 * Drives the bonus game's start and end windows, which appear over a screenshot of the scene.
 * ShowPanelStart and ShowFinalWinWindow each stop the engine's time scale, capture the background,
 * pop a panel in with a bounce and schedule a close three seconds later. The final window also
 * counts the won credit up from zero. Each completion handler hides the window, reactivates the
 * engine's ListaBot, destroys the screenshot and then calls back into HuntersEngine. Engine access
 * casts LevelEngine.Instance, so the active engine has to be a HuntersEngine.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.hunters
{
	public class HuntersFGWindowScript : MonoBehaviour
	{		
		public Image BgImage;
		
		private Material m_ShaderedMaterial;
		
		public GameObject PanelStart;
		public GameObject PanelEnd;		
		public Text WinCreditText;
		
		
		// Use this for initialization
		private void Start ()
		{
			// The prefix is set once, so every number shown later carries "$".
			WinCreditText.gameObject.GetComponent<TextHelper>().SetPrefix("$");			
		}

		/// <summary>
		/// Acts only when BgImage is assigned; without it, no screenshot is taken and ListaBot
		/// stays visible. The tint material is fetched on the first call and cached after that.
		/// </summary>
		public virtual void RenderBackground()
		{
			if (BgImage != null)
			{			
				BgImage.sprite = ScreenshotHelper.TakeScreenshot(200);
				if (m_ShaderedMaterial == null)
				{
					m_ShaderedMaterial = SharedMST.Instance.MATERIAL_BASIC_TINT;
				}
				BgImage.material = m_ShaderedMaterial;
			
				((HuntersEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(false);
			}
		}
		
		public void ShowFinalWinWindow(long winCredit)
		{
			((HuntersEngine)LevelEngine.Instance).RefreshTimeScale(false);
			// Cleared so the previous win does not show while the panel scales in from zero.
			WinCreditText.text = string.Empty;
			
			RenderBackground();
			
			gameObject.SetActive(true);
			PanelEnd.SetActive(true);
			
			SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
			
			PanelEnd.transform.position = new Vector3(0f,0f,0f);
			PanelEnd.transform.localScale = new Vector3(0f,0f,0f);

			// Timeline: the panel bounces to full size over 0.5 s, the credit count-up starts at
			// 0.5 s, and the window closes at 3 s. The shared id lets these tweens be found or
			// killed by that id.
			Sequence seq = DOTween.Sequence();
			seq.SetId("LevelEngineTweensId");
			
			seq.Insert(0f,PanelEnd.transform.transform.DOScale(new Vector3(1,1,1),0.5f).SetEase(Ease.OutBounce));			
			seq.InsertCallback(0.5f, () => { SetFinalWinCredit(winCredit);});						
			seq.InsertCallback(3f, ShowFinalWinWindowComplete);			
		}

		private void SetFinalWinCredit(long winCredit)
		{
			// Reset to 0 first so the count-up always starts from zero.
			WinCreditText.gameObject.GetComponent<TextHelper>().SetNumber(0);
			WinCreditText.gameObject.GetComponent<TextHelper>().SetNumberWithAnimation(winCredit, 1);
		}
		
		private void ShowFinalWinWindowComplete()
		{
			gameObject.SetActive(false);
			PanelEnd.SetActive(false);
			
			((HuntersEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);

			//Free memory space
			if (BgImage != null && BgImage.sprite != null)
			{
				// RenderBackground creates a new screenshot sprite and texture on every showing,
				// so both are destroyed once the window closes.
				Destroy(BgImage.sprite.texture);
				Destroy(BgImage.sprite);
			}
			
			((HuntersEngine)LevelEngine.Instance).ShowPanelEndBonusGameComplete();
		}
		
		public void ShowPanelStart()
		{
			((HuntersEngine)LevelEngine.Instance).RefreshTimeScale(false);
			RenderBackground();			
			
			gameObject.SetActive(true);
			PanelStart.SetActive(true);
			PanelEnd.SetActive(false);

			SoundManager.PlaySFX(SoundModel.Instance.LevelUpFanfare);
			
			PanelStart.transform.position = new Vector3(0f,0f,0f);
			PanelStart.transform.localScale = new Vector3(0f,0f,0f);
	
			Sequence seq = DOTween.Sequence();
			seq.SetId("LevelEngineTweensId");
			
			seq.Insert(0f,PanelStart.transform.transform.DOScale(new Vector3(1,1,1),0.5f).SetEase(Ease.OutBounce));			
			seq.InsertCallback(3f, ShowPanelStartComplete);			
		}

		private void ShowPanelStartComplete()
		{						
			gameObject.SetActive(false);
			PanelStart.SetActive(false);
			PanelEnd.SetActive(false);
			
			((HuntersEngine)LevelEngine.Instance).ListaBot.gameObject.SetActive(true);

			//Free memory space
			if (BgImage != null && BgImage.sprite != null)
			{
				Destroy(BgImage.sprite.texture);
				Destroy(BgImage.sprite);
			}
			
			((HuntersEngine)LevelEngine.Instance).ShowPanelStartBonusGameComplete();
		}				

		// Update is called once per frame
		private void Update ()
		{
		}
	}
}
