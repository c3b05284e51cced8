/*
 * Swaps this object's Image sprite between two assigned sprites and tracks which one is showing.
 * SwitchState flips it, and SetIsFirstStateActive forces a chosen one.
 */
using UnityEngine;

namespace Assets.Main.src.app.popup.options
{
	public class ToggleButton : MonoBehaviour
	{
		public Sprite FirstSprite;
		public Sprite SecondSprite;

		/// <summary>
		/// Starts true, but the sprite is only written on the first call, so until then the Image
		/// shows whatever the scene set.
		/// </summary>
		private bool _firstStateActive = true;

		public void SwitchState()
		{
			_firstStateActive = !_firstStateActive;

		    if (_firstStateActive)
		    {
		        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FirstSprite;
		    }
		    else
		    {
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = SecondSprite;
            }
        }

	    public void SetIsFirstStateActive(bool isFirstStateActive)
	    {
	        if (isFirstStateActive)
	        {
	            _firstStateActive = true;
	            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = FirstSprite;
	        }
	        else
	        {
	            _firstStateActive = false;
	            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = SecondSprite;
            }
        }	  
	}
}
