// Stand-in for the mobile plugin's Admob part (UM_AdManager, GoogleMobileAdSettings): it keeps the
// unit IDs, a loaded interstitial and the banners with their visibility, and writes what it does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdSettings
{
	static GoogleMobileAdSettings instance;
	public static GoogleMobileAdSettings Instance => instance ??= new GoogleMobileAdSettings();

	public string Android_BannersUnitId, Android_InterstisialsUnitId, Android_RewardedVideoAdUnitId;
	public string IOS_BannersUnitId, IOS_InterstisialsUnitId, IOS_RewardedVideoAdUnitId;
	public string WP8_BannersUnitId, WP8_InterstisialsUnitId, WP8_RewardedVideoAdUnitId;
}

public enum GADBannerSize { SMART_BANNER }

public static class UM_AdManager
{
	public static Action OnInterstitialClosed;
	static string bannerUnit, interstitialUnit;
	static bool interstitialLoaded;
	static readonly List<bool> bannersShown = new List<bool>();

	public static void ResetActions() => OnInterstitialClosed = null;

	/// <summary>Takes the Android unit IDs, as the Android build does.</summary>
	public static void Init()
	{
		bannerUnit = GoogleMobileAdSettings.Instance.Android_BannersUnitId;
		interstitialUnit = GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId;
		Console.WriteLine($"Admob initialized: banner {bannerUnit}, interstitial {interstitialUnit}");
	}

	public static void StartInterstitialAd() => Console.WriteLine("Admob interstitial started: " + interstitialUnit);

	public static void LoadInterstitialAd()
	{
		interstitialLoaded = true;
		Console.WriteLine("Admob interstitial loaded: " + interstitialUnit);
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Console.WriteLine("Admob shows interstitial " + interstitialUnit);
		// The close callback fires inside the show call here; on a device it comes only after the
		// viewer dismisses the ad.
		OnInterstitialClosed?.Invoke();
	}

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		bannersShown.Add(false);
		Console.WriteLine($"Admob banner {bannersShown.Count} created: {bannerUnit}, {size} at {anchor}");
		return bannersShown.Count;
	}

	public static void ShowBanner(int id) => SetBanner(id, true);

	public static void HideBanner(int id) => SetBanner(id, false);

	static void SetBanner(int id, bool shown)
	{
		if (id < 1 || id > bannersShown.Count) return;
		bannersShown[id - 1] = shown;
		Console.WriteLine($"Admob banner {id} ({bannerUnit}) {(shown ? "shown" : "hidden")}");
	}
}
