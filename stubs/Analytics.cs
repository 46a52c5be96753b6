// Stand-in for the mobile plugin's Google Analytics (SA.Analytics.Google.Manager): once tracking has
// started each hit is written with the tracking id; before that it is dropped.
using System;

namespace SA.Analytics.Google
{
	public class Manager
	{
		public static readonly Manager Client = new Manager();
		static string trackingId;
		static bool tracking;

		public static void SetTrackingId(string id) => trackingId = id;

		public static void StartTracking() => tracking = true;

		public void SendScreenHit(string screenName) => Hit("screen " + screenName);

		public void SendEventHit(string category, string action, string label, int value, bool nonInteraction) => Hit($"event {category}/{action}/{label} = {value}");

		static void Hit(string hit)
		{
			if (tracking) Console.WriteLine($"Analytics {trackingId}: {hit}");
		}
	}
}
