/*
 * Fixed notification ids, one per reminder kind, each 10000 apart.
 */
using UnityEngine;

public static class NotificationConfig{
	public static int RemindPlayNotificationID = 10000;

    public static int RemindDailyBonusNotificationID = 20000;

    public static int RemindHintNotificationID = 30000;

    public static int RemindRewardNotificationID = 40000;
}
