using System;
using System.Collections;
using System.Collections.Generic;
using Heyzap;
using SA.Analytics.Google;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// One persistent object that starts the ad, purchase, analytics, notification, service and sharing
/// integrations chosen by the has flags, in Start.
/// </summary>
public class IntegrationManager : MonoBehaviour
{
	public enum typeOfSharing
	{
		Native_Text,
		Native_ScreenShot,
		Facebook_Text,
		Facebook_ScreenShot,
		Facebook_Texture,
		WhatsApp,
		Twitter_text,
		Twitter_ScreenShot
	}

	/// <summary>
	/// One entry per platform, holding the Admob unit IDs that StartAdmob copies into
	/// GoogleMobileAdSettings.
	/// </summary>
	[Serializable]
	public class myPlatform
	{
		public enum typeOfPlatform
		{
			Google,
			Windows,
			IOS
		}

		public typeOfPlatform PlatformType;

		[HideInInspector]
		public string Name = "Google Mobile Ads";

		[Tooltip("Please enter the Banner ads ID ~AldeVia")]
		[Space(10f)]
		public string AdmobBannerID = string.Empty;

		[Tooltip("Please enter the Admob interstitial ads ID ~AldeVia")]
		[Space(10f)]
		public string AdmobInterstetialID = string.Empty;

		[Tooltip("Please enter the Admob rewarded video ads ID ~AldeVia")]
		[Space(10f)]
		public string AdmobRewardedVideoID = string.Empty;

		public string getBannerID()
		{
			return AdmobBannerID;
		}

		public string getInterstitialID()
		{
			return AdmobInterstetialID;
		}

		public string getRewardedID()
		{
			return AdmobRewardedVideoID;
		}
	}

	[Serializable]
	public class InAppsManager
	{
		public Consumable[] Consumable;

		public NonConsumable[] NonConsumable;
	}

	[Serializable]
	public class Consumable
	{
		public string BundleID;

		public int Cash;

		public int Coins;
	}

	[Serializable]
	public class NonConsumable
	{
		public string BundleID;

		public string PlayerPrefs;
	}

	/// <summary>
	/// One local notification, scheduled Seconds after the app pauses.
	/// </summary>
	[Serializable]
	public class NotificationManager
	{
		public enum rType
		{
			Cash,
			Gold,
			Coins
		}

		public string Description;

		public int Seconds;

		public bool isRewarded;

		public rType TypeOfReward;

		public int ValueRewards;
	}

	private static bool ObjCreated = false;

	public bool NeedPopup;

	public GameObject CanvasObj;

	public GameObject PopUpObj;

	public bool hasUnityAds;

	public bool hasGoogleMobileAds;

	public bool hasHeyzappAds;

	public bool hasChartboostAds;

	public bool hasLocalNotification;

	public bool hasAnalytics;

	public bool hasInappPurchases;

	[Tooltip("Please enter the Unity ID according to your plateform ~AldeVia")]
	public string UnityAds_AndroidID = string.Empty;

	public string UnityAds_iOSID = string.Empty;

	public string UnityAds_zoneID = string.Empty;

	[Header("	***Google Ads Settings***")]
	public myPlatform[] Settings;

	private int banner = 0;

	public Text BannerValuestatus;

	[Space(10f)]
	[Header("	***Unity Ads Settings***")]
	public bool UnityTestAds;

	private int _value;

	private string _reward;

	[Space(10f)]
	[Header("	***Heyzapp Ads Settings***")]
	[TextArea]
	public string HeyzappID = string.Empty;

	[Space(10f)]
	[Header("	***Google Analytics Settings***")]
	[Tooltip("Please enter the Google Analytics Tracking ID ~AldeVia")]
	public string AnalyticsID = string.Empty;

	[Space(10f)]
	[Header("	***In-App Purchases Settings***")]
	private int inapp = 0;

	[Tooltip("Please create the notification that you want to be in your game.Also it has settings fo rewards after this notification ~AldeVia")]
	[Space(10f)]
	[Header("	***Local Notifications Settings***")]
	public NotificationManager[] notificationmanager;

	[Space(10f)]
	[Header("	***Social Sharing Settings***")]
	public bool CanShare = true;

	[TextArea]
	public string Description;

	public Texture2D ShareTexture;

	public typeOfSharing ShareType;

	[Header("	***Chartboost***")]
	[Tooltip("Please Enter App ID & App Signature ~AldeVia")]
	[Space(10f)]
	public string AppID = string.Empty;

	public string AppSignature = string.Empty;

	private bool autocache = true;

	private bool showRewardedVideo = true;

	[Tooltip("Is this game has serviice then check it ~AldeVia")]
	[Space(10f)]
	[Header("	***Google Play Services***")]
	public bool hasServices = false;

	private bool ageGate = false;

	private List<string> delegateHistory = new List<string>();

	protected static IntegrationManager _instance = null;

	/// <summary>
	/// Lazily finds the instance in the scene. It is null if none exists.
	/// </summary>
	public static IntegrationManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType(typeof(IntegrationManager)) as IntegrationManager;
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// ObjCreated is static, so it survives scene loads. The first copy is kept across scenes,
		// and any copy that wakes later in a reloaded or new scene destroys itself. Start still
		// runs only on the kept copy.
		if (!ObjCreated)
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			ObjCreated = true;
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// The Admob interstitial is reloaded after each close so another one is ready for the next
	/// call.
	/// </summary>
	private void InterstetialsClosed()
	{
		UM_AdManager.LoadInterstitialAd();
	}

	private void Start()
	{
		if (hasAnalytics)
		{
			StartGoogleAnalytics();
		}
		if (hasGoogleMobileAds)
		{
			StartAdmob();
		}
		if (hasUnityAds)
		{
			StartUnityAds();
		}
		if (hasHeyzappAds)
		{
			StartHeyzApp();
		}
		if (hasLocalNotification)
		{
			LoadLaunchNotification();
		}
		if (hasInappPurchases)
		{
			UM_InAppPurchaseManager.Client.OnBillingConnectFinishedAction += OnConnectFinished;
			UM_InAppPurchaseManager.Client.Connect();
			// This registration covers results that arrive before any purchase method is called.
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		}
		if (hasChartboostAds)
		{
			StartChartboost();
			ChartboostSDK.Chartboost.didInitialize += didInitialize;
			ChartboostSDK.Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			ChartboostSDK.Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
			ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
			ChartboostSDK.Chartboost.didClickRewardedVideo += didClickRewardedVideo;
			ChartboostSDK.Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			ChartboostSDK.Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
			ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			ChartboostSDK.Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
		}
		// Connect is called only when services are enabled and not already connected.
		if (hasServices && UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
		{
			UM_GameServiceManager.Instance.Connect();
		}
		// banner stays 0 unless StartAdmob ran and stored the handle from CreateAdBanner.
		ShowBanner();
		// These two close handlers are registered whatever the has flags say.
		UM_AdManager.OnInterstitialClosed += InterstetialsClosed;
		ChartboostSDK.Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;
	}

	/// <summary>
	/// The interstitial is re-cached after each close, so the next hasInterstitial check in
	/// SpecialAdsCalling or SpecialStaticAds can succeed.
	/// </summary>
	private void ClosedChartboostInterstitials(ChartboostSDK.CBLocation location)
	{
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

	public void StartAdmob()
	{
		// Each entry writes the IDs for its own platform. A later entry with the same PlatformType
		// overwrites an earlier one.
		for (int i = 0; i < Settings.Length; i++)
		{
			if (Settings[i].PlatformType == myPlatform.typeOfPlatform.Google)
			{
				GoogleMobileAdSettings.Instance.Android_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.Android_RewardedVideoAdUnitId = Settings[i].getRewardedID();
			}
			else if (Settings[i].PlatformType == myPlatform.typeOfPlatform.IOS)
			{
				GoogleMobileAdSettings.Instance.IOS_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.IOS_RewardedVideoAdUnitId = Settings[i].getRewardedID();
			}
			else if (Settings[i].PlatformType == myPlatform.typeOfPlatform.Windows)
			{
				GoogleMobileAdSettings.Instance.WP8_BannersUnitId = Settings[i].getBannerID();
				GoogleMobileAdSettings.Instance.WP8_InterstisialsUnitId = Settings[i].getInterstitialID();
				GoogleMobileAdSettings.Instance.WP8_RewardedVideoAdUnitId = Settings[i].getRewardedID();
			}
		}
		// The unit IDs are written to GoogleMobileAdSettings first so they are in place when Init
		// runs. The interstitial is then started and loaded before any show call.
		UM_AdManager.ResetActions();
		UM_AdManager.Init();
		UM_AdManager.StartInterstitialAd();
		UM_AdManager.LoadInterstitialAd();
		banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
	}

	public void ShowBanner()
	{
		UM_AdManager.ShowBanner(banner);
	}

	public void HideBanner()
	{
		UM_AdManager.HideBanner(banner);
	}

	public void ShowAdmobInterstetials()
	{
		UM_AdManager.ShowInterstitialAd();
	}

	public void ShowAdmobRewardedVideo()
	{
	}

	public void StartUnityAds()
	{
		// Each build reads its own platform's game ID. An empty value stops initialization with
		// an error log.
#if UNITY_IOS
		string gameId = UnityAds_iOSID;
#else
		string gameId = UnityAds_AndroidID;
#endif
		if (string.IsNullOrEmpty(gameId))
		{
			UnityEngine.Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
			return;
		}
		if (!Advertisement.isSupported)
		{
			UnityEngine.Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
			return;
		}
		// Repeated calls return early once Unity Ads is initialized.
		if (Advertisement.isInitialized)
		{
			UnityEngine.Debug.Log("Unity Ads is already initialized.");
			return;
		}
		UnityEngine.Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, UnityTestAds ? "enabled" : "disabled"));
		if (UnityTestAds)
		{
			Advertisement.Initialize(gameId, UnityTestAds);
		}
		else
		{
			Advertisement.Initialize(gameId);
		}
	}

	public bool hasUnityAds_SkippableVideo()
	{
		if (Advertisement.IsReady())
		{
			return true;
		}
		return false;
	}

	public bool hasUnityAds_RewardedVideo()
	{
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			return true;
		}
		return false;
	}

	public void ShowUnity_SkipableVideo()
	{
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}

	/// <summary>
	/// The reward type and amount are stored before the show, so they are already set when
	/// HandleShowResult runs.
	/// </summary>
	public void ShowUnityAds_RewardedVideo(string typeOfReward, int valueOfReward)
	{
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			_value = valueOfReward;
			_reward = typeOfReward;
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = HandleShowResult;
			Advertisement.Show(UnityAds_zoneID, showOptions);
		}
	}

	public void ShowUnityAds_RewardedVideo()
	{
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = HandleShowResult;
			Advertisement.Show(UnityAds_zoneID, showOptions);
		}
	}

	/// <summary>
	/// This only logs and shows popups. No reward is granted here. Every popup path needs PopUpObj
	/// to carry a PopUp component.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			UnityEngine.Debug.Log("Video completed. User rewarded credits.");
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				// Passing false to SetParent keeps the prefab's local layout instead of its world
				// position under the canvas.
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Get your reward", "You have completed the video, collect your reward of (Unity)", "Collect", "ok");
			}
			break;
		case ShowResult.Skipped:
			UnityEngine.Debug.LogWarning("Video was skipped.");
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Video Skipped", "You have skipped the video, try again (Unity) ", "OK", "ok");
			}
			break;
		case ShowResult.Failed:
			UnityEngine.Debug.LogError("Video failed to show.");
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Video Failed", "Check you internet connection (Unity)", "OK", "ok");
			}
			break;
		}
	}

	public void StartHeyzApp()
	{
		// An empty HeyzappID skips both the start and the first fetch.
		if (HeyzappID != string.Empty)
		{
			HeyzapAds.Start(HeyzappID, 0);
			HeyzappFetch();
		}
	}

	public void HeyzappFetch()
	{
		HZInterstitialAd.Fetch();
		HZIncentivizedAd.Fetch();
	}

	public void ShowHeyzApp_SkipableVideo_Or_Interstitial()
	{
		if (Heyzap.HZInterstitialAd.IsAvailable())
		{
			HZInterstitialAd.Show();
		}
		else
		{
			HZInterstitialAd.Fetch();
		}
	}

	public void ShowHeyzApp_RewardsVideo(string typeOfReward, int valueOfReward)
	{
		if (Heyzap.HZIncentivizedAd.IsAvailable())
		{
			// The listener is set before Show so the result of this display reaches it. The state
			// strings are compared exactly.
			HZIncentivizedAd.AdDisplayListener adDisplayListener = delegate(string adState, string adTag)
			{
				if (adState.Equals("incentivized_result_complete"))
				{
					if (typeOfReward.Equals("Cash"))
					{
					}
					if (typeOfReward.Equals("Gold"))
					{
					}
					if (typeOfReward.Equals("Coin"))
					{
					}
				}
				if (adState.Equals("incentivized_result_incomplete"))
				{
				}
			};
			HZIncentivizedAd.SetDisplayListener(adDisplayListener);
			HZIncentivizedAd.Show();
		}
		else
		{
			MonoBehaviour.print("Show unity Rewarded Video Instead of heyzap");
		}
		// Fetch runs whether or not an ad was shown, so the next availability check has something
		// to find.
		HZIncentivizedAd.Fetch();
	}

	public void ShowHeyzApp_RewardsVideo()
	{
		if (Heyzap.HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.AdDisplayListener adDisplayListener = delegate(string adState, string adTag)
			{
				if (adState.Equals("incentivized_result_complete") && NeedPopup)
				{
					GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
					popup.name = "MyPopup";
					popup.transform.SetParent(CanvasObj.transform, false);
					popup.GetComponent<PopUp>().setPopUp("Get your reward", "You have completed the video, collect your reward of (Heyzap)", "Collect", "ok");
				}
				if (adState.Equals("incentivized_result_incomplete") && NeedPopup)
				{
					GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
					popup.name = "MyPopup";
					popup.transform.SetParent(CanvasObj.transform, false);
					popup.GetComponent<PopUp>().setPopUp("Video incompleted", "Check you internet connection (heyzapp)", "OK", "ok");
				}
			};
			HZIncentivizedAd.SetDisplayListener(adDisplayListener);
			HZIncentivizedAd.Show();
		}
		else
		{
			// If Heyzap has nothing, the user gets the popup (when enabled) and then a Unity
			// rewarded video, if one is ready.
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Video Unavailable", "Check you internet connection (heyzapp)", "OK", "ok");
			}
			ShowUnityAds_RewardedVideo();
			MonoBehaviour.print("Show unity Rewarded Video Instead of heyzap");
		}
		HZIncentivizedAd.Fetch();
	}

	/// <summary>
	/// Priority is Heyzap interstitial, then Chartboost, then a Unity skippable video. If none is
	/// ready, nothing is shown.
	/// </summary>
	public void SpecialAdsCalling()
	{
		if (Heyzap.HZInterstitialAd.IsAvailable())
		{
			ShowHeyzApp_SkipableVideo_Or_Interstitial();
		}
		else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
		{
			ShowChartBoost_Interstitial();
		}
		else if (hasUnityAds_SkippableVideo())
		{
			ShowUnity_SkipableVideo();
		}
	}

	/// <summary>
	/// Admob is the last resort and is shown without a readiness check. The earlier networks are
	/// used only when they report an ad ready.
	/// </summary>
	public void SpecialStaticAds()
	{
		if (Heyzap.HZInterstitialAd.IsAvailable())
		{
			ShowHeyzApp_SkipableVideo_Or_Interstitial();
		}
		else if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
		{
			ShowChartBoost_Interstitial();
		}
		else
		{
			ShowAdmobInterstetials();
		}
	}

	/// <summary>
	/// Rewarded video priority is Heyzap, then Chartboost, then Unity. This last popup ignores
	/// NeedPopup, so PopUpObj and CanvasObj must be assigned whenever this can be reached.
	/// </summary>
	public void SpecialRewardedAds()
	{
		if (Heyzap.HZIncentivizedAd.IsAvailable())
		{
			ShowHeyzApp_RewardsVideo();
		}
		else if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
		{
			ShowChartBoost_RewardedVideo();
		}
		else if (hasUnityAds_RewardedVideo())
		{
			ShowUnityAds_RewardedVideo();
		}
		else
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Video Not Available", "Please Check your Internet Connection", "OK", "ok");
		}
	}

	public void StartGoogleAnalytics()
	{
		Manager.SetTrackingId(AnalyticsID);
		Manager.StartTracking();
	}

	public void UpdateAnalytics(string ScreenName)
	{
		Manager.Client.SendScreenHit(ScreenName);
	}

	public void UpdateAnalytics(string Cat, string Act, string Label, int value = 1)
	{
		Manager.Client.SendEventHit(Cat, Act, Label, value, false);
	}

	private void OnConnectFinished(UM_BillingConnectionResult result)
	{
		if (result.isSuccess)
		{
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Billing Initiated Success", "Successful to purchased (inapp)", "OK", "ok");
			}
		}
		else if (NeedPopup)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Billing Initiated Failed", "Failed to purchased (inapp)", "OK", "ok");
		}
	}

	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		// The handler unregisters itself before it reads the result, so one finished purchase
		// removes one registration. Purchase_Consumable, Purchase_NonConsumable and TestPurchase
		// add it again before every purchase so the next result is still reported.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
		if (result.isSuccess)
		{
			if (NeedPopup)
			{
				GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
				popup.name = "MyPopup";
				popup.transform.SetParent(CanvasObj.transform, false);
				popup.GetComponent<PopUp>().setPopUp("Purchase success", "Successful purchased: " + result.product.id + " =>Success (Inapp)", "OK", "ok");
			}
		}
		else if (NeedPopup)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Purchase Failed", "Successful purchased: " + result.product.id + " =>Failed (Inapp)", "OK", "ok");
		}
	}

	public void TestPurchase()
	{
		if (UM_InAppPurchaseManager.Client.IsConnected)
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			// This goes straight to the Android manager with a fixed test product ID.
			AndroidInAppPurchaseManager.Instance.Purchase("android.test.Purchased");
		}
		else if (NeedPopup)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Error", "Inapp manager not initiated (Inapp)", "OK", "ok");
		}
	}

	public void Purchase_NonConsumable(string InAppID)
	{
		if (UM_InAppPurchaseManager.Client.IsConnected)
		{
			// A product already owned shows a popup and starts no purchase.
			if (UM_InAppPurchaseManager.Client.IsProductPurchased(InAppID))
			{
				if (NeedPopup)
				{
					GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
					popup.name = "MyPopup";
					popup.transform.SetParent(CanvasObj.transform, false);
					popup.GetComponent<PopUp>().setPopUp("Already purchased", "You have already purchased this product: " + InAppID + " (Inapp)", "OK", "ok");
				}
			}
			else
			{
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
				UM_InAppPurchaseManager.Client.Purchase(InAppID);
			}
		}
		else if (NeedPopup)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Error", "Inapp manager not initiated (Inapp)", "OK", "ok");
		}
	}

	public void Purchase_Consumable(string InAppID)
	{
		if (UM_InAppPurchaseManager.Client.IsConnected)
		{
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.Purchase(InAppID);
		}
		else if (NeedPopup)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Error", "Inapp manager not initiated (Inapp)", "OK", "ok");
		}
	}

	public string getLocalizePrice(string ProductID)
	{
		// This reads the Android inventory directly. The product's details must already be loaded
		// there.
		return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(ProductID).LocalizedPrice;
	}

	public void LocalNotifications()
	{
		for (int i = 0; i < notificationmanager.Length; i++)
		{
			// Seconds is the delay from scheduling. The app's product name is used as the title.
			Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(Application.productName, notificationmanager[i].Description, notificationmanager[i].Seconds);
		}
	}

	private void LoadLaunchNotification()
	{
		// The handler is attached before the ID is requested, so the callback is not missed.
		Singleton<AndroidNotificationManager>.Instance.OnNotificationIdLoaded += OnNotificationIdLoaded;
		Singleton<AndroidNotificationManager>.Instance.LocadAppLaunchNotificationId();
	}

	/// <summary>
	/// While local notifications are on, they are scheduled when the app pauses; all are cancelled
	/// when it resumes, so they can only fire while the app is in the background.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			if (hasLocalNotification)
			{
				LocalNotifications();
			}
		}
		else
		{
			Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
		}
	}

	private void OnNotificationIdLoaded(int notificationid)
	{
		// Only IDs of 1 or more count as a launch from a notification.
		if (NeedPopup && notificationid >= 1)
		{
			GameObject popup = UnityEngine.Object.Instantiate(PopUpObj);
			popup.name = "MyPopup";
			popup.transform.SetParent(CanvasObj.transform, false);
			popup.GetComponent<PopUp>().setPopUp("Notification ", "App was laucnhed with notification id: " + notificationid + " (Local Notifications)", "OK", "ok");
		}
	}

	/// <summary>
	/// Nothing is shared when CanShare is false. ShareType picks a single channel.
	/// </summary>
	public void Share()
	{
		if (CanShare)
		{
			if (ShareType == typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare(Description);
			}
			else if (ShareType == typeOfSharing.Facebook_ScreenShot)
			{
				StartCoroutine(PostFBScreenshot());
			}
			else if (ShareType == typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare(Description, ShareTexture);
			}
			else if (ShareType == typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia(Application.productName, Description);
			}
			else if (ShareType == typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine(PostScreenshot());
			}
			else if (ShareType == typeOfSharing.Twitter_text)
			{
				UM_ShareUtility.TwitterShare(Description);
			}
			else if (ShareType == typeOfSharing.Twitter_ScreenShot)
			{
				StartCoroutine(PostTwitterScreenshot());
			}
			else if (ShareType == typeOfSharing.WhatsApp)
			{
				UM_ShareUtility.WhatsappShare(Description, ShareTexture);
			}
		}
	}

	public void Share_Facebook_Text()
	{
		UM_ShareUtility.FacebookShare(Description);
	}

	public void Share_Facebook_ScreenShot()
	{
		StartCoroutine(PostFBScreenshot());
	}

	public void Share_Facebook_Texture()
	{
		UM_ShareUtility.FacebookShare(Description, ShareTexture);
	}

	public void Share_Native_Text()
	{
		UM_ShareUtility.ShareMedia(Application.productName, Description);
	}

	public void Share_Native_ScreenShot()
	{
		StartCoroutine(PostScreenshot());
	}

	public void Share_Twitter_text()
	{
		UM_ShareUtility.TwitterShare(Description);
	}

	public void Share_Twitter_ScreenShot()
	{
		StartCoroutine(PostTwitterScreenshot());
	}

	public void Share_WhatsApp_Texture()
	{
		UM_ShareUtility.WhatsappShare(Description, ShareTexture);
	}

	private IEnumerator PostScreenshot()
	{
		// ReadPixels copies from the current render target, so it waits until the frame has
		// finished rendering and the capture shows the whole finished screen.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 without mipmaps holds a full-screen capture with no alpha. The texture is
		// destroyed right after the share call, so the share utility has to take what it needs
		// during that call.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.ShareMedia(Application.productName, Description, tex);
		UnityEngine.Object.Destroy(tex);
	}

	private IEnumerator PostTwitterScreenshot()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.TwitterShare(Description, tex);
		UnityEngine.Object.Destroy(tex);
	}

	private IEnumerator PostFBScreenshot()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		UM_ShareUtility.FacebookShare(Description, tex);
		UnityEngine.Object.Destroy(tex);
	}

	private void StartChartboost()
	{
		ChartboostSDK.Chartboost.Create();
		ChartboostSDK.Chartboost.CreateWithAppId(AppID, AppSignature);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
	}

	private void didInitialize(bool status)
	{
		AddLog(string.Format("didInitialize: {0}", status));
	}

	public void ShowChartBoost_Interstitial()
	{
		ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		// The next interstitial is cached right after this one is shown.
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
	}

	public void ShowChartBoost_RewardedVideo()
	{
		// The rewarded video is re-cached before it is shown.
		ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
		ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
	}

	public void ShowMoreGames()
	{
		ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
	}

	private void didFailToLoadRewardedVideo(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
	{
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}

	private void didDismissRewardedVideo(ChartboostSDK.CBLocation location)
	{
		AddLog("didDismissRewardedVideo: " + location);
	}

	private void didCloseRewardedVideo(ChartboostSDK.CBLocation location)
	{
		AddLog("didCloseRewardedVideo: " + location);
	}

	private void didClickRewardedVideo(ChartboostSDK.CBLocation location)
	{
		AddLog("didClickRewardedVideo: " + location);
	}

	private void didCacheRewardedVideo(ChartboostSDK.CBLocation location)
	{
		AddLog("didCacheRewardedVideo: " + location);
	}

	private bool shouldDisplayRewardedVideo(ChartboostSDK.CBLocation location)
	{
		// showRewardedVideo is set only in its initializer, so the answer given to Chartboost here
		// is always true.
		AddLog(string.Concat("shouldDisplayRewardedVideo @", location, " : ", showRewardedVideo));
		return showRewardedVideo;
	}

	private void didCompleteRewardedVideo(ChartboostSDK.CBLocation location, int reward)
	{
		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}

	private void didDisplayRewardedVideo(ChartboostSDK.CBLocation location)
	{
		AddLog("didDisplayRewardedVideo: " + location);
	}

	private void AddLog(string text)
	{
		UnityEngine.Debug.Log(text);
		// The newest entry goes in at index 0, so the history reads newest first. It is capped at
		// 20 entries: with 21 entries, RemoveRange(20, 1) drops the oldest one at the end.
		delegateHistory.Insert(0, text + "\n");
		int count = delegateHistory.Count;
		if (count > 20)
		{
			delegateHistory.RemoveRange(20, count - 20);
		}
	}
}
