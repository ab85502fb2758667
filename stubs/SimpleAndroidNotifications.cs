// Stand-in for the Simple Android Notifications plug-in (Assets.SimpleAndroidNotifications): local
// notifications are kept in a list and reported instead of scheduled on the phone.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon
	{
		Message,
		Bell,
		Clock,
		Event,
		Heart,
		Star
	}

	/// <summary>One scheduled notification.</summary>
	public class Notification
	{
		public int id;
		public TimeSpan delay;
		public string title;
		public string message;
		public Color smallIconColor;
		public NotificationIcon smallIcon;
	}

	public static class NotificationManager
	{
		/// <summary>The notifications scheduled and not cancelled, oldest first.</summary>
		public static readonly List<Notification> scheduled = new List<Notification>();

		static int nextId = 1;

		/// <summary>Schedules a notification delay from now; returns its id.</summary>
		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
		{
			Notification n = new Notification
			{
				id = nextId++,
				delay = delay,
				title = title,
				message = message,
				smallIconColor = smallIconColor,
				smallIcon = smallIcon
			};
			scheduled.Add(n);
			EngineHost.Report("Notification in " + delay.TotalDays + " days: " + title + ": " + message);
			return n.id;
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
