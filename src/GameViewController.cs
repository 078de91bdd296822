/*
 * Switches the game's UI between full-screen panels, toggles the zoom overlay, and keeps HUD
 * counters and control-selection buttons current. Every panel change goes through ShowScreen,
 * which hides the panel in _currentScreen before showing the new one, so one tracked panel is
 * visible at a time. Pause, resume, win and game-over register one-shot callbacks on a panel's
 * animation events before showing it. Initialise must run before SetLevelButtonsLocked, because
 * the level-button list is only filled there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameViewController : MonoBehaviour
{
    [SerializeField]
    private UiScreens _uiScreens;

    [Header("UI Components")]
    [SerializeField]
    private GameObject _repairButton;
    [SerializeField]
    private Slider _zoomSlider;
    [SerializeField]
    private GameObject _hudParent;
    [SerializeField]
    private Text _shootsCountText;
    [SerializeField]
    private Text _deersCount;
    [SerializeField]
    private SelectionButton _wheelSelectionButton;
    [SerializeField]
    private SelectionButton _buttonsSelectionButton;
    [SerializeField]
    private SelectionButton _accelerometerSelectionButton;
    [SerializeField]
    private MessageBoxView _messageBox;

    [Header("Prefabs")]
    [SerializeField]
    private PreClosePopup preClosePopupPrefab;

    /// <summary>
    /// Tracks whether the zoom overlay is shown; OnZoomButtonClick flips it and Clear resets it.
    /// </summary>
    private bool _isZoomViewEnabled;

    private List<LevelButton> levelButtons;
    /// <summary>
    /// The panel most recently passed to ShowScreen; it stays null until the first call, so that
    /// call hides nothing.
    /// </summary>
    private CanvasAlpha _currentScreen;
    private PreClosePopup _preClosePopup;

    public void Initialise()
    {
        // The scene is searched only while the list is missing or empty, so later calls keep the
        // buttons found the first time. FindObjectsOfType returns only active objects.
        if (levelButtons == null || levelButtons.Count == 0)
        {
            levelButtons = new List<LevelButton>(FindObjectsOfType<LevelButton>());
        }
    }

    public void HideHud()
    {
        _hudParent.SetActive(false);
    }

    public void ShowHud()
    {
        _hudParent.SetActive(true);
    }

    public void ShowPreClosePopup(Action OnYesButtonClicked, Action OnNoButtonCLicked, Action OnRateButtonClicked)
    {
        // The call toggles the popup: with none alive it creates one, otherwise it dismisses the
        // current one. Unity's overloaded bool check also treats a destroyed popup as missing, so
        // a new one is built in that case.
        if (!_preClosePopup)
        {
            PreClosePopup popup = Instantiate(preClosePopupPrefab);
            popup.Initialise(OnYesButtonClicked, OnNoButtonCLicked, OnRateButtonClicked);
            _preClosePopup = popup;
        }
        else
        {
            _preClosePopup.Dismiss();
        }
    }

    public void SwitchGameMode(GameMode gameMode)
    {
        // Exactly one of the two control views is shown; any other GameMode value changes nothing.
        switch (gameMode)
        {
            case GameMode.CAR:
                _uiScreens.sniperControlView.Hide();
                _uiScreens.carControlView.Show();
                break;
            case GameMode.SNIPER:
                _uiScreens.sniperControlView.Show();
                _uiScreens.carControlView.Hide();
                break;
        }
    }

    public void ShowGamePlayScreen()
    {
        ShowScreen(_uiScreens.gamePlayScreen);
    }

    public void ShowPauseScreen(Action afterPause)
    {
        // The handler removes the pause screen's after-end events once it has run, so afterPause
        // fires once per call instead of piling up on later pauses.
        _uiScreens.pauseScreen.AddEvent(() =>
        {
            afterPause.Invoke();
            _uiScreens.pauseScreen.RemoveAfterEndEvents();
        }, AnimationEventType.AFTER_END);

        ShowScreen(_uiScreens.pauseScreen);
    }

    public void Resume(Action beforeResume)
    {
        // The callback hangs on the pause screen's BEFORE_START event, while the panel shown is
        // the gameplay screen; ShowScreen hides the pause screen when it is the current one. The
        // handler then removes itself, so beforeResume runs once.
        _uiScreens.pauseScreen.AddEvent(() =>
        {
            beforeResume.Invoke();
            _uiScreens.pauseScreen.RemoveBeforeStartEvents();
        }, AnimationEventType.BEFORE_START);

        ShowScreen(_uiScreens.gamePlayScreen);
    }

    public bool OnZoomButtonClick()
    {
        // Returns the new state. The slider goes back to 0 only when zoom is switched off, so the
        // next zoom starts unscaled.
        if (_isZoomViewEnabled)
        {
            _uiScreens.zoomView.Hide();
        }
        else
        {
            _uiScreens.zoomView.Show();
        }

        _isZoomViewEnabled = !_isZoomViewEnabled;

        if (!_isZoomViewEnabled)
        {
            _zoomSlider.value = 0;
        }

        return _isZoomViewEnabled;
    }

    public void Clear()
    {
        // Unlike OnZoomButtonClick, this forces the non-zoomed state whatever the current state
        // is.
        _zoomSlider.value = 0;
        _uiScreens.zoomView.Hide();
        _isZoomViewEnabled = false;
    }

    public void SetLevelButtonsLocked(int unlockedLevel)
    {
        foreach (LevelButton button in levelButtons)
        {
            // A button is locked only when its number is above unlockedLevel. For example,
            // unlockedLevel 3 leaves levels 1 to 3 open and locks 4 and above.
            button.SetLocked(unlockedLevel < button.LevelNumber);
        }
    }

    public void ShowInitialScreen()
    {
        ShowScreen(_uiScreens.initialScreen);
    }

    public void ShowWonScreen(string accuracy, string firedShots, string headShots, string bodyShots, Action afterShow)
    {
        // The result view is filled before the panel is shown. The handler clears every event on
        // the panel after afterShow, so the callback runs once.
        _uiScreens.wonScreen.GetComponent<WonView>().Initialise(accuracy, firedShots, headShots, bodyShots);
        _uiScreens.wonScreen.AddEvent(() =>
        {
            afterShow.Invoke();
            _uiScreens.wonScreen.RemoveAllEvents();
        }, AnimationEventType.AFTER_END);

        ShowScreen(_uiScreens.wonScreen);
    }

    public void ShowGameOver(Action afterShow, string reason)
    {
        _uiScreens.gameOverScreen.AddEvent(() =>
        {
            afterShow.Invoke();
            _uiScreens.gameOverScreen.RemoveAllEvents();
        }, AnimationEventType.AFTER_END);

        _uiScreens.gameOverScreen.GetComponent<GameOverView>().Initialise(reason);

        ShowScreen(_uiScreens.gameOverScreen);
    }

    public void ShowLevelSelectScreen()
    {
        ShowScreen(_uiScreens.levelSelectScreen);
    }

    public void SetRepairButtonActive(bool active)
    {
        _repairButton.SetActive(active);
    }

    public void UpdateShootsCountText(int currentShootCount, int levelShootCount)
    {
        _shootsCountText.text = string.Format(Constants.INFO_SHOW_FORMAT, currentShootCount, levelShootCount);
    }

    public void UpdateDeersCountText(int currentDeersCount, int levelDeersCount)
    {
        _deersCount.text = string.Format(Constants.INFO_SHOW_FORMAT, currentDeersCount, levelDeersCount);
    }

    public void ShowMessageBox(string message, bool hideAuto, float waitTime)
    {
        _messageBox.Show(message, hideAuto, waitTime);
    }

    public void UpdateControlType(CarControlType carControlType)
    {
        // One of the three buttons gets the selected sprite and the other two get the normal one;
        // an unmatched value leaves all three as they are.
        switch (carControlType)
        {
            case CarControlType.ACCELERATION:
                _accelerometerSelectionButton.SetSelected();
                _wheelSelectionButton.SetNormal();
                _buttonsSelectionButton.SetNormal();
                break;
            case CarControlType.WHEEL:
                _wheelSelectionButton.SetSelected();
                _buttonsSelectionButton.SetNormal();
                _accelerometerSelectionButton.SetNormal();
                break;
            case CarControlType.BUTTONS:
                _buttonsSelectionButton.SetSelected();
                _wheelSelectionButton.SetNormal();
                _accelerometerSelectionButton.SetNormal();
                break;
        }
    }

    private void ShowScreen(CanvasAlpha screen)
    {
        if (_currentScreen)
        {
            _currentScreen.Hide();
        }

        screen.Show();
        _currentScreen = screen;
    }

    private void Start()
    {
        ShowScreen(_uiScreens.initialScreen);
    }
}
