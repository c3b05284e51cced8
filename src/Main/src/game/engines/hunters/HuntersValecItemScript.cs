/*
 * Drives one reel cell: a sprite renderer shows one of twelve symbol sprites, with overlays for a
 * frame, shine, chain, multiplier badge and two flare sprite sheets. SetType stores the cell's
 * symbol and picks its sprite, and SetIsStatic raises the cell and shows the chain. For a win,
 * Animate builds a DOTween sequence that frames the cell in the line colour and can swap in
 * another symbol with a multiplier badge. It also plays the symbol's sound on the line's last
 * item, pulses the image, and then restores the stored symbol. StopAnimation kills that sequence
 * and resets every overlay.
 */
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.hunters
{
	[System.Serializable]
	public class HuntersValecItemScript : MonoBehaviour, IValecItemScript
	{
		[SerializeField] public Sprite Symbol1Sprite;
		[SerializeField] public Sprite Symbol2Sprite;
		[SerializeField] public Sprite Symbol3Sprite;
		[SerializeField] public Sprite Symbol4Sprite;
		[SerializeField] public Sprite Symbol5Sprite;
		[SerializeField] public Sprite Symbol6Sprite;
		[SerializeField] public Sprite SymbolVtak;
		[SerializeField] public Sprite SymbolByvol;
		[SerializeField] public Sprite SymbolPes;
		[SerializeField] public Sprite SymbolPistolnik;
		[SerializeField] public Sprite SymbolWild;
		[SerializeField] public Sprite SymbolScatter;
		[SerializeField] public SpriteRenderer ImageRenderer;
		
		[SerializeField] public GameObject Image;
		[SerializeField] public GameObject Ramcek;

		/// <summary>
		/// Animate gives this sequence Image as its target, which is how DOTween.Kill(Image) in
		/// StopAnimation reaches it.
		/// </summary>
		private  Sequence _tweenSequence;

		[SerializeField] public GameObject ShineAnimation;

		[SerializeField] public GameObject Chain;

		public GameObject WinX2;

		public SpriteRenderer MultiplierImageRenderer;
		public Sprite Multi2XSprite;
		public Sprite Multi4XSprite;
		public Sprite Multi8XSprite;
		public Sprite Multi16XSprite;

		public SpriteSheet BigFlare;
		public SpriteSheet CornerFlare;
		
		public int _type 
		{
			get;
			set;
		}

		public bool _isStatic
		{
			get;
			set;
		}

		public GameObject Item
		{
			get;
			set;
		}
		
		private void Awake()
		{
			// Set in Awake so IValecItemScript callers can reach this GameObject before any Start
			// runs.
			Item = gameObject;
			_isStatic = false;
		}
		
		private void Start()
		{
			ShineAnimation.SetActive(false);
		}
		
		public void SetIsStatic(bool isStatic)
		{
			_isStatic = isStatic;

			// A higher sortingOrder draws on top, so a static cell (7) renders above non-static
			// ones (5).
			ImageRenderer.sortingOrder = _isStatic ? 7 : 5;
			
			Chain.SetActive(isStatic);
		}
		
		/// <summary>
		/// An unknown type clears the sprite and leaves the cell blank, but _type is stored anyway.
		/// </summary>
		public void SetType(int type, params object[] initParams)
		{
			_type = type;
			
			switch (type)
			{
				case HuntersSymbols.Symbol1:
					ImageRenderer.sprite = Symbol1Sprite;
					break;
				case HuntersSymbols.Symbol2:
					ImageRenderer.sprite = Symbol2Sprite;	
					break;
				case HuntersSymbols.Symbol3:
					ImageRenderer.sprite = Symbol3Sprite;	
					break;
				case HuntersSymbols.Symbol4:
					ImageRenderer.sprite = Symbol4Sprite;	
					break;
				case HuntersSymbols.Symbol5:
					ImageRenderer.sprite = Symbol5Sprite;	
					break;
				case HuntersSymbols.Symbol6:
					ImageRenderer.sprite = Symbol6Sprite;	
					break;
				case HuntersSymbols.Vtak:
					ImageRenderer.sprite = SymbolVtak;	
					break;	
				case HuntersSymbols.Byvol:
					ImageRenderer.sprite = SymbolByvol;	
					break;
				case HuntersSymbols.Pes:
					ImageRenderer.sprite = SymbolPes;	
					break;
				case HuntersSymbols.Pistolnik:
					ImageRenderer.sprite = SymbolPistolnik;	
					break;
				case HuntersSymbols.Wild:
					ImageRenderer.sprite = SymbolWild;	
					break;
				case HuntersSymbols.Scatter:
					ImageRenderer.sprite = SymbolScatter;	
					break;
				default:
					ImageRenderer.sprite = null;
					break;
			}
		}
		
		/// <summary>
		/// Uses the same mapping as SetType but leaves _type untouched. A sprite swapped in during
		/// a win can therefore be undone with WildSwitch(_type) or SetType(_type).
		/// </summary>
		private void WildSwitch(int type)
		{
			switch (type)
			{
				case HuntersSymbols.Symbol1:
					ImageRenderer.sprite = Symbol1Sprite;
					break;
				case HuntersSymbols.Symbol2:
					ImageRenderer.sprite = Symbol2Sprite;	
					break;
				case HuntersSymbols.Symbol3:
					ImageRenderer.sprite = Symbol3Sprite;	
					break;
				case HuntersSymbols.Symbol4:
					ImageRenderer.sprite = Symbol4Sprite;	
					break;
				case HuntersSymbols.Symbol5:
					ImageRenderer.sprite = Symbol5Sprite;	
					break;
				case HuntersSymbols.Symbol6:
					ImageRenderer.sprite = Symbol6Sprite;	
					break;
				case HuntersSymbols.Vtak:
					ImageRenderer.sprite = SymbolVtak;	
					break;	
				case HuntersSymbols.Byvol:
					ImageRenderer.sprite = SymbolByvol;	
					break;
				case HuntersSymbols.Pes:
					ImageRenderer.sprite = SymbolPes;	
					break;
				case HuntersSymbols.Pistolnik:
					ImageRenderer.sprite = SymbolPistolnik;	
					break;
				case HuntersSymbols.Wild:
					ImageRenderer.sprite = SymbolWild;	
					break;
				case HuntersSymbols.Scatter:
					ImageRenderer.sprite = SymbolScatter;	
					break;
				default:
					ImageRenderer.sprite = null;
					break;
			}
		}
		
		
		private void ShowRamcek(bool show, Color lineColor)
		{
			Ramcek.SetActive(show);
			// The colour is applied even when hiding; StopAnimation passes white.
			Ramcek.GetComponent<SpriteRenderer>().color = lineColor;
		}

		public void AnimateBigFlare()
		{
			// Restarts the flare from frame 0 before making it visible.
			BigFlare.GotoAndPlay(0);
			BigFlare.gameObject.SetActive(true);
		}

		public void AnimateCorner()
		{
			CornerFlare.GotoAndPlayRandom();
			CornerFlare.gameObject.SetActive(true);
		}
		
		public void Animate(int type, int itemOrder, int itemsCount, Color lineColor, int lineOrder, int lineNumber, int wildCount)
		{
			_tweenSequence = DOTween.Sequence();
			_tweenSequence.target = Image;
			// Auto-kill is off, so the sequence survives completion until StopAnimation kills it.
			_tweenSequence.SetAutoKill(false);

			var startDelay = 0f;
			
			
			_tweenSequence.InsertCallback(startDelay, () => {SetIsDisabled(false);});
			
			_tweenSequence.InsertCallback(startDelay, () => {ShowRamcek(true, lineColor); });

			// With wildCount 2, at 0 s the cell is brightened and framed, shows the sprite for
			// type with the 4X badge, and plays the win sound. Everything after that shifts by 1
			// s, so the pulse runs from 1 to 1.5 s and the restore happens at 1.5 s. Without
			// wilds, the whole sequence runs from 0 to 0.5 s.
			if (wildCount > 0)
			{
				_tweenSequence.InsertCallback(startDelay, () => { WildSwitch(type);}); 
				_tweenSequence.InsertCallback(startDelay, () => { ShowMultiplier(wildCount);});
				_tweenSequence.InsertCallback(startDelay, () => { SoundManager.PlaySFX(SoundModel.Instance.HuntersWinX2); });
				startDelay += 1f;
			}
			
			_tweenSequence.InsertCallback(startDelay, () => { PrehrajZvuk(type, itemOrder, itemsCount); });

			var tweenTime = 0.5f;
			var scaleV = new Vector3(1.2f,1.2f,1f);
			var loopCount = 2;
			// Pistolnik and Scatter keep scale 1, so the scale tween changes nothing visible and
			// the shine object provides the highlight.
			if (type == HuntersSymbols.Pistolnik || type == HuntersSymbols.Scatter)
			{
				scaleV = Vector3.one;
				_tweenSequence.InsertCallback(startDelay, () => { ShineAnimation.SetActive(true); });
			}
			// Each loop lasts 0.25 s (0.5 / 2); with Yoyo, the two loops grow the image to scaleV
			// and shrink it back.
			_tweenSequence.Insert(startDelay, Image.transform.DOScale(scaleV, tweenTime / loopCount).SetLoops(loopCount, LoopType.Yoyo));

			startDelay += tweenTime;
			// Puts back the stored symbol's sprite, undoing the WildSwitch(type) above, and hides
			// the badge in the same step.
			_tweenSequence.InsertCallback(startDelay,()=>  { WildSwitch(_type);}); 
			_tweenSequence.InsertCallback(startDelay, () => { WinX2.SetActive(false); }); 
			
			_tweenSequence.OnComplete(SequenceComplete);
		}

		/// <summary>
		/// wildCount 1 to 4 selects the 2X, 4X, 8X and 16X sprites. Above 4, the badge shows with
		/// no sprite, and zero or less hides it.
		/// </summary>
		private void ShowMultiplier(int wildCount)
		{
			if (wildCount > 0)
			{
				WinX2.SetActive(true);
				switch (wildCount)
				{
					case 1:
						MultiplierImageRenderer.sprite = Multi2XSprite;
						break;
					case 2:
						MultiplierImageRenderer.sprite = Multi4XSprite;
						break;
					case 3:
						MultiplierImageRenderer.sprite = Multi8XSprite;
						break;
					case 4:
						MultiplierImageRenderer.sprite = Multi16XSprite;
						break;
					default:
						MultiplierImageRenderer.sprite = null;
						break;
				}
			}
			else
			{
				WinX2.SetActive(false);
			}
		}
		
		private void SequenceComplete()
		{
			// Only the shine is turned off on completion; the frame stays until StopAnimation.
			ShineAnimation.SetActive(false);	
		}

		private void PrehrajZvuk(int type, int itemOrder, int itemsCount)
		{
			// The sound plays only for the line's last item, so it plays once per line: with
			// itemsCount 3, only itemOrder 2 matches. Wild and unlisted types play nothing.
			if (itemOrder == itemsCount - 1)
			{
				switch (type)
				{
					case HuntersSymbols.Symbol1:
					case HuntersSymbols.Symbol2:
					case HuntersSymbols.Symbol3:
					case HuntersSymbols.Symbol4:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersQJ109);
						break;
					case HuntersSymbols.Symbol5:
					case HuntersSymbols.Symbol6:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersAK);
						break;
					case HuntersSymbols.Vtak:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersOrol);
						break;
					case HuntersSymbols.Pes:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersVlk);
						break;
					case HuntersSymbols.Byvol:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersBizon);
						break;
					case HuntersSymbols.Pistolnik:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersPolovnik);
						break;
					case HuntersSymbols.Scatter:
						SoundManager.PlaySFX(SoundModel.Instance.HuntersChata);
						break;
				}
			}
		}
		
		public void SetIsDisabled(bool isDisabled)
		{
			if (isDisabled)
			{
				// A 0.1 s colour fade: disabled dims the symbol, and enabled returns it to white.
				ImageRenderer.DOColor(ColorDef.COLOR_DISABLED, 0.1f);
			}
			else
			{
				ImageRenderer.DOColor(ColorDef.COLOR_WHITE, 0.1f);
			}
		}

		public void StopAnimation()
		{
			BigFlare.gameObject.SetActive(false);
			CornerFlare.gameObject.SetActive(false);
			ShineAnimation.SetActive(false);
			// Kills the Animate sequence through its Image target, then resets the scale because a
			// killed pulse can stop partway.
			DOTween.Kill(Image);
			Image.transform.localScale = Vector3.one;
			ShowRamcek(false, Color.white);
			WinX2.SetActive(false);
			// Reapplies the stored symbol's sprite, undoing any wild swap.
			SetType(_type);
	}
		
		private void OnDisable()
		{

		}
		
		private void OnEnable()
		{

		}
	}
}
