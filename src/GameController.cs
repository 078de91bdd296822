/*
 * Runs the game: it loads levels, switches the player between driving and sniping, counts shots
 * and kills, and decides wins, losses and ads. Loading a level first runs Clear, which resets the
 * counters and the sub-controllers and returns to car mode. It then generates animals with
 * callbacks back into this class, places the car and, a few frames later, turns the car toward the
 * target. Time.timeScale is set to 0 behind the pause, win and loss screens, and set back to 1
 * before play continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
	[SerializeField]
	private ModeController _modeController;
	[SerializeField]
	private GameViewController _gameViewController;
	[SerializeField]
	private LevelsController _levelsController;
	[SerializeField]
	private SniperController _sniperController;
	[SerializeField]
	private CarController _carController;
	[SerializeField]
	private ArrowController _arrowController;
	[SerializeField]
	private AdmobManager _admobManager;

	private GameMode _gameMode;

	public int _currentLevel = 0;

	private int _shootCount;

	private int _headShoots;
	private int _bodyShoots;

	private int _gameOverCount = 0;

	private bool _gameOver = false;
	private bool _showInterstitial = false;

	/// <summary>
	/// Toggle called from the UI. Leaving the car needs permission from ModeController, and the car
	/// saves or restores its position.
	/// </summary>
	public void SwitchMode() {
		Time.timeScale = 1f;

		if( _gameMode == GameMode.CAR && !_modeController.CanSwitch ) {
			_gameViewController.ShowMessageBox("Have to be on ground to switch", true, 3f);
			return;
		}

		switch( _gameMode ) {
			case GameMode.CAR:
				_gameMode = GameMode.SNIPER;
				_carController.SetEnabled(false, true);
				_carController.SetCheckForRepair(false);
				break;
			case GameMode.SNIPER:
				_gameMode = GameMode.CAR;
				_carController.SetEnabled(true, true);
				_carController.SetCheckForRepair(true);
				break;
		}

		_modeController.SwitchMode(_gameMode);
		_gameViewController.SwitchGameMode(_gameMode);
		_arrowController.ModeSwitched(_gameMode);
	}

	/// <summary>
	/// Forces a mode without the ground check, without changing the repair watch and without saving
	/// or restoring the car's position.
	/// </summary>
	public void SwitchMode(GameMode gameMode) {
		_gameMode = gameMode;
		_modeController.SwitchMode(_gameMode);
		_gameViewController.SwitchGameMode(_gameMode);
		_arrowController.ModeSwitched(_gameMode);

		switch(_gameMode) {
			case GameMode.CAR:
				_carController.SetEnabled(true,false);
				break;
			case GameMode.SNIPER:
				_carController.SetEnabled(false,false);
				break;
		}
	}


	public void OnZoom(float value ) {
		// Multiplies the slider value by 20, so 0.5 becomes a zoom of 10.
		_sniperController.Zoom( value * 20f );
	}

	public void RepairCar() {
		_carController.RepairMesh();
		_carController.Reset();
	}

	public void SwitchCarControl( int controlType ) {
		var carControlType = (CarControlType) controlType;
		_carController.SetControlType(carControlType);
		PlayerData.ControlType = carControlType;
		_gameViewController.UpdateControlType(carControlType);
	}

	public void OnZoomButtonCLicked( ) {
		if( !_gameViewController.OnZoomButtonClick() ) {
			_sniperController.Zoom(0f);
		}
	}

	public void Pause() {
		_carController.SetIsKinematic(true);
		_carController.SetCheckForRepair(false);

		_gameViewController.ShowPauseScreen( delegate {
			Time.timeScale = 0f;
			_sniperController.SetActionCamPaused(true);
		});
	}

	public void Resume() {
		_gameViewController.Resume( delegate {
			Time.timeScale = 1f;
			_carController.SetIsKinematic(false);
			_carController.SetCheckForRepair(true);
			_sniperController.SetActionCamPaused(false);
		});
	}

	public void OnMoreGamesButtonClick() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=ru");
	}

	public void NextLevel( ) {
		_showInterstitial = true;
		OnLevelLoad();
	}

	public void Replay() {
		// Every third replay shows an interstitial ad and restarts the count.
		_gameOverCount++;
		if( _gameOverCount >= 3 ) {
			_gameOverCount = 0;
			_showInterstitial = true;
		}
		OnLevelLoad();
	}

	public void MenuFromGame( ) {
		Time.timeScale = 1f;
		Clear();
		_gameViewController.ShowInitialScreen();
	}

	private void Rate() {
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		GoogleAnalytics.Instance.LogEvent("Back Screen", "Rate Clicks");
		Application.OpenURL( string.Format(Constants.APP_URL_Format, Application.bundleIdentifier) );
	}

	private void OnLevelLoad( ) {
		Time.timeScale = 1f;
		// Clear has to come first, so the counters and the old animals are gone before the new
		// level is generated.
		Clear();
		_levelsController.Generate(_currentLevel, OnAnimalDie, OnAnimalScare);
		PositionCar();
		_carController.SetCheckForRepair(true);

		_gameViewController.ShowGamePlayScreen();
		_gameViewController.UpdateDeersCountText(0,_levelsController.CurrentLevelData.AnimalCount);
		_gameViewController.UpdateShootsCountText(Constants.MAX_SHOOT_COUNT,Constants.MAX_SHOOT_COUNT);
		_arrowController.FindTarget();

		// The arrow is only rotated in LateUpdate, so the car is turned toward it a few frames
		// later.
		StartCoroutine(faceToTarget());

		if(_showInterstitial) {
			_showInterstitial = false;
			_admobManager.ShowInterstitial();
		}
	}

	private void PositionCar() {
		var carPositionTransform = GameObject.Find(_levelsController.CurrentLevelData.CarPositionTransform).transform;
		_carController.SetCarPosition( carPositionTransform.position );
	}

	private void PreCloseYesButtonCLick() {
		GoogleAnalytics.Instance.LogEvent("Back Screen", "Yes Clicks");
		Application.Quit();
	}

	private void PreCloseNoButtonClick() {
		GoogleAnalytics.Instance.LogEvent("Back Screen", "No Clicks");
		AudioListener.volume = 1f;
	}

	private void ShowPreClose( ) {
		GoogleAnalytics.Instance.LogEvent("BackScreen", "Opened");
		_gameViewController.ShowPreClosePopup(PreCloseYesButtonCLick, PreCloseNoButtonClick, Rate);
		AudioListener.volume =0f;
	}

	private void OnWin() {
		_carController.SetCheckForRepair(false);
		StartCoroutine(waitAndShowWin());
	}

	private void OnGameOver(string reason) {
		_carController.SetCheckForRepair(false);
		_gameViewController.ShowGameOver(delegate { 
			Time.timeScale = 0f;
		}, reason);
	}

	private void OnShoot() {
		_shootCount++;
		_gameViewController.UpdateShootsCountText(Constants.MAX_SHOOT_COUNT - _shootCount,Constants.MAX_SHOOT_COUNT);
		// Game over only starts once the count is above the maximum, which is the shot after the
		// maximum is reached.
		if( _shootCount > Constants.MAX_SHOOT_COUNT ) {
			StartCoroutine(waitAndShowGameOver(0f, "Level Failed"));
		}
	}

	private void OnCarDamage() {
		_gameViewController.SetRepairButtonActive(true);
	}

	private void OnCarRepair() {
		_gameViewController.SetRepairButtonActive(false);
	}

	private void OnAnimalDie(Hit_Body hitBody) {
		// Head and body kills both count toward the level's animal total. Reaching that total
		// wins, and the arrow then looks for the next tagged animal.
		switch(hitBody.hitType) {
			case HitType.BODY:
				_bodyShoots++;
				break;
			case HitType.HEAD:
				_headShoots++;
				break;
		}

		_gameViewController.UpdateDeersCountText(_headShoots + _bodyShoots, _levelsController.CurrentLevelData.AnimalCount );

		if( _headShoots + _bodyShoots >= _levelsController.CurrentLevelData.AnimalCount ) {
			OnWin();
		}

		_arrowController.FindTarget();
	}

	private void OnAnimalScare() {
		// Once a game over has started, further scares are ignored.
		if( _gameOver ) {
			return;
		}

		StartCoroutine(waitAndShowGameOver(1f, "Deer Got Spooked"));
	}

	private void InitialiseLevelButtons() {
		var levelButtons = FindObjectsOfType<LevelButton>();
		foreach( var button in levelButtons ) {
			button.SetClickHandler(OnLevelButtonClicked);
		}
	}

	private void OnLevelButtonClicked( int levelNumber ) {
		_currentLevel = levelNumber;
		_showInterstitial = true;
		OnLevelLoad();
		// Records the car's transform right after loading, and CarController.Clear restores it
		// later.
		_carController.GetDefaultTransform();
	}

	private void Clear() {
		_shootCount = 0;
		_bodyShoots = 0;
		_headShoots = 0;

		_levelsController.Clear();
		_carController.Clear();
		_sniperController.Clear();
		_gameViewController.Clear();

		_gameOver = false;

		SwitchMode(GameMode.CAR);
	}

	private void GetControllers( ) {
		if( !_gameViewController ) {
			_gameViewController = FindObjectOfType<GameViewController>();
		}

		if( !_levelsController ) {
			_levelsController = FindObjectOfType<LevelsController>();
		}

		if( !_sniperController ) {
			_sniperController = FindObjectOfType<SniperController>();
		}

		if( !_carController ) {
			_carController = FindObjectOfType<CarController>();
		}

		var actionCam = FindObjectOfType<AS_ActionCamera>();
		actionCam.SetActionPresetHandlers(
			_gameViewController.HideHud, 
			_gameViewController.ShowHud);

		if( !_modeController ) {
			_modeController = FindObjectOfType<ModeController>();
		}
	}

	private IEnumerator waitAndShowWin() {
		yield return new WaitForSeconds(1f);

		// The level index stops at 20, so winning level 20 leads to level 20 again.
		if( _currentLevel < 20 ) {
			_currentLevel++;
		}

		if( PlayerData.UnlockedLevel < _currentLevel ) {
			PlayerData.UnlockedLevel = _currentLevel;
			_gameViewController.SetLevelButtonsLocked(PlayerData.UnlockedLevel);
		}

		int rightShots = _headShoots + _bodyShoots;
		// Accuracy is kills divided by shots, as a percentage. For example, 4 kills in 6 shots
		// gives 66.67, which is shown as "67".
		float accuracy = (float) rightShots / _shootCount * 100f;

		_gameViewController.ShowWonScreen(	accuracy.ToString("0"), 
			                                  _shootCount.ToString(), 
			                                  _headShoots.ToString(), 
			                                  _bodyShoots.ToString(), 
			                                  delegate { 
			Time.timeScale = 0f;
		});
	}

	private IEnumerator waitAndShowGameOver( float timeToWait, string reason ) {
		// The flag is set before the wait, so a scare during the delay does not start a second
		// game over.
		_gameOver = true;
		_gameViewController.HideHud();
		yield return new WaitForSeconds(timeToWait);
		_gameViewController.ShowHud();
		OnGameOver(reason);
	}

	private IEnumerator faceToTarget() {
		// Three end-of-frame waits give the new level and the arrow time to update before the
		// arrow's rotation is copied onto the car.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		_carController.FaceToTarget(_arrowController.GetArrowRotation());

		yield return new WaitForEndOfFrame();
		_carController.LookAtCar();
	}

	private void Awake() {
		GetControllers();

		// -1 is SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;
	}

	private void Start( ) {
		PlayerData.LoadSavedData();

		_gameViewController.SwitchGameMode(GameMode.CAR);
		_gameViewController.Initialise();
		_gameViewController.SetLevelButtonsLocked(PlayerData.UnlockedLevel);
		_gameViewController.UpdateControlType(PlayerData.ControlType);
		_carController.SetControlType(PlayerData.ControlType);
		_carController.SetDamageHandlers(OnCarDamage, OnCarRepair);
		_sniperController.Initialise(OnShoot);

		_modeController.SwitchMode(GameMode.CAR);

		InitialiseLevelButtons();
	}

	private void Update() {
		// Escape, which is also the Android back button, opens the quit prompt and mutes the
		// audio.
		if( Input.GetKeyDown(KeyCode.Escape) ) {
			ShowPreClose();
		}
	}
}
