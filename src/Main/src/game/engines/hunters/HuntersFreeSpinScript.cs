/*
 * Shows the free-spin counter: Show slides the object up into place, SetSpins animates the number
 * over 0.4 s, and Hide just deactivates it.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.screenshot;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game.engines.hunters
{
	public class HuntersFreeSpinScript : MonoBehaviour
	{
		[SerializeField] public Text Text;
		
		// Use this for initialization
		private void Start ()
		{
			
		}

		// Update is called once per frame
		private void Update ()
		{
		}

		public void SetSpins(int spins)
		{
			Text.GetComponent<TextHelper>().SetNumberWithAnimation(spins, 0.4f);
		}
		
		public void Show()
		{
			gameObject.SetActive(true);

			
			// From() makes the tween start at y = -800 and end at the object's current position.
			gameObject.transform.DOMoveY(-800, 0.5f).From();

		}
		
		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
