using UnityEngine;

namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Local reminder notifications of the device.
    /// </summary>
    public static class NotificationManager
    {
        public static void RegisterForNotification()
        {
            Debug.Log("RegisterForNotification");
        }

        public static void RegisterNotifications()
        {
            Debug.Log("RegisterNotifications");
        }

        public static void UnregisterAllNotifications()
        {
            Debug.Log("UnregisterAllNotifications");
        }
    }
}
