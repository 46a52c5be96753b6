// Stand-in for the device's local notifications (UM_NotificationController,
// AndroidNotificationManager): keeps the scheduled ones with their due times; the host says which
// notification, if any, launched the app.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class UM_NotificationController : Singleton<UM_NotificationController>
{
	readonly Dictionary<int, DateTime> scheduled = new Dictionary<int, DateTime>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		scheduled[++lastId] = DateTime.Now.AddSeconds(seconds);
		Console.WriteLine($"Notification {lastId} scheduled in {seconds} s: {title}: {message}");
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		Console.WriteLine($"Notifications cancelled: {scheduled.Count}");
		scheduled.Clear();
	}
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
	/// <summary>The id of the notification that launched the app, 0 when none; the host sets it.</summary>
	public int LaunchNotificationId;
	public Action<int> OnNotificationIdLoaded;

	public void LocadAppLaunchNotificationId() => OnNotificationIdLoaded?.Invoke(LaunchNotificationId);
}
