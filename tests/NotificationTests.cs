/*
 * Checks that pausing saves the game and schedules Android reminders when notifications are on,
 * and that resuming cancels them. It also checks that the settings toggle stops the reminders, and
 * that the days-away count uses UTC ticks whatever the local zone. Scheduled asks the Android
 * notification center whether a given id is pending.
 */
using System;
using System.IO;
using ElbeLor.GameEngine.Common;
using Newtonsoft.Json.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class NotificationTests
{
    static bool Scheduled(int id)
    {
        return AndroidNotificationCenter.CheckScheduledNotificationStatus(id) == NotificationStatus.Scheduled;
    }

    [Fact]
    public void PauseSavesAndSchedulesTheRemindersAndResumeCancelsThem()
    {
        GoToScene(SceneType.MainScene);
        UserDataManager.Instance.GetService().notificationEnabled = true;
        // The save is deleted first, so its presence afterwards shows that the pause wrote it.
        File.Delete(Path.Combine(SaveDir, "userdata.json"));
        Do("pause");

        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(SaveDir, "userdata.json")));
        Assert.True((long)save["lastQuitTime"] > 0);
        Assert.True(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Assert.True(Scheduled(NotificationConfig.RemindDailyBonusNotificationID));
        Assert.True(Scheduled(NotificationConfig.RemindHintNotificationID));
        // The reward reminder is checked at its id offset by 7.
        Assert.True(Scheduled(NotificationConfig.RemindRewardNotificationID + 7));

        Do("resume");
        Assert.False(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Assert.False(Scheduled(NotificationConfig.RemindRewardNotificationID + 7));
    }

    [Fact]
    public void WithNotificationsOffPauseSchedulesNone()
    {
        GoToScene(SceneType.MainScene);
        // OpenSettings turns notifications on first, so the single toggle click below turns them
        // off.
        OpenSettings();
        Do("click MainSettingsDlg/Notification");
        Assert.False(UserDataManager.Instance.GetService().notificationEnabled);
        Do("pause");
        Assert.False(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Do("resume");
        // Toggling back restores the shared setting for later tests.
        Do("click MainSettingsDlg/Notification");
        Assert.True(UserDataManager.Instance.GetService().notificationEnabled);
    }

    [Fact]
    public void TheDaysAwayCountFromTheSavedQuitTimeInAnyTimeZone()
    {
        string zone = Environment.GetEnvironmentVariable("TZ");
        // The Etc zones invert the sign, so this zone is twelve hours ahead of UTC. Clearing the
        // cache makes TimeZoneInfo read TZ again.
        Environment.SetEnvironmentVariable("TZ", "Etc/GMT-12");
        TimeZoneInfo.ClearCachedData();
        try
        {
            UserDataManager.Instance.GetService().lastQuitTime = DateTime.UtcNow.AddHours(-36).Ticks;
            // A quit 36 hours ago counts as one whole day away.
            Assert.Equal(1, TimeManager.GetLeaveDay());
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    static void OpenSettings()
    {
        UserDataManager.Instance.GetService().notificationEnabled = true;
        Do("click MainSceneUI/Header/BtnSettings");
        Engine.Run(0.1f);
    }
}
