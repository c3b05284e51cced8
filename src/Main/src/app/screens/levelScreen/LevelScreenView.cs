/*
 * Hosts the slot level screen and exposes itself through the static Instance, so popups can reach
 * the running level's ILevelEngine via _currentLevel. Init attaches the shared top bar, starts the
 * looping in-game soundtrack and loads the level in _CurrentSlotsDefinition. LoadLevel replaces
 * any previous level with a prefab from Resources and links a bottom bar to the engine both ways.
 * Only then does it call the engine's Init. FadeOut destroys the level before the base fade.
 */
using DG.Tweening;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.Main.src.app.model;
using Assets.Main.src.app.screens.components;
using Assets.External_Assets.Utils;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.components;
using UnityEngine;

namespace Assets.Main.src.app.screens.levelScreen
{
    public class LevelScreenView : ScreenView
    {
        public static LevelScreenView Instance;
        public GameObject _currentLevel;
        public SlotsDefinition      _CurrentSlotsDefinition;

        protected override void Awake()
	    {
            base.Awake();
            // Assigned on Awake, so Instance refers to the most recently awakened screen of this
            // type.
            Instance = this;
        }

        protected override void Start()
        {
            base.Start();
        }
	
	    protected override void Update() 
	    {
            base.Update();
	    }

        public override void Init(params System.Object[] initParams)
        {
            InitListaTop();
            PlaySoundTrack();
            LoadLevel(_CurrentSlotsDefinition);
        }

        private void InitListaTop()
        {
            var result = ScreenHolder.Instance.GetListTop().GetComponent<ListaTopScript>();
            // worldPositionStays false keeps the bar's local layout, and last sibling draws it
            // above the screen's other children.
            result.transform.SetParent(this.transform, false);
            result.transform.SetAsLastSibling();
            result.BackButton.gameObject.SetActive(true);
            result.SetSkinLevel();
        }

        public void PlaySoundTrack()
        {
            SoundManager.Play(SoundModel.Instance.SoundtrackIngame, true);
        }
        
        /// <summary>
        /// Loads the level.
        /// </summary>
        public void LoadLevel(SlotsDefinition levelDefinition)
        {
            if (_currentLevel != null)
            {
                // Unity's Destroy takes effect at the end of the frame, so the old and new levels
                // both exist until then.
                DestroyLevel();
            }

            // Win data is set up from the same prefab id before the level instance exists.
            WinPrototypes.Instance.InitWinData(levelDefinition._LevelPrefabId);

            _currentLevel = (GameObject)Instantiate(Resources.Load<GameObject>(levelDefinition._LevelPrefabId));
            if (_currentLevel != null)
            {
                //Lista bot instatiace zde	
                GameObject _ListaScript = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ListaBot");
                _ListaScript.transform.SetParent(_currentLevel.transform);
                _ListaScript.transform.SetAsLastSibling();
                // The bar and the engine reference each other before the engine's Init runs, so
                // Init can use ListaBot.
                _ListaScript.GetComponent<ListaBotScript>().LevelEngine = _currentLevel.GetComponent<ILevelEngine>();
                _currentLevel.GetComponent<ILevelEngine>().ListaBot =
                    _ListaScript.GetComponent<ListaBotScript>();

                // Parented without keeping world position, then centred and placed last so it
                // renders above earlier children.
                _currentLevel.transform.SetParent(this.transform, false);
                _currentLevel.transform.localPosition = Vector3.zero;
                _currentLevel.transform.SetAsLastSibling();

                this._currentLevel.GetComponent<ILevelEngine>().Init();
            }
        }

        public void DestroyLevel()
        {
            if (_currentLevel != null)
                Destroy(_currentLevel);
        }

        public override void FadeIn()
        {
            base.FadeIn();
        }
        
        private void FadeInComplete()
        {
        }


        public override void FadeOut()
        {
            if(_currentLevel != null) 
                Destroy(_currentLevel);

            base.FadeOut();
        }
    }
}
