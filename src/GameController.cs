/*
 * Runs the game session around a shared AppModel. Awake signs in to Google Play Games, PlayGame
 * resets the run counters and the level and starts the climber, and Update shows the main menu
 * once AppModel._alive turns false. A paid continue runs as a coroutine that scrolls the level
 * back, charges coins and revives the climber, while isWaitingForContinue keeps the menu hidden.
 * The class also pauses through time scale and audio, loads the upgrade scene additively once, and
 * refreshes the continue button's price and availability.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GameController : MonoBehaviour
{
	public GameObject _mainMenu;
	public GameObject _climberPrefab; 

	public GameObject _climber;
	public GameObject _input;
	public GameObject _startBackground, _startBackgroundPrefab;
	public GameObject _levelSections;
	public GameObject _pauseButton;
	public GameObject _continueButton;
	public GameObject _purchaseDialog;

	public Text _highscoreLabel;

	public SectionSpawner _sectionSpawner;

	private ClimberController climberController;
	private SectionSpawner sectionSpawner;
	private bool mainMenuVisible;
	private AudioSource music;
	private bool hasPlayed;
	private bool isWaitingForContinue;
	private GameObject upgradeScene;

	void Awake()
	{
		InitializeGooglePlayServices();
		Application.targetFrameRate = 60;
		RPAnalytics.TrackEvent("startup");
	}

	void Start() 
	{
		sectionSpawner = _levelSections.GetComponent<SectionSpawner>();
		climberController = _climber.GetComponent<ClimberController>();
		music = GetComponent<AudioSource>();
		AudioListener.pause = false;
	}

	private void InitializeGooglePlayServices()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.InitializeInstance(config);

		PlayGamesPlatform.Activate();
		// Sign-in is asynchronous. Score labels are spawned only after it succeeds, through the
		// inspector-assigned _sectionSpawner rather than the one fetched in Start.
		Social.localUser.Authenticate((bool success) => 
		{
			AppModel._gameServicesActive = success;
			if(AppModel._gameServicesActive) _sectionSpawner.SpawnScoreLabels();
		});
	}

	void Update() 
	{
		// mainMenuVisible makes this run once per death. It clears again only when HideMainMenu is
		// called.
		if (!mainMenuVisible && !AppModel._alive && !isWaitingForContinue) 
		{
			ShowMainMenu();
			TutorialController.DeathTutorial();
		}
	}

	public void PlayGame() 
	{
		HideMainMenu();
		EnableInput();

		if (_startBackground != null) Destroy(_startBackground);
		if (AppModel._tutorialVisible) TutorialController.HideTutorial();
		_startBackground = Instantiate(_startBackgroundPrefab, new Vector3(0, 0, 0.0f), Quaternion.identity);

		AppModel._continueCount = 0;
		AppModel._currentDistance = 0.0f;
		AppModel._coinsCollected = 0;

		// ResetLevel runs only from the second game on, once hasPlayed has been set.
		if (hasPlayed) sectionSpawner.ResetLevel();

		climberController.ResetClimber(ClimberSide.Left);
		climberController.StartClimbing();

		StartMusic();
		hasPlayed = true;
		RPAnalytics.TrackEvent("play");
	}

	public void PauseGame()
	{
		DisableInput();
		AudioListener.pause = true;
		// A zero time scale also halts scaled-time waits such as those in DoContinue.
		Time.timeScale = 0;
		RPAnalytics.TrackEvent("pause");
	}

	public void UnPauseGame()
	{
		EnableInput();
		AudioListener.pause = false;
		Time.timeScale = 1;
		RPAnalytics.TrackEvent("unpause");
	}

	public void ShowUpgradeScene()
	{
		if (AppModel._tutorialVisible) TutorialController.HideTutorial();
		// The scene is loaded only the first time. Later calls reactivate the root found after
		// that load.
		if (upgradeScene) upgradeScene.SetActive(true);
		else StartCoroutine(LoadUpgradeScene());
		RPAnalytics.TrackEvent("gotoUpgrade");
	}

	public void ShowLeaderboards()
	{
		if (AppModel._gameServicesActive) PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
		RPAnalytics.TrackEvent("leaderboard");
	}

	public void ShowAchievements()
	{
		if (AppModel._gameServicesActive) Social.ShowAchievementsUI();
		RPAnalytics.TrackEvent("achievments");
	}

	public void ShowPurchaseDialog()
	{
		_purchaseDialog.SetActive(true);
		RPAnalytics.TrackEvent("noAds");
	}

	public void PurchaseContinue()
	{
		StartCoroutine(DoContinue());
	}

	private int ContinueCost()
	{
		// The cost doubles with each continue in the current run: 20, 40, 80 and 160 for counts 0
		// to 3.
		return 20 * (1 << AppModel._continueCount); 
	}

	private IEnumerator DoContinue()
	{
		var offset = AppModel._obstacle.transform.position.y - AppModel._climberDeathPosition.y;
		// Example: an obstacle at y 2.5 and a death at y 2.0 give an offset of 0.5. With the
		// default distance of 3, the speed is set to -2.5 for one second, then to zero.
		var scrollBackDistance = ScrollBackDistanceFor(AppModel._obstacle) - offset;

		HideMainMenu();
		AppModel._currentSpeed = -scrollBackDistance;
		// Keeps Update from reopening the menu while AppModel._alive is still false during the
		// scroll back.
		isWaitingForContinue = true;

		// The balance is compared with the cost only in UpdateContinueButton, which decides
		// whether the button is enabled.
		AppModel._data._coinCount -= ContinueCost();
		AppModel._continueCount++;
		AppModel._data._totalContinueCount += 1;

		yield return new WaitForSeconds(1.0f);

		AppModel._currentSpeed = 0;

		yield return new WaitForSeconds(0.3f);

		AppModel._alive = true;
		isWaitingForContinue = false;
		climberController.GetReadyForContinue();
		EnableInput();
		RPAnalytics.TrackEvent("continue");
	}

	private float ScrollBackDistanceFor(GameObject obstacle)
	{
		float scrollBackDistance = 3;

		if (obstacle.GetComponent<WoodpeckerObstacle>()) scrollBackDistance = 4.2f;
		else if (obstacle.CompareTag("WoodpeckerPoo")) scrollBackDistance = 4.0f;

		return scrollBackDistance;
	}

	public IEnumerator LoadUpgradeScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("UpgradeScene", LoadSceneMode.Additive);

		yield return async;

		// Takes the first object tagged UpgradeScene once loading ends, and points its canvas at
		// the main camera.
		upgradeScene = GameObject.FindGameObjectsWithTag("UpgradeScene")[0];
		var upgradeCanvas = upgradeScene.GetComponentInChildren<Canvas>();
		upgradeCanvas.worldCamera = Camera.main;
	}

	private void ShowMainMenu()
	{
		_highscoreLabel.text = "Best " + AppModel._data._highscore;

		mainMenuVisible = true;
		_mainMenu.SetActive(true);
		_pauseButton.SetActive(false);

		DisableInput();
		UpdateContinueButton();
		StopMusic();
	}

	private void HideMainMenu()
	{
		mainMenuVisible = false;
		_mainMenu.SetActive(false);
		_pauseButton.SetActive(true);
	}

	public void EnableInput()
	{
		_input.GetComponent<BoxCollider2D>().enabled = true;
	}

	public void DisableInput()
	{
		_input.GetComponent<BoxCollider2D>().enabled = false;
	}

	public void StartMusic()
	{
		music.Play();
	}

	public void StopMusic()
	{
		music.Stop();
	}

	public void UpdateContinueButton()
	{
		_continueButton.SetActive(hasPlayed);
		if (hasPlayed)
		{
			_continueButton.GetComponentInChildren<Text>().text = "Continue (" + ContinueCost() + ")";
			// The button is usable only when coins cover the current cost. For example, 30 coins
			// against a cost of 40 leaves it disabled.
			_continueButton.GetComponent<ButtonScript>()._enabled = AppModel._data._coinCount >= ContinueCost();
			_continueButton.GetComponent<ButtonScript>().SetGrayscale();
		}
	}
}
