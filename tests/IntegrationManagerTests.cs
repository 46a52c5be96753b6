using System.Linq;
using ChartboostSDK;
using Heyzap;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class IntegrationManagerTests
{
	static IntegrationManager Manager() => IntegrationManager.Instance;

	/// <summary>
	/// Every test gets a new instance and so a fresh scene.
	/// </summary>
	public IntegrationManagerTests() => Play.Fresh();

	[Fact]
	public void StartStartsEachIntegrationAndKeepsOneCopyAcrossLoads()
	{
		// Each integration leaves its own line in the start-up log.
		foreach (var started in new[] { "Admob banner 1 created", "Unity Ads initialized with game ID 1234567", "Heyzap started", "Billing connected", "Chartboost initialized", "signed in as Sniper42", "Admob banner 1 (android-banner) shown" })
			Assert.Contains(started, Play.StartLog);
		Assert.Contains("Billing Initiated Success: Successful to purchased (inapp)", Play.StartPopups);
		// The manager persists across loads as a single copy, and Instance points at that copy.
		Assert.Single(EngineHost.Scene, g => g.GetComponent<IntegrationManager>() != null);
		Assert.Same(Manager(), Play.Find<IntegrationManager>());
	}

	[Fact]
	public void AdmobCopiesEachPlatformsIdsShowsAndHidesTheBannerAndReloadsAClosedInterstitial()
	{
		// Ad unit ids are copied for iOS and WP8 as well as for Android.
		Assert.Equal("ios-interstitial", GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId);
		Assert.Equal("wp8-rewarded", GoogleMobileAdSettings.Instance.WP8_RewardedVideoAdUnitId);
		Assert.Contains("banner 1 (android-banner) hidden", Play.Log(Manager().HideBanner));
		Assert.Contains("banner 1 (android-banner) shown", Play.Log(Manager().ShowBanner));
		// Two calls show two interstitials, so the closed one must be reloaded in between.
		var log = Play.Log(() => { Manager().ShowAdmobInterstetials(); Manager().ShowAdmobInterstetials(); });
		Assert.Equal(2, log.Split("shows interstitial android-interstitial").Length - 1);
	}

	[Fact]
	public void UnityAdsPlaysVideosAndShowsEachResultsPopup()
	{
		Assert.True(Manager().hasUnityAds_SkippableVideo() && Manager().hasUnityAds_RewardedVideo());
		Assert.Contains("plays the default video", Play.Log(Manager().ShowUnity_SkipableVideo));
		foreach (var (result, title) in new[] { (ShowResult.Finished, "Get your reward"), (ShowResult.Skipped, "Video Skipped"), (ShowResult.Failed, "Video Failed") })
		{
			// nextResult sets the outcome of the next video, and each outcome maps to its own
			// popup title.
			Advertisement.nextResult = result;
			Manager().ShowUnityAds_RewardedVideo("Cash", 10);
			Assert.StartsWith(title, Play.Popups().Last());
		}
	}

	[Fact]
	public void UnityAdsWithAnEmptyGameIdLogsAnError()
	{
		// An empty id logs an error but does not undo the start made at launch, so restoring the
		// id reports already initialized.
		Manager().UnityAds_AndroidID = "";
		Assert.Contains("Error: Failed to initialize Unity Ads", Play.Log(Manager().StartUnityAds));
		Manager().UnityAds_AndroidID = "1234567";
		Assert.Contains("already initialized", Play.Log(Manager().StartUnityAds));
	}

	[Fact]
	public void HeyzapRewardedVideoShowsItsPopupsAndFallsBackToUnity()
	{
		Manager().ShowHeyzApp_RewardsVideo();
		Assert.EndsWith("collect your reward of (Heyzap)", Play.Popups().Last());
		// skipNext makes the next incentivized video end unwatched.
		HZIncentivizedAd.skipNext = true;
		Manager().ShowHeyzApp_RewardsVideo();
		Assert.StartsWith("Video incompleted", Play.Popups().Last());
		// With no Heyzap fill, a "Video Unavailable" popup comes first, and the Unity placement
		// then pays out.
		HeyzapAds.noFill = true;
		Assert.Contains("Unity Ads plays placement 'rewardedVideo'", Play.Log(Manager().ShowHeyzApp_RewardsVideo));
		Assert.Equal(new[] { "Video Unavailable", "Get your reward" }, Play.Popups().TakeLast(2).Select(p => p.Split(':')[0]));
	}

	[Fact]
	public void HeyzapWithAnEmptyIdIsNotStarted()
	{
		// An empty id skips the start without any error.
		Manager().HeyzappID = "";
		Assert.DoesNotContain("Heyzap started", Play.Log(Manager().StartHeyzApp));
		Manager().HeyzappID = "heyzap-publisher-1";
		Assert.Contains("Heyzap started", Play.Log(Manager().StartHeyzApp));
	}

	[Fact]
	public void ChartboostShowsAdsReachesEveryRewardedDelegateAndRecaches()
	{
		Assert.Contains("shows an interstitial", Play.Log(Manager().ShowChartBoost_Interstitial));
		// Showing an interstitial caches the next one at the default location.
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
		var log = Play.Log(Manager().ShowChartBoost_RewardedVideo);
		// The rewarded flow must reach every delegate, and it pays a reward of 10.
		foreach (var call in new[] { "shouldDisplayRewardedVideo", "didDisplayRewardedVideo", "didCompleteRewardedVideo: reward 10", "didCloseRewardedVideo", "didDismissRewardedVideo" })
			Assert.Contains(call, log);
		Assert.Contains("shows more apps", Play.Log(Manager().ShowMoreGames));
	}

	[Fact]
	public void AdOrdersFallThroughToTheNextNetwork()
	{
		// The first call uses up the fetched Heyzap interstitial, so the second call falls through
		// to Chartboost.
		HZInterstitialAd.Fetch();
		Chartboost.cacheRewardedVideo(CBLocation.Default);
		Assert.Contains("Heyzap shows an interstitial", Play.Log(Manager().SpecialAdsCalling));
		Assert.Contains("Chartboost shows an interstitial", Play.Log(Manager().SpecialAdsCalling));
		Chartboost.noFill = true;
		Assert.Contains("Unity Ads plays the default video", Play.Log(Manager().SpecialAdsCalling));
		// The static order ends at Admob, even while Chartboost has no fill.
		Assert.Contains("Admob shows interstitial", Play.Log(Manager().SpecialStaticAds));
		// Chartboost needs fill again so it can take the rewarded call once Heyzap has none.
		Chartboost.noFill = false;
		Assert.Contains("Heyzap shows an incentivized video", Play.Log(Manager().SpecialRewardedAds));
		HeyzapAds.noFill = true;
		Assert.Contains("Chartboost shows a rewarded video", Play.Log(Manager().SpecialRewardedAds));
		Chartboost.noFill = true;
		Assert.Contains("Unity Ads plays placement", Play.Log(Manager().SpecialRewardedAds));
		// With every network empty, the rewarded order ends in a popup.
		Advertisement.noFill = true;
		Manager().SpecialRewardedAds();
		Assert.StartsWith("Video Not Available", Play.Popups().Last());
	}

	[Fact]
	public void AnalyticsSendsScreenAndEventHits()
	{
		// One argument sends a screen hit, and three arguments send an event hit with value 1.
		var log = Play.Log(() => { Manager().UpdateAnalytics("Menu"); Manager().UpdateAnalytics("Shop", "Buy", "Coins"); });
		Assert.Contains("Analytics UA-0000-1: screen Menu", log);
		Assert.Contains("Analytics UA-0000-1: event Shop/Buy/Coins = 1", log);
	}

	[Fact]
	public void UnpaidPurchasesFailAndPricesComeFromTheStore()
	{
		// Without a paid answer from the store, a consumable purchase fails.
		Manager().Purchase_Consumable("coins_pack");
		Assert.Equal("Purchase Failed: Successful purchased: coins_pack =>Failed (Inapp)", Play.Popups().Last());
		Manager().TestPurchase();
		Assert.Contains("android.test.Purchased", Play.Popups().Last());
		Assert.Equal("$0.99", Manager().getLocalizePrice("coins_pack"));
	}

	[Fact]
	public void OwnedProductsAndALostConnectionStartNoPurchase()
	{
		AndroidInAppPurchaseManager.Instance.AnswerNextPurchasePaid();
		Manager().Purchase_NonConsumable("remove_ads");
		Assert.StartsWith("Purchase success", Play.Popups().Last());
		// A non-consumable that is already owned never reaches the store.
		Assert.DoesNotContain("Store purchase", Play.Log(() => Manager().Purchase_NonConsumable("remove_ads")));
		Assert.StartsWith("Already purchased", Play.Popups().Last());
		UM_InAppPurchaseManager.Client.Disconnect();
		// With the billing client disconnected, the purchase stops before the store.
		Assert.DoesNotContain("Store purchase", Play.Log(() => Manager().Purchase_Consumable("coins_pack")));
		Assert.Equal("Error: Inapp manager not initiated (Inapp)", Play.Popups().Last());
		UM_InAppPurchaseManager.Client.Connect();
	}

	[Fact]
	public void NotificationsAreScheduledOnPauseAndCancelledOnResume()
	{
		// Pausing schedules two notifications, one in an hour and one in a day, and resuming
		// cancels both.
		var log = Play.Log(() => EngineHost.SendApplicationPause(true));
		Assert.Contains("scheduled in 3600 s: Hostage Rescue: The hostages need you!", log);
		Assert.Contains("scheduled in 86400 s", log);
		Assert.Contains("Notifications cancelled: 2", Play.Log(() => EngineHost.SendApplicationPause(false)));
		Manager().hasLocalNotification = false;
		log = Play.Log(() => EngineHost.SendApplicationPause(true));
		// The flag is set back before asserting, so the check covers only the paused call.
		Manager().hasLocalNotification = true;
		Assert.DoesNotContain("scheduled", log);
	}

	[Fact]
	public void OnlyALaunchFromANotificationShowsItsPopup()
	{
		// A normal launch shows no notification popup.
		Assert.DoesNotContain(Play.StartPopups, p => p.StartsWith("Notification"));
		var notifications = Singleton<AndroidNotificationManager>.Instance;
		notifications.LaunchNotificationId = 1;
		notifications.LocadAppLaunchNotificationId();
		notifications.LaunchNotificationId = 0;
		Assert.Equal("Notification : App was laucnhed with notification id: 1 (Local Notifications)", Play.Popups().Last());
	}

	[Fact]
	public void SharingReachesEachChannelWithScreenshotsAtTheEndOfTheFrame()
	{
		var shared = new[] { "Native: Hostage Rescue: I rescued the hostages!", "Native: Hostage Rescue: I rescued the hostages! [image 1280x720]", "Facebook: I rescued the hostages!", "Facebook: I rescued the hostages! [image 1280x720]", "Facebook: I rescued the hostages! [image 512x256]", "WhatsApp: I rescued the hostages! [image 512x256]", "Twitter: I rescued the hostages!", "Twitter: I rescued the hostages! [image 1280x720]" };
		var methods = new[] { "Native_Text", "Native_ScreenShot", "Facebook_Text", "Facebook_ScreenShot", "Facebook_Texture", "WhatsApp_Texture", "Twitter_text", "Twitter_ScreenShot" };
		for (int i = 0; i < shared.Length; i++)
		{
			var line = "Share on " + shared[i] + System.Environment.NewLine;
			// shared, methods and the typeOfSharing values share one order, so index i must mean
			// the same channel in all three.
			Manager().ShareType = (IntegrationManager.typeOfSharing)i;
			string now = null;
			var later = Play.Log(() => { now = Play.Log(Manager().Share); Play.Frames(1); });
			// Shares with a 1280x720 screenshot are logged only after the frame ends, while the
			// others are logged during the call.
			Assert.Equal(shared[i].EndsWith("1280x720]") ? "" : line, now);
			Assert.Contains(line, now + later);
			// GetMethod finds only public methods, so each Share_ method must stay public under
			// this name.
			Assert.Contains(line, Play.Log(() => { typeof(IntegrationManager).GetMethod("Share_" + methods[i]).Invoke(Manager(), null); Play.Frames(1); }));
		}
	}
}
