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
        File.Delete(Path.Combine(SaveDir, "userdata.json"));
        Do("pause");

        JObject save = JObject.Parse(File.ReadAllText(Path.Combine(SaveDir, "userdata.json")));
        Assert.True((long)save["lastQuitTime"] > 0);
        Assert.True(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Assert.True(Scheduled(NotificationConfig.RemindDailyBonusNotificationID));
        Assert.True(Scheduled(NotificationConfig.RemindHintNotificationID));
        Assert.True(Scheduled(NotificationConfig.RemindRewardNotificationID + 7));

        Do("resume");
        Assert.False(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Assert.False(Scheduled(NotificationConfig.RemindRewardNotificationID + 7));
    }

    [Fact]
    public void WithNotificationsOffPauseSchedulesNone()
    {
        GoToScene(SceneType.MainScene);
        OpenSettings();
        Do("click MainSettingsDlg/Notification");
        Assert.False(UserDataManager.Instance.GetService().notificationEnabled);
        Do("pause");
        Assert.False(Scheduled(NotificationConfig.RemindPlayNotificationID));
        Do("resume");
        Do("click MainSettingsDlg/Notification");
        Assert.True(UserDataManager.Instance.GetService().notificationEnabled);
    }

    static void OpenSettings()
    {
        UserDataManager.Instance.GetService().notificationEnabled = true;
        Do("click MainSceneUI/Header/BtnSettings");
        Engine.Run(0.1f);
    }
}
