// Stand-in for Simple Android Notifications (namespace Assets.SimpleAndroidNotifications):
// keeps and prints each scheduled notification; CancelAll clears them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public enum NotificationIcon { Bell, Message, Star }

	public static class NotificationManager
	{
		public static readonly List<(TimeSpan delay, string title, string text)> scheduled = new List<(TimeSpan, string, string)>();
		/// <summary>
		/// Ignores color and icon, which the real plugin uses to draw the notification.
		/// </summary>
		public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color color, NotificationIcon icon)
		{
			scheduled.Add((delay, title, message));
			Console.WriteLine("Notification in " + delay + ": " + title + ": " + message);
			return scheduled.Count;
		}
		public static void CancelAll()
		{
			scheduled.Clear();
			Console.WriteLine("Notifications cancelled");
		}
	}
}
