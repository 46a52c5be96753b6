// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): a default video and placements that
// are ready once initialized (while the network has ads to fill them), and a show result that the host or a test may set for the next show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>What the next Show(placement, options) reports; it goes back to Finished after.</summary>
		public static ShowResult nextResult = ShowResult.Finished;
		/// <summary>Set by the host or a test: the network has no ad to give.</summary>
		public static bool noFill;
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode = false)
		{
			isInitialized = true;
			Console.WriteLine($"Unity Ads initialized with game ID {gameId}{(testMode ? " in test mode" : "")}");
		}

		public static bool IsReady(string placementId = null) => isInitialized && !noFill;

		public static void Show()
		{
			Console.WriteLine("Unity Ads plays the default video");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			var result = nextResult;
			nextResult = ShowResult.Finished;
			Console.WriteLine($"Unity Ads plays placement '{placementId}': {result}");
			options.resultCallback?.Invoke(result);
		}
	}
}
