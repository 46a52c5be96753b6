// Stand-in for the Chartboost SDK (ChartboostSDK): caches an interstitial and a rewarded video once
// initialized, shows them and reports through the public static delegates. The host or a test may
// leave the network with no ad to give (noFill).
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public enum CBImpressionError { NotInitialized }

	public static class Chartboost
	{
		public static Action<bool> didInitialize;
		public static Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo, didCloseInterstitial;
		public static Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		/// <summary>Set by the host or a test: the network has no ad to give.</summary>
		public static bool noFill;
		// The reward that the app's dashboard sets for a completed video.
		const int reward = 10;
		static bool initialized;
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewardedVideos = new HashSet<CBLocation>();

		public static void Create() => Console.WriteLine("Chartboost created");

		public static void CreateWithAppId(string appId, string appSignature)
		{
			initialized = true;
			Console.WriteLine($"Chartboost initialized with app ID {appId}");
			didInitialize?.Invoke(true);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			if (initialized) interstitials.Add(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (!initialized)
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NotInitialized);
				return;
			}
			rewardedVideos.Add(location);
			didCacheRewardedVideo?.Invoke(location);
		}

		public static bool hasInterstitial(CBLocation location) => interstitials.Contains(location) && !noFill;

		public static bool hasRewardedVideo(CBLocation location) => rewardedVideos.Contains(location) && !noFill;

		public static void showInterstitial(CBLocation location)
		{
			if (!hasInterstitial(location)) return;
			interstitials.Remove(location);
			Console.WriteLine("Chartboost shows an interstitial at " + location);
			didCloseInterstitial?.Invoke(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!hasRewardedVideo(location) || shouldDisplayRewardedVideo?.Invoke(location) == false) return;
			rewardedVideos.Remove(location);
			Console.WriteLine("Chartboost shows a rewarded video at " + location);
			didDisplayRewardedVideo?.Invoke(location);
			didCompleteRewardedVideo?.Invoke(location, reward);
			didCloseRewardedVideo?.Invoke(location);
			didDismissRewardedVideo?.Invoke(location);
		}

		public static void showMoreApps(CBLocation location) => Console.WriteLine("Chartboost shows more apps at " + location);
	}
}
