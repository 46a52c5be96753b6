// Stand-in for the Heyzap ads SDK: once started, a fetch makes one ad available and a show uses
// it up. The host or a test may leave the network with no ad to give (noFill), or have the viewer
// skip the next incentivized video.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		internal static bool started;
		/// <summary>Set by the host or a test: the network has no ad to give.</summary>
		public static bool noFill;

		public static void Start(string publisherId, int flags)
		{
			started = true;
			Console.WriteLine("Heyzap started with publisher ID " + publisherId);
		}
	}

	public static class HZInterstitialAd
	{
		static bool available;

		public static void Fetch() => available |= HeyzapAds.started;

		public static bool IsAvailable() => available && !HeyzapAds.noFill;

		public static void Show()
		{
			if (!IsAvailable()) return;
			available = false;
			Console.WriteLine("Heyzap shows an interstitial");
		}
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		/// <summary>When set, the viewer skips the next incentivized video.</summary>
		public static bool skipNext;
		static bool available;
		static AdDisplayListener listener;

		public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		public static void Fetch() => available |= HeyzapAds.started;

		public static bool IsAvailable() => available && !HeyzapAds.noFill;

		public static void Show()
		{
			if (!IsAvailable()) return;
			available = false;
			string state = skipNext ? "incentivized_result_incomplete" : "incentivized_result_complete";
			skipNext = false;
			Console.WriteLine("Heyzap shows an incentivized video: " + state);
			listener?.Invoke(state, null);
		}
	}
}
