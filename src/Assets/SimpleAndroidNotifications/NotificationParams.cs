/*
 * Holds the settings for one Android notification: its id, delay, texts, icons and whether sound,
 * vibration and light are used.
 */
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
	public class NotificationParams
	{
		public int Id;

		public TimeSpan Delay;

		public string Title;

		public string Message;

		public string Ticker;

		public NotificationIcon SmallIcon;

		public Color SmallIconColor;

		public string LargeIcon;

		public bool Sound = true;

		public bool Vibrate = true;

		public bool Light = true;
	}
}
