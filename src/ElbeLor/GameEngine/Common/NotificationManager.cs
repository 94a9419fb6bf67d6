using System;
using System.Collections.Generic;
using Unity.Notifications.Android;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Reminders scheduled when the player leaves: play again in a day, the daily bonus at the
    /// start of the next day, the hint offer after its discount time, and one reward reminder for
    /// each day of RemindRewardConfig.
    /// </summary>
    public static class NotificationManager
    {
        const string ChannelId = "reminders";

        public static void RegisterForNotification()
        {
            RegisterChannel();
        }

        static void RegisterChannel()
        {
            AndroidNotificationCenter.RegisterNotificationChannel(new AndroidNotificationChannel(ChannelId, "Reminders", "Reminders to come back and play", Importance.Default));
        }

        public static void RegisterNotifications()
        {
            RegisterChannel();
            DateTime now = DateTime.Now;
            Schedule(NotificationConfig.RemindPlayNotificationID, LanguageManager.GetString("#notify_play"), now.AddSeconds(Constants.OneDaySecs));
            Schedule(NotificationConfig.RemindDailyBonusNotificationID, LanguageManager.GetString("#notify_daily_bonus"), DateTime.Today.AddDays(1));
            Schedule(NotificationConfig.RemindHintNotificationID, LanguageManager.GetString("#notify_hint"), now.AddSeconds(Constants.HintDiscountDuration));
            foreach (KeyValuePair<int, int> reward in RemindRewardConfig.RewardInfo)
            {
                Schedule(NotificationConfig.RemindRewardNotificationID + reward.Key, string.Format(LanguageManager.GetString("#notify_reward"), reward.Value), now.AddDays(reward.Key));
            }
        }

        static void Schedule(int id, string text, DateTime fireTime)
        {
            AndroidNotificationCenter.SendNotificationWithExplicitID(new AndroidNotification(LanguageManager.GetString("Puzzle Box"), text, fireTime), ChannelId, id);
        }

        public static void UnregisterAllNotifications()
        {
            AndroidNotificationCenter.CancelAllScheduledNotifications();
        }
    }
}
