/*
 * Shows one-step tutorial overlays when screens change and advances the stored TutorialStep when
 * the player taps one. Screen-change signals call SetScreen, which picks an overlay prefab by
 * screen and step; ShowTutorialGameObject loads and caches it and routes its tap to
 * ClickOnPortView, which hides it, performs the action it pointed at and saves the profile. One
 * overlay is active at a time, and the back button stays disabled while it is shown.
 */
using Assets.Main.src.app.model;
using Assets.Main.src.app.definitions;
using Assets.Main.src.app.screens.cityBuilder.defSlots;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.screens.shop;
using Assets.Main.src.game;
using Assets.External_Assets.Utils;

using System.Collections.Generic;

using UnityEngine;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.model.user;
using Assets.Main.src.app.tutorial;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Controller that handles simple tutorials in game
    /// </summary>
    public class TutorialController : MonoBehaviour
    {
        public static TutorialController Instance;

        /// <summary>
        /// Overlay on screen and the prefab id it came from; the id lets repeated requests for the
        /// same overlay be ignored.
        /// </summary>
        private GameObject _CurrentTutorial;
        private string m_LastPrefaId;
        /// <summary>
        /// Loaded overlays by prefab path, created once and reused.
        /// </summary>
        public Dictionary<string, GameObject> _Tutorials = new Dictionary<string, GameObject>();

        private void Awake()
        {
            Instance = this;
            ScreenHolder.Instance.SIGNAL_SCREEN_CHANGED.AddListener(SetScreen);
        }

        private void SetScreen(string screenId)
        {
            // Step 0 and step 2 or more never hold together, so at most one of the two main-menu
            // overlays is requested.
            if (screenId == "MainMenuScreen")
            {
                if (IsTutorialSelectGameAvaiable())
                {
                    ShowTutorialGameObject("Prefabs/Tutorial/TutorialSelectGame");
                }
                if (IsTutorialCollectFreeSpinAvaiable())
                {
                    ShowTutorialGameObject("Prefabs/Tutorial/TutorialCollect");
                }
            }
            if (screenId == "LevelScreen")
            {
                if (UserModel.Instance.UserProfileVo.TutorialStep == 1)
                {
                    ShowTutorialGameObject("Prefabs/Tutorial/TutorialFirstSpin");
                }
            }
           
        }

        /// <summary>
        /// Needs step 2 or more, an expired bonus timer and a player level no higher than
        /// ONBOARDING_COLLECT.
        /// </summary>
        public bool IsTutorialCollectFreeSpinAvaiable()
        {
            return UserModel.Instance.UserProfileVo.TutorialStep >= 2 && LuckyWheelButtonScript.IsReady() && !(AllDefinitions.ONBOARDING_COLLECT < UserModel.Instance.UserProfileVo.PlayerLevel);
        }

        public bool IsTutorialSelectGameAvaiable()
        {
            return UserModel.Instance.UserProfileVo.TutorialStep == 0;
        }

        /// <summary>
        /// Lets startup run the main-menu check without a screen-change signal.
        /// </summary>
        public void ActionStartApplication()
        {
            SetScreen("MainMenuScreen");
        } 

        /// <summary>
        /// Clears the current overlay and its id first so the same overlay can be shown again
        /// later.
        /// </summary>
        private void ClickOnPortView(string tutorialPrefrabId)
        {
            if (_CurrentTutorial != null)
            {
                _CurrentTutorial.SetActive(false);
                _CurrentTutorial = null;
                m_LastPrefaId = null;
            }
            AnalyticsWrapper.TrackTutorialStep("click_" + tutorialPrefrabId);
            // Step 0 to 1: schedules the bonus notifications, selects the first slot definition,
            // closes popups and opens the level screen, where SetScreen then shows the first-spin
            // overlay.
            if (tutorialPrefrabId == "Prefabs/Tutorial/TutorialSelectGame")
            {
                UserModel.Instance.UserProfileVo.TutorialStep = 1;
                LuckyWheelButtonScript.Instance.CreateNewNotification();
                LevelScreenView.Instance._CurrentSlotsDefinition = SlotsFactory.GetDefinitions()[0];
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen("LevelScreen");
            }
            if (tutorialPrefrabId == "Prefabs/Tutorial/TutorialFirstSpin")
            {
                UserModel.Instance.UserProfileVo.TutorialStep = 2;

                LevelEngine.Instance.SpinButtonClick();
            }
            // Step becomes 3 and the tap is passed to whichever wheel button is shown; in any
            // other state nothing is clicked.
            if (tutorialPrefrabId == "Prefabs/Tutorial/TutorialCollect")
            {
                UserModel.Instance.UserProfileVo.TutorialStep = 3;
                if (LuckyWheelButtonScript.Instance.GetState() == LuckyWheelButtonScript.STATE_SPIN)
                {
                    LuckyWheelButtonScript.Instance.SpinButton.onClick.Invoke();
                }
                else if (LuckyWheelButtonScript.Instance.GetState() == LuckyWheelButtonScript.STATE_COLLECT)
                {
                    LuckyWheelButtonScript.Instance.CollectButton.onClick.Invoke();
                }
            }
            
            // These two shop overlays act on tap but leave the step unchanged.
            if (tutorialPrefrabId == "Prefabs/Tutorial/TutorialCollectShopBonus")
            {
                ShopPopupView.Instance.InvokeCollectDailyBonusButton();
            }
            if (tutorialPrefrabId == "Prefabs/Tutorial/TutorialFirstCollectShopBonus")
            {
                ListaTopScript.Instace.BuyCreditsButton.onClick.Invoke();
            }
            ScreenHolder.Instance.DisableBackButton(false);
            UserModel.Instance.UserProfileVo.Save();
        }

        public bool IsTutorialReady()
        {
            return IsTutorialCollectFreeSpinAvaiable() || IsTutorialSelectGameAvaiable();
        }

        /// <summary>
        /// Ignores a request for the overlay last shown. A newly loaded prefab is parented here,
        /// hidden and cached; if it has a RectView, its tap is routed to ClickOnPortView with this
        /// prefab id. A different overlay already on screen is hidden before the new one is
        /// activated.
        /// </summary>
        public void ShowTutorialGameObject(string prefabId)
        {
            if (m_LastPrefaId == prefabId)
            {
                return;
            }
            m_LastPrefaId = prefabId;
            AnalyticsWrapper.TrackTutorialStep("show_" + prefabId);
            if (!_Tutorials.ContainsKey(prefabId))
            {
                GameObject gameObject = LoadResourcesCache.Instance.LoadAndInit<GameObject>(prefabId);
                gameObject.transform.SetParent(transform, false);
                gameObject.SetActive(false);
                _Tutorials[prefabId] = gameObject;
                RectView rv = gameObject.GetComponent<RectView>();
                if (rv != null)
                {
                    rv.VIEW_PORT_CLICK.AddListener(() => { ClickOnPortView(prefabId); });
                }
            }
            if (_CurrentTutorial != null && _CurrentTutorial != _Tutorials[prefabId])
            {
                _CurrentTutorial.SetActive(false);
            }
            _CurrentTutorial = _Tutorials[prefabId];
            _CurrentTutorial.SetActive(true);
            ScreenHolder.Instance.DisableBackButton(true);
        }

    }
}
