// The example's scene: built from the game's real classes the way a scene load builds it, each
// object inactive first, its fields set, then activated.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// Holds every object that Make creates during the current Build, including each level's follow
	/// and enemy objects, so that Build can activate them all at its end.
	/// </summary>
	static readonly List<GameObject> made = new List<GameObject>();

	/// <summary>The engine's start: the first scene, the host's settings, and the hook that builds every later scene.</summary>
	public static void Start(int launchNotificationId)
	{
		Screen.width = 1280;
		Screen.height = 720;
		Application.productName = "Hostage Rescue";
		Application.loadedLevelName = "Level";
		UM_GameServiceManager.AccountName = "Sniper42";
		// The launch notification id is stored before the first Build, so it is already in place
		// when the integration components activate.
		SA.Common.Pattern.Singleton<AndroidNotificationManager>.Instance.LaunchNotificationId = launchNotificationId;
		// These are the store's listed products, which GetProductDetails searches by SKU;
		// AndroidInAppPurchaseManager is a singleton, so the list lasts across rebuilds.
		AndroidInAppPurchaseManager.Client.Inventory.Products.Add(new AndroidProductDetails { SKU = "coins_pack", LocalizedPrice = "$0.99" });
		AndroidInAppPurchaseManager.Client.Inventory.Products.Add(new AndroidProductDetails { SKU = "remove_ads", LocalizedPrice = "$2.99" });
		// The level's rewards, as the level-select code outside these scripts writes them.
		PlayerPrefs.SetInt("XpRewards", 150);
		PlayerPrefs.SetInt("CashRewards", 500);
		PlayerPrefs.SetInt("GoldRewards", 20);
		// The scene name is ignored, so every later scene load rebuilds this same scene. The first
		// scene has no load event, so Build is called directly below.
		EngineHost.OnSceneLoad = name => Build();
		Build();
	}

	public static void Build()
	{
		// Clearing the list keeps the final activation to objects made by this call only; objects
		// from an earlier build are not touched here.
		made.Clear();
		var integration = Make("IntegrationManager");
		var canvas = Make("Canvas", integration);
		var prefabs = Make("Prefabs", integration);
		var popUpObj = Make("PopUp", prefabs);
		var popUp = popUpObj.AddComponent<PopUp>();
		popUp.Title = Label("Title", popUpObj);
		popUp.Message = Label("Message", popUpObj);
		popUp.ButtonLabel = Label("Button", popUpObj);
		// The object is still inactive, so the manager's Awake and OnEnable wait until the
		// activation at the end. By then every field set below is already in place.
		var manager = integration.AddComponent<IntegrationManager>();
		manager.NeedPopup = true;
		manager.CanvasObj = canvas;
		manager.PopUpObj = popUpObj;
		manager.hasUnityAds = manager.hasGoogleMobileAds = manager.hasHeyzappAds = manager.hasChartboostAds = true;
		manager.hasLocalNotification = manager.hasAnalytics = manager.hasInappPurchases = manager.hasServices = true;
		manager.UnityAds_AndroidID = "1234567";
		manager.UnityAds_zoneID = "rewardedVideo";
		// Platform builds the three ad unit IDs from the prefix; for example, "android" gives
		// android-banner, android-interstitial and android-rewarded.
		manager.Settings = new[] { Platform(IntegrationManager.myPlatform.typeOfPlatform.Google, "android"), Platform(IntegrationManager.myPlatform.typeOfPlatform.IOS, "ios"), Platform(IntegrationManager.myPlatform.typeOfPlatform.Windows, "wp8") };
		manager.HeyzappID = "heyzap-publisher-1";
		manager.AnalyticsID = "UA-0000-1";
		// The delays are in seconds: 3600 is one hour and 86400 is one day.
		manager.notificationmanager = new[] { new IntegrationManager.NotificationManager { Description = "The hostages need you!", Seconds = 3600 }, new IntegrationManager.NotificationManager { Description = "Your daily reward is waiting", Seconds = 86400 } };
		manager.Description = "I rescued the hostages!";
		manager.ShareTexture = new Texture2D(512, 256, TextureFormat.RGB24, false);
		manager.AppID = "cb-app-1";
		manager.AppSignature = "cb-signature-1";

		var mainCamera = Make("MainCamera");
		// Camera.main finds a camera by this tag, so only the gameplay camera carries it.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		var introCamera = Make("IntroCamera");
		// The intro camera starts disabled; the briefing popup receives it below as the camera to
		// turn off.
		introCamera.AddComponent<Camera>().enabled = false;
		var gameOverCamera = Make("GameOverCamera").AddComponent<Camera>();
		gameOverCamera.enabled = false;
		var camStart = Make("CamStartPoint");
		camStart.transform.position = new Vector3(0f, 10f, -20f);

		var game = Make("GameManager").AddComponent<GameManager>();
		// Index 0 is level 1. GameManager.Update reads levelManager[CurrentLevel], so both arrays
		// need an entry for each level. With CurrentLevel left at 0, the level is won at 3 kills
		// and lost once the hostage timer reaches 60 seconds, which takes 3600 host frames of 1/60
		// s.
		game.startmanager = new[] { Level(1, new Vector3(5f, 0f, 30f)), Level(2, new Vector3(-10f, 0f, 50f)) };
		game.levelManager = new[] { new GameManager.LevelManager { EnemyCount = 3, TimerCount = 60 }, new GameManager.LevelManager { EnemyCount = 5, TimerCount = 90 } };
		// The chained assignment starts the player with one full clip, so both fields are 30.
		game.BulletLeft = game.BulletPerClip = 30;

		var sound = Make("SoundController");
		var sounds = sound.AddComponent<SoundController>();
		sounds.Source = sound.AddComponent<AudioSource>();
		sounds.GameWin = new AudioClip { name = "win" };
		sounds.GameOver = new AudioClip { name = "game_over" };
		sounds.ButtonClick = new AudioClip { name = "click" };

		var hud = Make("HUD");
		var gameplay = Make("GameplayControls");
		var complete = Make("GameComplete");
		var fail = Make("GameFail");
		var pause = Make("GamePause");
		var loading = Make("LoadingScreen");
		var ui = Make("UIController").AddComponent<UIController>();
		ui.MainCamera = mainCamera.GetComponent<Camera>();
		ui.GameOverCamera = gameOverCamera;
		ui.CamStartPoint = camStart;
		ui.HealthBar = Make("HealthBar", hud).AddComponent<Image>();
		ui.KillCount = Label("KillCount", hud);
		ui.LevelNum = Label("LevelNum", hud);
		ui.XP = Label("XP", hud);
		ui.BulletCount = Label("BulletCount", hud);
		ui.Timer = Label("Timer", hud);
		// The maximum health matches GameManager's starting PlayerHealth of 100.
		ui.MaxHealth = 100f;
		ui.Gameplay = gameplay;
		ui.GameComplete = complete;
		ui.Target = Label("Target", complete);
		ui.Headshot = Label("Headshot", complete);
		ui.Rewards = Label("Rewards", complete);
		ui.Score = Label("Score", complete);
		ui.GameFail = fail;
		ui.FailTarget = Label("FailTarget", fail);
		ui.FailHeadshot = Label("FailHeadshot", fail);
		ui.FailRewards = Label("FailRewards", fail);
		ui.FailTip = Label("FailTip", fail);
		ui.GamePause = pause;
		ui.PauseObjective = Label("PauseObjective", pause);
		ui.PauseHint = Label("PauseHint", pause);
		ui.LoadingScreen = loading;
		ui.LoadingBar = Make("LoadingBar", loading).AddComponent<Image>();

		var startUI = Make("StartCameraUI");
		// The Briefing object is given a RectTransform at creation through Make's type list,
		// before the Image is added.
		var briefing = Make("Briefing", startUI, typeof(RectTransform));
		briefing.AddComponent<Image>();
		var message = briefing.AddComponent<Message_Popup>();
		message.Title = Label("BriefingTitle", briefing);
		message.Message1 = Label("BriefingMessage", briefing);
		message.Message2 = Label("BriefingHint", briefing);
		// Img is the Image added to this same object just above.
		message.Img = briefing.GetComponent<Image>();
		message.POPUP = briefing;
		message.CameratobeOFF = introCamera;
		message.CameratobeON = mainCamera;
		message.GameplayUI = gameplay;
		message.StartCameraUI = startUI;

		var leaderboard = Make("LeaderBoardManager").AddComponent<LeaderBoardManager>();
		leaderboard.hasServices = true;
		leaderboard.PlayerName = Label("PlayerName", hud);
		leaderboard.PlayerIcon = Make("PlayerIcon", hud).AddComponent<Image>();
		leaderboard.defaultIcon = new Texture2D(64, 64, TextureFormat.RGB24, false);

		var target = Make("HoverTarget");
		target.transform.position = new Vector3(2f, 1f, 10f);
		var label = Make("HoverLabel");
		label.AddComponent<GUITexture>().pixelInset = new Rect(10f, 20f, 120f, 30f);
		var hover = label.AddComponent<hovering_text>();
		hover.target = target.transform;
		hover.clampToScreen = true;
		hover.Child = Make("HoverLabelChild", label);
		hover.Child.AddComponent<GUITexture>().pixelInset = new Rect(10f, 10f, 60f, 20f);
		hover.widthMul = 0.02f;
		hover.scaleFactor = 0.1f;
		hover.scaleFactorY = 0.05f;

		var splash = Make("Splash");
		var emitter = splash.AddComponent<ParticleEmitter>();
		emitter.maxEnergy = 1f;
		emitter.particles = new[] { Particle(0.5f, 0f), Particle(2f, 1f), Particle(3f, 2f), Particle(0.8f, 3f) };
		// The splash prefab lives under Prefabs, so it ends up inactive in the hierarchy.
		splash.AddComponent<SplashScript_Legacy>().splash = Make("SplashDrop", prefabs).transform;

		// The order matters. Everything is activated first, so each component's Awake and OnEnable
		// run once, including those under Prefabs and the hidden panels. Only then are the prefab
		// container and the result, pause and loading panels switched off. After that their
		// children are no longer activeInHierarchy, and the host's show command skips them.
		foreach (var g in made) g.SetActive(true);
		foreach (var g in new[] { prefabs, complete, fail, pause, loading }) g.SetActive(false);
	}

	/// <summary>
	/// Each object is created inactive and recorded in made. A null parent leaves it at the root.
	/// Passing false for worldPositionStays keeps local values unchanged under the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, params System.Type[] types)
	{
		var g = new GameObject(name, types);
		g.SetActive(false);
		g.transform.SetParent(parent?.transform, false);
		made.Add(g);
		return g;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	static IntegrationManager.myPlatform Platform(IntegrationManager.myPlatform.typeOfPlatform type, string prefix)
	{
		return new IntegrationManager.myPlatform { PlatformType = type, AdmobBannerID = prefix + "-banner", AdmobInterstetialID = prefix + "-interstitial", AdmobRewardedVideoID = prefix + "-rewarded" };
	}

	/// <summary>
	/// Creates a level's follow point at the given position and an enemy carrying an AIController.
	/// The enemy is returned as the object to enable, with a fixed camera offset of (0, 3, -8) and
	/// the briefing text.
	/// </summary>
	static GameManager.StartManager Level(int number, Vector3 followAt)
	{
		var follow = Make("Level" + number + "Follow");
		follow.transform.position = followAt;
		var enemy = Make("Level" + number + "Enemy");
		enemy.AddComponent<AIController>();
		return new GameManager.StartManager { FollowObject = follow, ObjectToEnable = enemy, Offset = new Vector3(0f, 3f, -8f), Title = "Level " + number, Message = "Rescue the hostages", Hint = "Aim for the head" };
	}

	/// <summary>
	/// Particles are spread along the x axis, one unit apart in the calls above.
	/// </summary>
	static Particle Particle(float energy, float x) => new Particle { energy = energy, position = new Vector3(x, 0f, 0f) };
}
