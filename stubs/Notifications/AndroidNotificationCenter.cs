// Stand-in for the device's local notifications (Unity.Notifications.Android): scheduled
// notifications are kept and logged, and cancelling drops them. Nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Notifications.Android
{
    public enum Importance { Default }
    public enum NotificationStatus { Unavailable, Unknown, Scheduled, Delivered }

    public class AndroidNotificationChannel
    {
        public AndroidNotificationChannel(string id, string name, string description, Importance importance)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
    }

    public struct AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }

        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly Dictionary<int, AndroidNotification> scheduled = new Dictionary<int, AndroidNotification>();

        public static void RegisterNotificationChannel(AndroidNotificationChannel channel)
        {
            Debug.Log("Notification channel " + channel.Id);
        }

        public static void SendNotificationWithExplicitID(AndroidNotification notification, string channelId, int id)
        {
            scheduled[id] = notification;
            Debug.Log("Notification " + id + " at " + notification.FireTime.ToString("yyyy-MM-dd HH:mm") + ": " + notification.Text);
        }

        public static NotificationStatus CheckScheduledNotificationStatus(int id)
        {
            // A notification stays Scheduled here even after its fire time, because nothing is
            // ever shown. On a device, its status becomes Delivered once it has been shown.
            return scheduled.ContainsKey(id) ? NotificationStatus.Scheduled : NotificationStatus.Unknown;
        }

        public static void CancelAllScheduledNotifications()
        {
            Debug.Log("Notifications cancelled: " + scheduled.Count);
            scheduled.Clear();
        }
    }
}
