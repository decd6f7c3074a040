// Stand-in for Simple Android Notifications' NotificationManager, a device service that is not
// rebuilt: it keeps and prints the scheduled notifications. NotificationParams, the package's own
// file in src/Assets, is compiled here beside it.
using System;
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell }

    public static class NotificationManager
    {
        /// <summary>The notifications scheduled now.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        public static void SendCustom(NotificationParams notificationParams)
        {
            Scheduled.Add(notificationParams);
            Console.WriteLine("notification in " + notificationParams.Delay + ": " + notificationParams.Title + "," + notificationParams.Message);
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Console.WriteLine("notifications cancelled");
        }
    }
}
