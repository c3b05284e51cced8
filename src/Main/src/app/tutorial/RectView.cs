/*
 * Darkens the canvas around a visible rectangle for tutorials. Four panels (Top, Bottom, Left,
 * Right) cover everything outside _VisibleRect, while an optional click area and selector sit on
 * the rectangle itself. Editor buttons create the panels and the click area as children of this
 * object. SetRectangle stores a rectangle and RedrawBackground lays everything out in local
 * coordinates, taking _VisibleRect.position as the rectangle's center and the canvas as centered
 * on this object. Clicks caught by the click area's SaveMouseDown are passed on as
 * VIEW_PORT_CLICK.
 */
using UnityEngine;
using Assets.External_Assets.Utils;
using strange.extensions.signal.impl;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using Assets.External_Assets.Utils.extensions;
namespace Assets.Main.src.app.tutorial
{
	/// <summary>
	/// Helper tutorial class for locking the screen
	/// And for showing only one object
	/// </summary>
	public class RectView : UpdateInEditor, IInspectable
	{
		public GameObject Top, Bottom, Left, Right;

		public GameObject _ClickAbleArea;
		public Rect _VisibleRect;
		public GameObject _ViewSelector;
		public bool _ViewSelectorScaleMode;
		/// <summary>
		/// Dispatched each time the click area's SaveMouseDown sends CLICK. It is subscribed in
		/// Start, so a click area made later is not forwarded.
		/// </summary>
		public Signal VIEW_PORT_CLICK = new Signal();
		public RenderMode _RenderMode = RenderMode.IMAGE;
		/// <summary>
		/// Shared by every RectView. Start creates it once when it is missing, and it is used for
		/// panels without a sprite of their own.
		/// </summary>
		public static Sprite BlackDefaultSprite;
		public enum RenderMode {
			SPRITE,
			IMAGE
        }
		[Range(0f, 1f)]public float _Alpha = 0.75f;
		public int _SpriteRenderingOrdering = 50;
		public bool _MouseBlock = true;
		public float _ZLayerCollider = -99;

		private void Start()
		{
			if (BlackDefaultSprite.IsNullOrDestroyed()) {
				
				var tex2d = new Texture2D(1,1,TextureFormat.RGB24, false);
				tex2d.SetPixel(1, 1, Color.black);
				// A pixels-per-unit of 1 makes the sprite one unit wide, so a panel's local scale
				// equals its size in units.
				BlackDefaultSprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), new Vector2(0.5f, 0.5f), 1);
			}
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.GetComponent<Assets.Main.src.app.utils.SaveMouseDown>().CLICK.AddListener(delegate()
				{
					VIEW_PORT_CLICK.Dispatch();
				});
            }
			
			SetDefaultSprite(Top);
			SetDefaultSprite(Bottom);
			SetDefaultSprite(Left);
			SetDefaultSprite(Right);
        }
		
		private
		void SetDefaultSprite(GameObject go)
		{
			if (go.IsNullOrDestroyed()) {
				return;
			}
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			// Only fills a missing sprite, so panels given their own sprite keep it.
			if(renderer != null && renderer.sprite.IsNullOrDestroyed()) {
				renderer.sprite = BlackDefaultSprite;
			}
        }
		
		[ShowAsButton("Create Background")]
		public
		void CreateBackground()
		{
			ObjectExtensions.DestroySave( Top );
			ObjectExtensions.DestroySave( Bottom );
			ObjectExtensions.DestroySave( Left );
			ObjectExtensions.DestroySave( Right );


			Top = Create( "Top" );
			Bottom = Create( "Bottom" );
			Left = Create( "Left" );
			Right = Create( "Right" );


			RedrawBackground();
		}

		[ShowAsButton("Create ClickAble Area")]
		public
		void CreateClickAbleArea()
		{
			ObjectExtensions.DestroySave( _ClickAbleArea );
			
			_ClickAbleArea = CreateClickAbleArea("ClickAbleArea" );
			RedrawBackground();
		}
		
		private
		GameObject CreateClickAbleArea( string name )
		{
			// Both renderers are fully transparent; the collider and SaveMouseDown still receive
			// mouse input, which makes the area clickable.
			GameObject boxGameObject = new GameObject(name, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(UnityEngine.UI.Image), typeof(Assets.Main.src.app.utils.SaveMouseDown));
			boxGameObject.transform.SetParent(transform, false);
			boxGameObject.GetComponent<SpriteRenderer> ().sprite = BlackDefaultSprite;
			boxGameObject.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, 0);
			boxGameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1f,1f);
			boxGameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, 0);
			return boxGameObject;
		}
		
		private
		GameObject Create( string name )
		{
			
			// The Image brings a RectTransform whose 1 × 1 sizeDelta matches the one-unit sprite,
			// so both follow the local scale. The sprite starts tinted with _Alpha and the Image
			// transparent; SetSettings later decides which one shows.
			GameObject boxGameObject = new GameObject(name, typeof(BoxCollider2D), typeof(UnityEngine.UI.Image), typeof(SpriteRenderer));
			boxGameObject.transform.SetParent(transform, false);
			boxGameObject.GetComponent<SpriteRenderer> ().sprite = BlackDefaultSprite;
			boxGameObject.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, _Alpha);
			boxGameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(1f,1f);
			boxGameObject.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, 0);

			return boxGameObject;
		}

		public
		void SetRectangle( Rect visibleRect )
		{
			_VisibleRect = visibleRect;
			RedrawBackground();
		}

		/// <summary>
		/// If isActive is true, this view is being show
		/// </summary>
		public
		void SetBackgroundActive ( bool isActive )
		{
			gameObject.SetActive( isActive );
		}

		public
		void RedrawBackground()
		{
			if (!_ViewSelector.IsNullOrDestroyed()) {
				// An Image selector is sized through sizeDelta. A sprite-only selector is scaled
				// by the rectangle size divided by its texture's pixel size.
				_ViewSelector.transform.localPosition = new Vector3 (_VisibleRect.position.x, _VisibleRect.position.y, _ZLayerCollider);
				if(_ViewSelectorScaleMode) {
					UnityEngine.UI.Image image = _ViewSelector.GetComponent<UnityEngine.UI.Image>();
					if (image != null) {
						image.rectTransform.sizeDelta = new Vector2(_VisibleRect.width, _VisibleRect.height);
					} else {
						SpriteRenderer spriteRenderer = _ViewSelector.GetComponent<SpriteRenderer>();
						if (spriteRenderer != null && spriteRenderer.sprite != null) {
							spriteRenderer.transform.localScale = new Vector3(_VisibleRect.width / (spriteRenderer.sprite.texture.width),_VisibleRect.height / (spriteRenderer.sprite.texture.height), 1f);
						}
					}
				}
            }
			
			if (!_ClickAbleArea.IsNullOrDestroyed()) {
				_ClickAbleArea.transform.localPosition = new Vector3 (_VisibleRect.position.x, _VisibleRect.position.y, _ZLayerCollider);
				// The click area's 1 × 1 RectTransform makes its scale equal the rectangle's size.
				_ClickAbleArea.transform.localScale = new Vector3(_VisibleRect.width,_VisibleRect.height, 1f);
            }
			
			if( Top.IsNullOrDestroyed() || Bottom.IsNullOrDestroyed() || 
			    Right.IsNullOrDestroyed() || Left.IsNullOrDestroyed() ) {
				Log.Debug("Pozor treba nasetovat TOP< RIGHT< BOTTOM< LEFT itemy");
				return ;
			}
			
			SetSettings ( Top );
			SetSettings( Bottom );
			SetSettings ( Left );
			SetSettings( Right );
			
			// Example with an 800 × 600 canvas and a 200 × 100 rectangle centered at (100, 50):
			// Top is 300 − 50 − 50 = 200 high, centered at y 200, spanning 100 to 300. Bottom is
			// 300 + 50 − 50 = 300 high, spanning −300 to 0. Both span the full width.
			Vector3 tsc = new Vector3( ScreenHelper.GetCanvasWidth(), ScreenHelper.GetCanvasHeight() / 2f - _VisibleRect.position.y - _VisibleRect.height / 2f, 1 );
			Top.transform.localScale = tsc;
			Top.transform.localPosition = new Vector3(0f, _VisibleRect.position.y + _VisibleRect.height / 2f + tsc.y / 2f, _ZLayerCollider );
			
			Vector3 bsc = new Vector3( ScreenHelper.GetCanvasWidth(), ScreenHelper.GetCanvasHeight() / 2f + _VisibleRect.position.y - _VisibleRect.height / 2f, 1 );
			Bottom.transform.localScale = bsc;
			Bottom.transform.localPosition = new Vector3(0f, _VisibleRect.position.y - _VisibleRect.height / 2f - bsc.y / 2f, _ZLayerCollider );
			
			// Left and Right are only as tall as the rectangle and fill the gaps beside it. With
			// the same numbers, Left is 400 + 100 − 100 = 400 wide and spans −400 to 0, and Right
			// is 400 − 100 − 100 = 200 wide and spans 200 to 400.
			Vector3 lsc = new Vector3( ScreenHelper.GetCanvasWidth() / 2f + _VisibleRect.position.x - _VisibleRect.width/2 , _VisibleRect.height, 1 );
			Left.transform.localScale = lsc;
			Left.transform.localPosition = new Vector3(_VisibleRect.position.x - _VisibleRect.width/2.0f - lsc.x / 2.0f, _VisibleRect.position.y, _ZLayerCollider );
			
			Vector3 rsc = new Vector3( ScreenHelper.GetCanvasWidth() / 2f - _VisibleRect.position.x - _VisibleRect.width/2 , _VisibleRect.height, 1 );
			Right.transform.localScale = rsc;
			Right.transform.localPosition = new Vector3(_VisibleRect.position.x + _VisibleRect.width/2 + rsc.x / 2, _VisibleRect.position.y, _ZLayerCollider );
		}
		
		private
		void SetSettings( GameObject go )
		{
			// _MouseBlock turns both the physics collider and the UI raycast on or off, so the
			// panels block clicks from either input path.
			go.GetComponent<BoxCollider2D>().enabled = _MouseBlock;
			go.GetComponent<UnityEngine.UI.Image>().raycastTarget = _MouseBlock;
			if( _RenderMode == RenderMode.IMAGE) {
				go.GetComponent<SpriteRenderer>().enabled = false;
				go.GetComponent<SpriteRenderer>().sortingOrder = _SpriteRenderingOrdering;
				go.GetComponent<UnityEngine.UI.Image>().enabled = true;
				go.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, _Alpha);
            } else {
				go.GetComponent<SpriteRenderer>().enabled = true;
				go.GetComponent<UnityEngine.UI.Image>().enabled = true;
			    go.GetComponent<UnityEngine.UI.Image> ().color = new Color (0, 0, 0, 0);
				go.GetComponent<SpriteRenderer> ().color = new Color (0, 0, 0, _Alpha);
            }
        }
	}
}
