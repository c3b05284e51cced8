/*
 * Sets raycastTarget to _RaycastTargetValue on every Image, Text and TextMeshProUGUI on this
 * object and its children, inactive ones included, when the inspector button is pressed.
 * OffRayCast turns raycasts on when the value is true.
 */
using UnityEngine;
using UnityEngine.UI ;
using EditorAtributes = Assets.Scripts.Core.EditorUtils.EditorAtributes;
using TMPro;

namespace Assets.Main.src.app.utils
{
	/// <summary>
	/// Helper class for setting all raycast targets for child objects
	/// </summary>
	public class RaycastHelper : MonoBehaviour, EditorAtributes.IInspectable
	{
		public bool _RaycastTargetValue = true;
		
		[EditorAtributes.ShowAsButton("","Raycast Action")]
		public void
			OffRayCast()
		{
			foreach(Image image in GetComponentsInChildren<Image>(true))
			{
				image.raycastTarget=_RaycastTargetValue;
			}
			foreach(Text text in GetComponentsInChildren<Text>(true))
			{
				text.raycastTarget=_RaycastTargetValue;
			}
			foreach(TextMeshProUGUI textPro in GetComponentsInChildren<TextMeshProUGUI>(true))
			{
				textPro.raycastTarget=_RaycastTargetValue;
			}
		}
	}
}
