// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): local
// notifications are kept in a list and reported instead of scheduled on the phone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Message
	}

	public static class NotificationManager
	{
		/// <summary>The notifications scheduled and not cancelled (delay, title, message), oldest first.</summary>
		public static readonly List<(TimeSpan delay, string title, string message)> scheduled = new List<(TimeSpan, string, string)>();

		/// <summary>Schedules a notification delay from now.</summary>
		public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
		{
			scheduled.Add((delay, title, message));
			EngineHost.Report("Notification in " + delay.TotalDays + " days: " + title + ": " + message);
		}

		public static void CancelAll()
		{
			if (scheduled.Count > 0)
			{
				EngineHost.Report("Notifications cancelled: " + scheduled.Count);
				scheduled.Clear();
			}
		}
	}
}
