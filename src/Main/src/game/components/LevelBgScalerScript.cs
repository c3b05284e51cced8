/*
 * Stretches this object vertically to fill the gap between the top edge of Fg1Sprite and the top
 * of the canvas. It does this once, at Start, and hides the object when the gap is too small.
 */
using Assets.External_Assets.Extensions;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using UnityEngine;


namespace Assets.Main.src.game.components
{
	public class LevelBgScalerScript : MonoBehaviour
	{
		public SpriteRenderer Fg1Sprite;

		private void Start()
		{
			RefreshScaleAndPosition();
		}


		private void RefreshScaleAndPosition()
		{
			Vector4 originalDimension;
			if (Fg1Sprite.IsSubTexture())
			{
				originalDimension = Fg1Sprite.GetUvInAtlasVector4();
			}
			else
			{
				originalDimension = new Vector4(0, 0, Fg1Sprite.sprite.texture.width, Fg1Sprite.sprite.texture.height);
			}

			// Example: a canvas height of 1280, a sprite y of 200 and a sprite height of 400 give
			// a gap of 640 - 200 - 200 = 240. The centre of the gap is then at 200 + 200 + 120 =
			// 520.
			float scaleY = ScreenHelper.GetCanvasHeight()/2f
			               - Fg1Sprite.gameObject.transform.localPosition.y
			               - originalDimension.w / 2;

			float scalePositionY = Fg1Sprite.gameObject.transform.localPosition.y + originalDimension.w / 2 + scaleY / 2;

			gameObject.transform.localScale = new Vector3(originalDimension.z, scaleY, 1);
			gameObject.transform.localPosition = new Vector3(0, scalePositionY, 0);
			// A gap of 50 or less leaves the object inactive.
			gameObject.SetActive(gameObject.transform.localScale.y > 50);
		}
		
		
		private void Update()
		{
		}
	}
}
