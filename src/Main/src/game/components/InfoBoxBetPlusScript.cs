/*
 * Shows the new-bet-unlocked info box with a restarted brightness animation, and hides it again
 * through a callback scheduled on CallBackManager with a delay of 10.
 */
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.z_Worker_Scripts;
using UnityEngine;

namespace Assets.Main.src.game.components
{
	public class InfoBoxBetPlusScript : MonoBehaviour
	{
		public GameObject InfoBox;
		public DynamicMaterialAnimator _DynamicAnimator;

		public void ShowNewBetUnlocked()
		{
			_DynamicAnimator.enabled = true;
			_DynamicAnimator.ResetBrightnessAnimation();

			InfoBox.SetActive(true);
			CallBackManager.Instance.AddCallBack(10, HideNewBetUnlocked);
		}

		public void HideNewBetUnlocked()
		{
            // The scheduled hide can fire after this object has been destroyed, and in that case
            // it does nothing.
            if (!gameObject.IsNullOrDestroyed())
            {
                InfoBox.SetActive(false);
                _DynamicAnimator.enabled = false;
            }
		}


		public void OnDestroy()
		{
			// Removes the pending hide so that it is not called on a destroyed component.
			CallBackManager.Instance.RemoveCallBack(HideNewBetUnlocked);
		}
	}
}
