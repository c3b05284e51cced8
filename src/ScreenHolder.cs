/*
 * Controls which full screen and which stack of popups are visible. ShowScreen finds or registers
 * a ScreenItem, pushes popups onto _openedPopups, loads the prefab from Resources by id when
 * needed, and opens it either at once or after a short preloader delay. One full screen is tracked
 * in _currentScreenItem, and popups stack above it with the last list entry on top. The close
 * methods reveal whatever lies next below. Signals report allocation, screen changes (also
 * forwarded to analytics) and popup closes, and the Escape key drives back navigation.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.extensions;
using Assets.External_Assets.Utils.screenshot;
using Assets.External_Assets.Utils.time;
using Assets.Main.src.app.components;
using Assets.Main.src.app.screens;
using Assets.Main.src.app.screens.components;
using Assets.Main.src.app.screens.levelScreen;
using Assets.Main.src.app.specialOffer;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScreenHolder : MonoBehaviour
{
    public GameObject PreloaderContailer;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened holder is the one reached through it.
    /// </summary>
    public static ScreenHolder Instance;

    public ScreenItem _currentScreenItem;

    /// <summary>
    /// This is the registry of every known screen id. Ids that ShowScreen has not seen before are
    /// added here as popups.
    /// </summary>
    private readonly List<ScreenItem> _screens = new List<ScreenItem>();

    /// <summary>
    /// Popups in opening order; the last entry is the visible top and the one that back navigation
    /// and CloseLastPopup act on.
    /// </summary>
    public List<ScreenItem> _openedPopups = new List<ScreenItem>();
    public strange.extensions.signal.impl.Signal<string> SIGNAL_SCREEN_ALOCATED = new strange.extensions.signal.impl.Signal<string>();
    public strange.extensions.signal.impl.Signal<string> SIGNAL_SCREEN_CHANGED = new strange.extensions.signal.impl.Signal<string>();
    public strange.extensions.signal.impl.Signal<string, bool> SIGNAL_CLOSE_POPUP = new strange.extensions.signal.impl.Signal<string, bool>();

    private ListaTopScript _listaTop;

    private bool m_DisableBackButton = false;

    private void Awake()
    {
        Instance = this;

        // Every screen-changed dispatch is forwarded to analytics as a screen open.
        SIGNAL_SCREEN_CHANGED.AddListener(HandlerSignalScreenChanged);
    }

    public void InitScreensAfterLoading()
    {
        // The main menu opens without a preloader. The level screen has InitPreloader set, so
        // ShowScreenItem shows loading before each opening.
        AddCustomScreenItem(new ScreenItem("MainMenuScreen", Instantiate<GameObject>(Resources.Load<GameObject>("MainMenuScreen")), false, false, false, false));
        AddCustomScreenItem(new ScreenItem("LevelScreen", Instantiate<GameObject>(Resources.Load<GameObject>("LevelScreen")), false, false, true, false));
    }

    public void AddCustomScreenItem(ScreenItem item)
    {
        // A duplicate id is rejected and reported through TrackException; the existing entry stays
        // registered.
        if (GetScreenById(item.ScreenId).IsNullOrDestroyed())
        {
            _screens.Add(item);

            if (item.Screen != null)
            {
                // Passing false keeps the prefab's local layout under the holder. The screen stays
                // inactive until it is shown.
                item.Screen.transform.SetParent(transform, false);

                item.Screen.SetActive(false);
            }
        }
        else
        {
            AnalyticsWrapper.TrackException(GetType().Name + System.Reflection.MethodBase.GetCurrentMethod().Name + "/ error:Pozor pridavas screenItem ktory uz exituje ScreenId:" + item.ScreenId);
        }
    }

    /// <summary>
    /// Returns the first entry with a matching id, or null when none exists.
    /// </summary>
    public ScreenItem GetScreenById(string screenId)
    {
        return _screens.FirstOrDefault(screenItem => screenItem.ScreenId == screenId);
    }

    /// <summary>
    /// The game object is destroyed and the entry removed. A later ShowScreen with the same id
    /// registers it again with the popup defaults.
    /// </summary>
    public void DestroyScreenById(string screenId)
    {
        var i = GetScreenById(screenId);

        if (!i.IsNullOrDestroyed())
        {
            Destroy(i.Screen);

            _screens.Remove(i);
        }
    }

    public void ShowScreen(string screenId, params object[] initParams)
    {
        // Reopening the topmost popup is ignored. Only the top entry is compared, not the rest of
        // the stack.
        if (_openedPopups.Count > 0 && _openedPopups[_openedPopups.Count - 1].ScreenId == screenId) { return; }

        var screenItem = _screens.Find(x => x.ScreenId == screenId);

        if (screenItem == null)
        {
            // An unknown id gets popup defaults: it is a popup, it hides screens under it and it
            // uses no preloader.
            screenItem = new ScreenItem(screenId, null, true, true, false, false);

            _screens.Add(screenItem);
        }

        // The item is pushed before its object is created or shown, so during a preloader delay
        // the stack already contains it.
        AlocateScreen(screenItem);

        if (screenItem.Screen == null)
        {
            // FirstTimePreloader matters only when the object still has to be created. Creation is
            // deferred by 0.1 after the loading overlay is shown. If InitPreloader is also set, a
            // second 0.1 delay follows in ShowScreenItem.
            if (screenItem.FirstTimePreloader)
            {
                ShowLoading();

                CallBackManager.Instance.AddCallBack(0.1f, () =>
                {
                    InitScreenItemGameObject(screenItem);

                    ShowScreenItem(screenItem, initParams);
                });
            }
            else
            {
                InitScreenItemGameObject(screenItem);

                ShowScreenItem(screenItem, initParams);
            }
        }
        else
        {
            ShowScreenItem(screenItem, initParams);
        }
    }

    private void AlocateScreen(ScreenItem screenItem)
    {
        if (screenItem.IsPopup)
        {
            _openedPopups.Add(screenItem);

            SIGNAL_SCREEN_ALOCATED.Dispatch(screenItem.ScreenId);
        }
        else
        {
            SIGNAL_SCREEN_ALOCATED.Dispatch(screenItem.ScreenId);
        }
    }

    private void InitScreenItemGameObject(ScreenItem screenItem)
    {
        if (screenItem.Screen == null)
        {
            // The ScreenId doubles as the Resources path of the prefab, so every id shown this way
            // needs a matching resource.
            screenItem.Screen = Instantiate<GameObject>(Resources.Load<GameObject>(screenItem.ScreenId));

            screenItem.Screen.transform.SetParent(transform, false);

            screenItem.Screen.SetActive(false);
        }
    }

    public void ShowLoading()
    {
        // The previous screenshot sprite and its texture are destroyed before a new one is
        // captured, so only one is ever held.
        HideLoading();

        var img = PreloaderContailer.GetComponent<Image>();

        if (img.sprite != null)
        {
            Destroy(img.sprite.texture);

            Destroy(img.sprite);
        }

        img.sprite = ScreenshotHelper.TakeScreenshot(200, 2, 2);

        img.material = SharedMST.Instance.MATERIAL_BASIC_TINT;

        // A 0.4 grey darkens the preloader backdrop more than the 0.6 tint that popup backgrounds
        // use.
        img.color = new Color(0.4f, 0.4f, 0.4f);

        if (img != null && img.sprite != null)
        {
            var rcf = img.gameObject.GetComponent<RectTransform>();

            if (rcf != null)
            {
                // The bottom edge is pushed _DefaultOffsetY below and the top edge _DefaultOffsetY
                // above, making the rect that much taller on both sides.
                rcf.offsetMin = new Vector2(rcf.offsetMin.x, -CanvasScalerCustom.Instance._DefaultOffsetY);

                rcf.offsetMax = new Vector2(rcf.offsetMax.x, CanvasScalerCustom.Instance._DefaultOffsetY);
            }
        }

        PreloaderContailer.SetActive(true);
    }

    public void HideLoading()
    {
        PreloaderContailer.SetActive(false);
    }

    /// <summary>
    /// There are four paths: popup or full screen, each with or without the loading overlay.
    /// InitPreloader shows the overlay on every opening, unlike FirstTimePreloader.
    /// </summary>
    private void ShowScreenItem(ScreenItem screenItem, params object[] initParams)
    {
        if (screenItem.IsPopup)
        {
            if (screenItem.InitPreloader)
            {
                ShowLoading();

                CallBackManager.Instance.AddCallBack(0.1f, () =>
                {
                    OpenPopup(screenItem, initParams);
                });
            }
            else
            {
                OpenPopup(screenItem, initParams);
            }
        }
        else
        {
            if (screenItem.InitPreloader)
            {
                ShowLoading();

                CallBackManager.Instance.AddCallBack(0.1f, () =>
                {
                    OpenScreen(screenItem, initParams);
                });
            }
            else
            {
                OpenScreen(screenItem, initParams);
            }
        }
    }

    private void OpenScreen(ScreenItem screenItem, params object[] initParams)
    {
        // The overlay is hidden whether or not it was shown.
        HideLoading();

        // The previous full screen fades out and is deactivated before the new one replaces it.
        if (_currentScreenItem != null && _currentScreenItem.Screen != null)
        {
            _currentScreenItem.Screen.GetComponent<IScreenView>().FadeOut();

            _currentScreenItem.Screen.SetActive(false);
        }

        _currentScreenItem = screenItem;

        // Init runs while the object is still inactive; FadeIn runs only after it is activated.
        screenItem.Screen.GetComponent<IScreenView>().Init(initParams);

        screenItem.Screen.SetActive(true);

        screenItem.Screen.GetComponent<IScreenView>().FadeIn();

        SIGNAL_SCREEN_CHANGED.Dispatch(screenItem.ScreenId);
    }

    private void OpenPopup(ScreenItem screenItem, params object[] initParams)
    {
        HideLoading();

        // The background is captured before the popup is activated, so it pictures what lies
        // beneath.
        screenItem.Screen.GetComponent<IScreenView>().RenderBackground();

        screenItem.Screen.GetComponent<IScreenView>().Init(initParams);

        screenItem.Screen.SetActive(true);

        // Making it the last sibling draws the popup above every other screen under the holder.
        screenItem.Screen.transform.SetAsLastSibling();

        screenItem.Screen.GetComponent<IScreenView>().FadeIn();

        screenItem.Screen.GetComponent<IScreenView>().TextMeshProAndroidFix();

        if (screenItem.HideScreensUnder)
        {
            if (_currentScreenItem.Screen != null)
            {
                _currentScreenItem.Screen.SetActive(false);
            }

            // The loop stops at Count - 1 because the last entry is this popup, pushed earlier by
            // AlocateScreen. With three popups, indices 0 and 1 are hidden.
            for (var i = 0; i < _openedPopups.Count - 1; i++)
            {
                _openedPopups[i].Screen.SetActive(false);
            }
        }

        SIGNAL_SCREEN_CHANGED.Dispatch(screenItem.ScreenId);
    }

    public void CloseAllPopups()
    {
        // Popups close from the top down, and each close signal carries true to mark a close-all.
        // The base screen is then reactivated and reported.
        for (var i = _openedPopups.Count - 1; i >= 0; i--)
        {
            ClosePopUp(_openedPopups[i], true);
        }

        SIGNAL_SCREEN_CHANGED.Dispatch(_currentScreenItem.ScreenId);

        _currentScreenItem.Screen.SetActive(true);
    }

    public void CloseLastPopup(bool forceClose = false)
    {
        if (_openedPopups.Count > 0)
        {
            // A popup whose CanClose returns false stays open unless forceClose is set.
            if (!_openedPopups[_openedPopups.Count - 1].Screen.GetComponent<IScreenView>().CanClose() && !forceClose)
            {
                return;
            }
        }

        if (_openedPopups.Count > 0)
        {
            var openPopUp = _openedPopups[_openedPopups.Count - 1];

            ClosePopUp(openPopUp, false);
        }

        // After the close, the next popup is reactivated and reported. If none remain, the base
        // screen is reactivated, but it is reported only when it had been hidden.
        if (_openedPopups.Count > 0)
        {
            _openedPopups[_openedPopups.Count - 1].Screen.SetActive(true);

            SIGNAL_SCREEN_CHANGED.Dispatch(_openedPopups[_openedPopups.Count - 1].ScreenId);
        }
        else
        {
            if (_currentScreenItem.Screen.activeSelf == false)
            {
                _currentScreenItem.Screen.SetActive(true);

                SIGNAL_SCREEN_CHANGED.Dispatch(_currentScreenItem.ScreenId);
            }
        }
    }

    public void ClosePopup(string popUpId)
    {
        // This can close a popup anywhere in the stack. The popup below is not reactivated; only
        // the base screen is restored, once the stack is empty.
        var popUp = _openedPopups.Find(x => x.ScreenId == popUpId);

        if (popUp != null)
        {
            ClosePopUp(popUp, false);

            if (_openedPopups.Count == 0 && _currentScreenItem != null)
            {
                if (_currentScreenItem.Screen.activeSelf == false)
                {
                    _currentScreenItem.Screen.SetActive(true);

                    SIGNAL_SCREEN_CHANGED.Dispatch(_currentScreenItem.ScreenId);
                }
            }
        }
    }

    private void ClosePopUp(ScreenItem item, bool actionCloseAll)
    {
        // FadeOut runs first, which in ScreenView frees the background screenshot, then the popup
        // is hidden and removed before the close signal goes out.
        item.Screen.GetComponent<IScreenView>().FadeOut();

        item.Screen.SetActive(false);

        _openedPopups.Remove(item);

        SIGNAL_CLOSE_POPUP.Dispatch(item.ScreenId, actionCloseAll);
    }

    public ListaTopScript GetListTop()
    {
        // The top bar is loaded lazily through LoadResourcesCache and loaded again if the cached
        // one was destroyed.
        if (_listaTop.IsNullOrDestroyed())
        {
            _listaTop = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ListaTop").GetComponent<ListaTopScript>();
        }

        return _listaTop;
    }

    private void HandlerSignalScreenChanged(string screenId)
    {
        AnalyticsWrapper.TrackScreenOpen(screenId);
    }

    public void DisableBackButton(bool disableBackButton)
    {
        m_DisableBackButton = disableBackButton;
    }

    private void NavigationBackClicked()
    {
        // While disabled, back presses are ignored entirely.
        if (m_DisableBackButton) return;

        if (_openedPopups.Count > 0)
        {
            // A top popup that refuses to close gets its own NavigationBackClicked; otherwise it
            // is closed normally.
            if (!_openedPopups[_openedPopups.Count - 1].Screen.GetComponent<IScreenView>().CanClose())
            {
                _openedPopups[_openedPopups.Count - 1].Screen.GetComponent<IScreenView>().NavigationBackClicked();
            }
            else
            {
                CloseLastPopup();
            }
        }
        else
        {
            // With no popups open, the main menu asks to exit by showing ExitGamePopup, which is
            // registered as a popup on first use. The level screen passes the press to the top bar
            // only while a level is loaded.
            if (_currentScreenItem.ScreenId == "MainMenuScreen")
            {
                ShowScreen("ExitGamePopup");
            }
            else if (_currentScreenItem.ScreenId == "LevelScreen")
            {
                if (LevelScreenView.Instance._currentLevel != null)
                {
                    ListaTopScript.Instace.BackButtonClick();
                }
            }
        }
    }

    private void Update()
    {
        // Escape is checked every frame, and Unity also reports the Android back button as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            NavigationBackClicked();
        }
    }
}
