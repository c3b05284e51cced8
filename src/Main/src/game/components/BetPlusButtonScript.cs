/*
 * Drives the bet-plus control, which has two alternative buttons, a normal one and a special one,
 * and both raise the same SIGNAL_CLICK. SetBetButtonStyle picks which button shows from one of the
 * three TYPE_ values. SetInteractable locks or unlocks both buttons and switches the special
 * button's glow, light, moving texture and particles with them. The new-bet-unlocked notice is
 * passed through to InfoBoxBet.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Assets.Main.src.game.components
{
	public class BetPlusButtonScript : MonoBehaviour
	{
		public Signal SIGNAL_CLICK = new Signal();
		public static int TYPE_NORMAL_BET = 0;
		public static int TYPE_OVER_BET_ENABLE = 1;
		public static int TYPE_OVER_BET_ACTIVE = 2;
		
		/// <summary>
		/// Last style passed to SetBetButtonStyle. -1 matches no type, so the first call always
		/// applies its layout.
		/// </summary>
		private int m_typeOverbet = -1;
		
		public Button BlusBetBonusButton;
		public Button BlusSpecialBetButton;

		public GameObject SpecialBetGlow;
		public DynamicMaterialAnimator SpecialBetLight;
		public GameObject SpecialBetMovingTexture;
		public GameObject SpecialBetActive;
		public GameObject SpecialBetParticle;
		
		public InfoBoxBetPlusScript InfoBoxBet;

		public void Awake()
		{
			// Listeners can't tell the two buttons apart: whichever one is visible dispatches the
			// same signal.
			BlusBetBonusButton.onClick.AddListener(SIGNAL_CLICK.Dispatch);
			BlusSpecialBetButton.onClick.AddListener(SIGNAL_CLICK.Dispatch);
		}


		public void ShowNewBetUnlocked()
		{
			InfoBoxBet.ShowNewBetUnlocked();
		}

		
		public void HideNewBetUnlocked()
		{
			InfoBoxBet.HideNewBetUnlocked();
		}


		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}
		

		public void SetInteractable(bool interactable)
		{
			BlusBetBonusButton.interactable = interactable;
			BlusSpecialBetButton.interactable = interactable;
			
			SpecialBetGlow.SetActive(interactable);
			SpecialBetLight.enabled = interactable;
			SpecialBetMovingTexture.SetActive(interactable);
			SpecialBetParticle.SetActive(interactable);
		}


		public void SetBetButtonStyle(int type)
		{
			// Objects are touched only when the style changes. A value that matches no type
			// changes nothing on screen, but it is still stored.
			if (m_typeOverbet != type)
			{
				if (type == TYPE_NORMAL_BET)
				{
					BlusBetBonusButton.gameObject.SetActive(true);
					BlusSpecialBetButton.gameObject.SetActive(false);
				}
				else if (type == TYPE_OVER_BET_ACTIVE)
				{
					BlusBetBonusButton.gameObject.SetActive(false);
					BlusSpecialBetButton.gameObject.SetActive(true);
					// SpecialBetActive is what separates the active over-bet state from the merely
					// enabled one, since both states show the special button.
					SpecialBetActive.gameObject.SetActive(true);
				}
				else if (type == TYPE_OVER_BET_ENABLE)
				{
					BlusBetBonusButton.gameObject.SetActive(false);
					BlusSpecialBetButton.gameObject.SetActive(true);
					SpecialBetActive.gameObject.SetActive(false);
				}
			}
			m_typeOverbet = type;
		}
	}
}
