/*
 * Main menu screen. Awake creates the slot-games scroller from a cached prefab, keeps the lucky
 * wheel button above it, runs the tutorial and special-offer start-up actions, and wires the
 * credits button. Each Init moves the shared top bar into this screen in menu skin, passes the
 * init parameters to the scroller, and starts the outgame soundtrack unless it is already the
 * current song.
 */
using Assets.External_Assets.Utils;
using Assets.Main.src.app.components;
using Assets.Main.src.app.model;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.screens.levleUpPopup;

using Assets.Main.src.app.screens.cityBuilder;
using Assets.Main.src.app.screens.slotGamesScroller;
using Assets.Main.src.app.specialOffer;
using Assets.Main.src.game;

using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens
{
    public class MainMenuScreenView : ScreenView
    {
		
		public Button _CreditsButton;
		public GameObject _LuckyWheelButton;

		public static MainMenuScreenView Instance;

		private bool m_friedsView;
        private bool m_storageInitialized = false;
		
		public SlotGamesScroller _SlotGamesScroller;

		public MainMenuScreenView()
		{
		}

		protected override void Awake()
		{
			base.Awake();
			Instance = this;
			
			_SlotGamesScroller = LoadResourcesCache.Instance.LoadAndInit<SlotGamesScroller>("Prefabs/SlotGamesScroller");
			_SlotGamesScroller.transform.SetParent(transform);
			// Placed last so it draws over the screen's existing children, 25 units up in local
			// space.
			_SlotGamesScroller.transform.SetAsLastSibling();
			_SlotGamesScroller.transform.localPosition = new Vector3(0, 25, 0);

			if (_LuckyWheelButton != null)
			{
				// Moved to last again after the scroller so the button stays drawn on top of it.
				_LuckyWheelButton.transform.SetAsLastSibling();
			}
			
			TutorialController.Instance.ActionStartApplication();
			SpecialOfferManager.Instance.ActionStartApplication();
			
			_CreditsButton.onClick.AddListener(ShowCreditsPopUp);
		}
		
		private void ShowCreditsPopUp()
		{
			SoundManager.PlaySFX(SoundModel.Instance.ButtonClick);
			AnalyticsWrapper.TrackButtonClick(GetType().Name + "/" + System.Reflection.MethodBase.GetCurrentMethod().Name);
			
			ScreenHolder.Instance.ShowScreen("CreditsPopup");
		}

		#region UNITY METHODS
		/// <summary>
		/// Empty overrides without base calls, so the base Start and Update logic does not run for
		/// this screen.
		/// </summary>
		protected override void Start()
		{
		}

		protected override void Update()
		{
		}
		#endregion

		private void InitListaTop()
		{
			ListaTopScript listaTopScript = ScreenHolder.Instance.GetListTop();

			listaTopScript.SetSkinMenu();
			// The top bar is shared, so it is reparented here on every Init; false keeps its local
			// position, rotation and scale instead of its world placement.
			listaTopScript.gameObject.transform.SetParent(transform, false);
			listaTopScript.gameObject.transform.SetAsLastSibling();
			listaTopScript.BackButton.gameObject.SetActive(false);
		}

		#region SCREEN VIEW METHODS

		public override void Init(params object[] initParams)
		{
			base.Init();
			
			InitListaTop();

			if (!m_storageInitialized)
			{
                m_storageInitialized = true;
			}
			
			_SlotGamesScroller.Init(initParams);
			
			//MUSIC
			if (SoundManager.GetCurrentSong().name != SoundModel.Instance.SoundtrackOutgame.name)
			{
				SoundManager.Play(SoundModel.Instance.SoundtrackOutgame, true, null);
			}
		}
		#endregion
	}
}
