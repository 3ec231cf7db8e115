// The prefabs and scenes that the Unity editor would hold, built in code; the art is blank placeholders.
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every prefab and both scenes in code and keeps static handles to the parts that Host
/// reads and clicks. Each field stays null until the builder that sets it has run. The main scene
/// sets most of them; BuildUpgradeScene sets upgrade, level and upgradeCoins.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Keyed by the name given to Button, which is also the label text. A second button under the
	/// same name replaces the first entry.
	/// </summary>
	public static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
	public static GameController game;
	public static ClimberController climber;
	public static GameObject input, menu, pauseOverlay, review, purchaseDialog, adBackdrop;
	public static TutorialController tutorial;
	public static PurchaseController purchase;
	public static Text best, distance, coins, reviewText, purchaseText;
	public static GameObject scoreCanvas;
	public static UpgradeController upgrade;
	public static Text level, upgradeCoins;
	public static SoundToggleButton sound;
	public static SkyController sky;
	public static Transform clouds, birds, leaves;

	/// <summary>
	/// Shared by every RandomSound and every button: index 0 is each button's enabled sound, index
	/// 1 its disabled sound.
	/// </summary>
	private static readonly AudioClip[] clips = { new AudioClip("clip_a", 0.5f), new AudioClip("clip_b", 0.5f) };
	private static readonly Material color = new Material("Color"), grayscale = new Material("Grayscale");
	/// <summary>
	/// Both clips answer the Release trigger and differ only in the Enabled bool: true fires
	/// OnClick after 0.1 s, false fires OnDisabled.
	/// </summary>
	private static readonly AnimatorController buttonController = Controller(
		new AnimationClip { trigger = "Release", boolName = "Enabled", boolValue = true, length = 0.1f, eventName = "OnClick" },
		new AnimationClip { trigger = "Release", boolName = "Enabled", boolValue = false, length = 0.1f, eventName = "OnDisabled" });

	/// <summary>
	/// Clearing buttons first drops entries from an earlier start. BuildMainScene loads
	/// Prefabs/section and other prefabs through Resources.Load, so those prefabs must be
	/// registered before that scene is built.
	/// </summary>
	public static void Register()
	{
		buttons.Clear();
		Engine.Hold(RegisterPrefabs);
		SceneManager.Register("MainScene", BuildMainScene);
		SceneManager.Register("UpgradeScene", BuildUpgradeScene);
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, so the child keeps its local position. The
	/// layer is looked up by name, and it is left as created when none is given.
	/// </summary>
	private static GameObject Obj(string name, GameObject parent = null, bool active = true, string layer = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		return go;
	}

	/// <summary>
	/// An extension that sets local position and scale and returns the same object for chaining. A
	/// scaleX of -1 mirrors the object horizontally, as for RightPoint.
	/// </summary>
	private static GameObject At(this GameObject go, float x, float y, float scaleX = 1)
	{
		go.transform.localPosition = new Vector3(x, y);
		go.transform.localScale = new Vector3(scaleX, 1, 1);
		return go;
	}

	private static AnimatorController Controller(params AnimationClip[] clips)
	{
		var controller = new AnimatorController();
		controller.clips.AddRange(clips);
		return controller;
	}

	/// <summary>
	/// A clip started by a trigger and lasting length seconds; it fires eventName and ends in state
	/// when those are given.
	/// </summary>
	private static AnimationClip Clip(string trigger, float length, string eventName = null, string state = null)
	{
		return new AnimationClip { trigger = trigger, length = length, eventName = eventName, state = state };
	}

	private static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	private static RandomSound Sound(string name, GameObject parent)
	{
		var sound = Obj(name, parent).AddComponent<RandomSound>();
		sound._clips = clips;
		return sound;
	}

	/// <summary>
	/// Every button gets the same kit: a UI-layer collider, an animator on the shared controller,
	/// an AudioSource, press, release and transform gestures, a child Text showing its own name,
	/// and a ButtonScript. Actions are added to _onClick in the order given, so Play shows the ad
	/// before PlayGame. The button is also filed in buttons under its name, which is how Host.Click
	/// and State find it.
	/// </summary>
	private static ButtonScript Button(string name, GameObject parent, params UnityAction[] actions)
	{
		var go = Obj(name, parent, true, "UI");
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<Animator>().controller = buttonController;
		go.AddComponent<AudioSource>();
		go.AddComponent<PressGesture>();
		go.AddComponent<ReleaseGesture>();
		go.AddComponent<TransformGesture>();
		Label(name + "Label", go, name);
		var button = go.AddComponent<ButtonScript>();
		button._onClick = new UnityEvent();
		foreach (var action in actions) button._onClick.AddListener(action);
		button._colorMaterial = color;
		button._grayscaleMaterial = grayscale;
		button._enabledAudio = clips[0];
		button._disabledAudio = clips[1];
		buttons[name] = go;
		return button;
	}

	/// <summary>
	/// A root object filed with Resources under Prefabs/ plus its name, the same path that
	/// Resources.Load and PoolData use here.
	/// </summary>
	private static GameObject Prefab(string name, string layer = null)
	{
		var go = Obj(name, null, true, layer);
		Resources.Register("Prefabs/" + name, go);
		return go;
	}

	/// <summary>
	/// Creates and registers every prefab that the scenes later load by path.
	/// </summary>
	private static void RegisterPrefabs()
	{
		// Nine long branches with 1.0-wide colliders and ten short ones at 0.6, each numbered from
		// 1.
		for (int i = 1; i <= 9; i++) Branch("branch_" + i, 1.0f);
		for (int i = 1; i <= 10; i++) Branch("short_branch_" + i, 0.6f);

		// One CoinValue prefab is shared by all three coins; its FadeOut clip takes 0.5 s and ends
		// in the FadedOut state.
		var coinValue = Prefab("CoinValue");
		coinValue.AddComponent<Text>();
		coinValue.AddComponent<Animator>().controller = Controller(Clip("FadeOut", 0.5f, null, "FadedOut"));
		Coin("coin_bronze", 1, coinValue);
		Coin("coin_silver", 5, coinValue);
		Coin("coin_gold", 10, coinValue);

		var woodpecker = Prefab("woodpecker", "Obstacles");
		woodpecker.AddComponent<SpriteRenderer>();
		woodpecker.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.6f);
		// The poo is a child, so it moves with the woodpecker; it starts inactive and sits 1.5
		// below it.
		var poo = Obj("poo", woodpecker, false, "Obstacles").At(0, -1.5f);
		poo.tag = "WoodpeckerPoo";
		poo.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		var wood = woodpecker.AddComponent<WoodpeckerObstacle>();
		wood._shockedAt = 3;
		wood._regularSprite = new Sprite("woodpecker");
		wood._shockedSprite = new Sprite("woodpecker_shocked");
		wood._poo = poo;
		wood._audio = woodpecker.AddComponent<AudioSource>();

		var squirrel = Prefab("squirrel", "Obstacles");
		squirrel.AddComponent<SpriteRenderer>();
		squirrel.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.3f);
		var angry = squirrel.AddComponent<SquirrelObstacle>();
		angry._angryAt = -1.4f;
		angry._friendlySprite = new Sprite("squirrel");
		angry._angrySprite = new Sprite("squirrel_angry");
		angry._squirrelSound = Sound("squirrel_sound", squirrel);

		var chameleon = Prefab("chameleon", "Obstacles");
		chameleon.AddComponent<SpriteRenderer>();
		var tongue = Obj("tongue", chameleon, false, "Obstacles");
		tongue.AddComponent<SkeletonAnimation>();
		tongue.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.3f);
		var hidden = chameleon.AddComponent<ChameleonObstacle>();
		hidden._visibleAt = 1200;
		hidden._camouflagedSprite = new Sprite("chameleon_camouflaged");
		hidden._chameleonSprite = new Sprite("chameleon");
		hidden._tongue = tongue;
		hidden._tongueSound = Sound("tongue_sound", chameleon);

		var glider = Prefab("hang_glider", "Obstacles");
		glider.AddComponent<SkeletonAnimation>();
		glider.AddComponent<ScrollSystem>();
		glider.AddComponent<BoxCollider2D>().size = new Vector2(1.0f, 0.6f);
		var flying = glider.AddComponent<HangGliderObstacle>();
		flying._defaultSpeed = 3;
		flying._startFlyingAt = 4;
		flying._flyingSound = Sound("flying_sound", glider);
		flying._crashAudio = glider.AddComponent<AudioSource>();

		var section = Prefab("section");
		var loader = section.AddComponent<SectionLoader>();
		loader._material = new Material("Trunk");
		loader._sortingLayer = "Trunk";
		section.AddComponent<ScrollSystem>()._relativeSpeed = 1;

		// The start background and the easter egg scroll at relative speed 1, with the sections;
		// clouds, birds and leaves get 0. The leaf is the only one animated by a skeleton rather
		// than a sprite. The egg's tag is what State counts.
		foreach (var name in new[] { "start_background", "easter_egg", "cloud", "bird", "leaf" })
		{
			var go = Prefab(name);
			if (name == "easter_egg") go.tag = "EasterEgg";
			if (name == "leaf") go.AddComponent<SkeletonAnimation>();
			else go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
			go.AddComponent<ScrollSystem>()._relativeSpeed = name == "start_background" || name == "easter_egg" ? 1 : 0;
		}
		// The sparkle's only clip starts when the object is enabled and ends in the Ended state
		// after 1 s.
		Prefab("sparkle").AddComponent<Animator>().controller = Controller(new AnimationClip { onEnable = true, length = 1, state = "Ended" });
		Prefab("ScoreLabel").AddComponent<Text>();
	}

	/// <summary>
	/// The collider's width equals the branch length and its height is 0.4, so a short branch is
	/// 0.6 by 0.4.
	/// </summary>
	private static void Branch(string name, float length)
	{
		var go = Prefab(name, "Obstacles");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(length, 0.4f);
		var branch = go.AddComponent<BranchObstacle>();
		branch._shakeDuration = 0.5f;
		branch._shakeAmount = 0.2f;
		branch._sortingLayer = "Obstacles";
	}

	/// <summary>
	/// The prefab root stays an empty holder; the collider, animator and CoinObstacle sit on its
	/// child named coin, on the Coins layer. Both pickup clips fire CoinAnimationDone after 0.3 s.
	/// </summary>
	private static void Coin(string name, int value, GameObject coinValue)
	{
		var coin = Obj("coin", Prefab(name), true, "Coins");
		coin.AddComponent<CircleCollider2D>().radius = 0.3f;
		coin.AddComponent<AudioSource>();
		coin.AddComponent<Animator>().controller = Controller(Clip("PickupLeft", 0.3f, "CoinAnimationDone"), Clip("PickupRight", 0.3f, "CoinAnimationDone"));
		var obstacle = coin.AddComponent<CoinObstacle>();
		obstacle._value = value;
		obstacle._coinValuePrefab = coinValue;
	}

	/// <summary>
	/// Eight slots and ten skins: arms and legs for each of five levels, named arms_0 to legs_4. An
	/// arms skin fills the three arm slots and a legs skin the five leg slots. Each attachment is
	/// named skin/slot, such as legs_2/knee_clear. Slot indexes follow the order passed to
	/// SkeletonData, so hand is 2.
	/// </summary>
	private static SkeletonDataAsset ClimberSkeleton()
	{
		string[] arms = { "upper_arm", "lower_arm", "hand" }, legs = { "bottom", "hip_clear", "upper_leg", "knee_clear", "lower_leg" };
		var data = new SkeletonData("upper_arm", "lower_arm", "hand", "bottom", "hip_clear", "upper_leg", "knee_clear", "lower_leg");
		for (int i = 0; i < 5; i++)
		{
			foreach (var part in new[] { "arms", "legs" })
			{
				var skin = new Skin(part + "_" + i);
				foreach (var slot in part == "arms" ? arms : legs) skin.AddAttachment(data.Slots.IndexOf(slot), slot, new Attachment(skin.Name + "/" + slot));
				data.Skins.Add(skin);
			}
		}
		return new SkeletonDataAsset(data);
	}

	/// <summary>
	/// Builds the main scene and wires every reference between its parts. Button actions are
	/// lambdas that read the static fields when clicked, so a field such as sound may be set after
	/// its button is made.
	/// </summary>
	private static void BuildMainScene()
	{
		var cameraObject = Obj("Main Camera");
		cameraObject.tag = "MainCamera";
		var camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<Animator>().controller = Controller(Clip("Shake", 0.5f, null, "Shake"));
		var canvas = Obj("Canvas");
		canvas.tag = "Canvas";
		canvas.AddComponent<Canvas>().worldCamera = camera;

		var controller = Obj("GameController");
		controller.AddComponent<AudioSource>();
		game = controller.AddComponent<GameController>();
		var ads = Obj("Ads").AddComponent<ShowAdScript>();
		// The backdrop goes both to the ad script and to adBackdrop for State, and it starts
		// inactive.
		ads._adBackdrop = adBackdrop = Obj("AdBackdrop", canvas, false);

		sky = Obj("Sky").AddComponent<SkyController>();
		sky._day = Obj("Day", sky.gameObject);
		sky._dusk = Obj("Dusk", sky.gameObject);
		sky._night = Obj("Night", sky.gameObject);
		foreach (var layer in new[] { sky._day, sky._dusk, sky._night }) layer.AddComponent<MeshRenderer>();
		// Only the day layer's alpha is set, to 1; dusk and night keep their material's starting
		// value.
		sky._day.GetComponent<MeshRenderer>().sharedMaterial.SetFloat(Shader.PropertyToID("_Alpha"), 1);
		sky._fadeTime = 2;
		var cloudSpawner = Obj("Clouds").AddComponent<CloudSpawner>();
		cloudSpawner._prefabName = "Prefabs/cloud";
		cloudSpawner._maxCloudCount = 3;
		var birdSpawner = Obj("Birds").AddComponent<BackgroundBirdSpawner>();
		birdSpawner._prefabName = "Prefabs/bird";
		birdSpawner._maxBirdCount = 2;
		var leafSpawner = Obj("Leaves").AddComponent<FallingLeavesSpawner>();
		leafSpawner._prefabName = "Prefabs/leaf";
		clouds = cloudSpawner.transform;
		birds = birdSpawner.transform;
		leaves = leafSpawner.transform;

		var pools = Obj("Pools").AddComponent<PoolSetup>();
		// Four pools, sized 4, 2, 1 and 3, named by the same Prefabs/ paths the prefabs were
		// registered under.
		pools.poolData = new[] { Pool("Prefabs/coin_bronze", 4), Pool("Prefabs/branch_1", 2), Pool("Prefabs/woodpecker", 1), Pool("Prefabs/CoinValue", 3) };
		var levels = Obj("LevelSections");
		var spawner = levels.AddComponent<SectionSpawner>();
		spawner._sectionPrefab = (GameObject) Resources.Load("Prefabs/section");
		spawner._scoreLabelPrefab = (GameObject) Resources.Load("Prefabs/ScoreLabel");
		spawner._easterEggPrefab = (GameObject) Resources.Load("Prefabs/easter_egg");
		// The score canvas scrolls with the sections at speed 1 but is marked not deletable. State
		// lists its children as score labels.
		spawner._scoreCanvas = scoreCanvas = Obj("ScoreCanvas");
		scoreCanvas.AddComponent<Canvas>().worldCamera = camera;
		scoreCanvas.AddComponent<RectTransform>();
		var scroll = scoreCanvas.AddComponent<ScrollSystem>();
		scroll._relativeSpeed = 1;
		scroll._deletable = false;

		var hud = Obj("HUD", canvas).AddComponent<IngameUIController>();
		hud._distanceLabel = distance = Label("Distance", hud.gameObject);
		hud._coinsLabel = coins = Label("Coins", hud.gameObject);

		menu = Obj("MainMenu", canvas);
		best = Label("Best", menu);
		Button("Play", menu, () => ads.ShowAd(), () => game.PlayGame());
		var continueButton = Button("Continue", menu, () => game.PurchaseContinue()).gameObject;
		var upgrades = Button("Upgrades", menu, () => game.ShowUpgradeScene()).gameObject;
		var upgradeText = upgrades.AddComponent<UpgradeTextController>();
		upgradeText._animator = upgrades.GetComponent<Animator>();
		Obj("Sparkles", upgrades).AddComponent<SparkleController>()._sparklePrefab = (GameObject) Resources.Load("Prefabs/sparkle");
		Button("Leaderboards", menu, () => game.ShowLeaderboards());
		Button("Achievements", menu, () => game.ShowAchievements());
		var soundButton = Button("Sound", menu, () => sound.ToggleSound()).gameObject;
		Obj("Icon", soundButton).AddComponent<Image>();
		sound = soundButton.AddComponent<SoundToggleButton>();
		sound._soundEnabledSprite = new Sprite("sound_on");
		sound._soundDisabledSprite = new Sprite("sound_off");
		Button("NoAds", menu, () => game.ShowPurchaseDialog()).gameObject.AddComponent<PurchaseButtonController>();

		pauseOverlay = Obj("PauseOverlay", canvas, false);
		var pause = pauseOverlay.AddComponent<PauseController>();
		// Pause gets two click paths: its ButtonScript pauses, while a uGUI Button, disabled here,
		// unpauses. Host.Click fires that Button only when the ButtonScript is off.
		var pauseButton = Button("Pause", canvas, () => pause.PauseGame()).gameObject;
		var uiButton = pauseButton.AddComponent<Button>();
		uiButton.enabled = false;
		uiButton.onClick.AddListener(() => pause.UnpauseGame());
		pause._pauseButton = pauseButton;
		pause._gameController = game;

		review = Obj("Review", canvas, false);
		var reviewController = review.AddComponent<ReviewController>();
		reviewController._backdrop = review;
		reviewController._description = reviewText = Label("ReviewText", review);
		Button("ReviewYes", review, () => reviewController.Yes());
		Button("ReviewNo", review, () => reviewController.No());

		purchaseDialog = Obj("PurchaseDialog", canvas, false);
		purchaseText = Label("PurchaseText", purchaseDialog);
		purchase = Obj("Purchasing").AddComponent<PurchaseController>();
		purchase._backdrop = purchaseDialog;
		purchase._description = purchaseText;
		Button("BuyYes", purchaseDialog, () => purchase.Yes());
		Button("BuyNo", purchaseDialog, () => purchase.No());

		var hint = Obj("ContinueHint", canvas);
		hint.AddComponent<Animator>().controller = Controller(Clip("Show", 0.3f, null, "Shown"), Clip("Hide", 0.3f, null, "Hidden"));

		var tutorialObject = Obj("Tutorial", canvas);
		tutorialObject.AddComponent<Animator>();
		// The eight panels start inactive and are matched to names by index. Only InputBlock, at
		// index 7, gets a collider.
		var panels = new GameObject[8];
		string[] names = { "Backdrop", "Backdrop2", "Switch", "Rocket", "ContinueTutorial", "PreUpgrade", "UpgradeTutorial", "InputBlock" };
		for (int i = 0; i < panels.Length; i++) panels[i] = Obj(names[i], tutorialObject, false);
		panels[7].AddComponent<BoxCollider2D>();
		tutorial = tutorialObject.AddComponent<TutorialController>();
		tutorial._backdrop = panels[0];
		tutorial._backdrop2 = panels[1];
		tutorial._switch = panels[2];
		tutorial._rocket = panels[3];
		tutorial._continue = panels[4];
		tutorial._preUpgrade = panels[5];
		tutorial._upgrade = panels[6];
		tutorial._inputBlock = panels[7];
		// These two tutorial buttons call the same actions as the real Continue and Upgrades
		// buttons, which are handed to the tutorial as well.
		tutorial._continueButton = Button("TutorialContinue", panels[4], () => game.PurchaseContinue());
		tutorial._upgradeButton = Button("TutorialUpgrade", panels[6], () => game.ShowUpgradeScene());
		tutorial._realContinueButton = continueButton;
		tutorial._realUpgradeButton = upgrades;
		tutorial._switchDistance = 0.5f;
		tutorial._rocketDistance = 10;

		// The climber starts at the same spot as LeftPoint, -0.85 by -2.5, on the Player layer.
		var climberObject = Obj("Climber", null, true, "Player").At(-0.85f, -2.5f);
		var skeleton = ClimberSkeleton();
		climberObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = skeleton;
		climberObject.AddComponent<Rigidbody2D>();
		climberObject.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.4f);
		var skin = climberObject.AddComponent<CombinedSkin>();
		skin._dataAsset = skeleton;
		climber = climberObject.AddComponent<ClimberController>();
		climber._obstacleLayer = "Obstacles";
		climber._coinLayer = "Coins";
		climber._uiLayer = "UI";
		climber._playerLayer = "Player";
		climber._fireParticles = Obj("Fire", climberObject);
		climber._smokeParticles = Obj("Smoke", climberObject);
		foreach (var particles in new[] { climber._fireParticles, climber._smokeParticles })
		{
			particles.AddComponent<Renderer>();
			particles.AddComponent<ParticleSystem>();
		}
		climber._continueHint = hint;
		climber._gameController = game;
		climber._skin = skin;
		climber._leftTransform = Obj("LeftPoint").At(-0.85f, -2.5f).transform;
		// The right-hand points mirror the left ones at x 0.85 and carry a scale of -1.
		climber._rightTransform = Obj("RightPoint").At(0.85f, -2.5f, -1).transform;
		climber._leftRocketTransform = Obj("LeftRocketPoint").At(-0.85f, 0).transform;
		climber._rightRocketTransform = Obj("RightRocketPoint").At(0.85f, 0, -1).transform;
		climber._rocketAudio = Obj("RocketAudio", climberObject).AddComponent<AudioSource>();
		climber._branchSound = Sound("BranchSound", climberObject);
		climber._deathSound = Sound("DeathSound", climberObject);
		climber._switchSounds = new RandomSound[5];
		// Five switch sounds, named SwitchSound1 to SwitchSound5.
		for (int i = 0; i < 5; i++) climber._switchSounds[i] = Sound("SwitchSound" + (i + 1), climberObject);
		climber._reviewBackdrop = review;

		// A UI-layer collider 5.625 wide and 10 high at the origin; Host sends its touches through
		// this object.
		input = Obj("Input", null, true, "UI");
		input.AddComponent<BoxCollider2D>().size = new Vector2(5.625f, 10);
		input.AddComponent<PressGesture>();
		input.AddComponent<ReleaseGesture>();
		input.AddComponent<TransformGesture>();
		input.AddComponent<MainInput>()._climber = climberObject;

		game._mainMenu = menu;
		game._climber = climberObject;
		game._input = input;
		game._startBackgroundPrefab = (GameObject) Resources.Load("Prefabs/start_background");
		game._levelSections = levels;
		game._pauseButton = pauseButton;
		game._continueButton = continueButton;
		game._purchaseDialog = purchaseDialog;
		game._highscoreLabel = best;
		game._sectionSpawner = spawner;
	}

	private static PoolData Pool(string name, int size)
	{
		return new PoolData { _prefabName = name, _poolSize = size };
	}

	/// <summary>
	/// Builds the upgrade scene under a root tagged UpgradeScene. The Upgrade, Downgrade and Back
	/// buttons go into buttons too, so a rebuild replaces those entries. Their lambdas read
	/// upgrade, which is set after the buttons are made.
	/// </summary>
	private static void BuildUpgradeScene()
	{
		var root = Obj("UpgradeScene");
		root.tag = "UpgradeScene";
		var canvas = Obj("UpgradeCanvas", root);
		canvas.AddComponent<Canvas>();
		level = Label("Level", canvas);
		upgradeCoins = Label("UpgradeCoins", canvas);
		var upgradeButton = Button("Upgrade", canvas, () => upgrade.PurchaseUpgrade()).gameObject;
		var downgradeButton = Button("Downgrade", canvas, () => upgrade.Downgrade()).gameObject;
		Button("Back", canvas, () => upgrade.HideUpgradeScene());
		upgrade = Obj("UpgradeController", root).AddComponent<UpgradeController>();
		upgrade._levelLabel = level;
		upgrade._coinsLabel = upgradeCoins;
		upgrade._upgradeLabel = upgradeButton.GetComponentInChildren<Text>();
		upgrade._upgradeButton = upgradeButton;
		upgrade._downgradeButton = downgradeButton;
		upgrade._particles = Obj("Particles", root).AddComponent<ParticleSystem>();
		upgrade._upgradeSound = Sound("UpgradeSound", root);
	}
}
