/*
 * Saves quit state and handles the app going to the background and coming back. On pause it
 * schedules notifications when the user allows them, stamps lastQuitTime with the current UTC
 * ticks, and saves. On resume it cancels those notifications and may show an interstitial.
 */
using UnityEngine;

namespace ElbeLor.GameEngine.Common
{
    public static class ApplicationManager
    {
        public static BaseSceneManager currentScene;

        public static void ProcessApplicationQuit()
        {
            // The value is in DateTime ticks (100-nanosecond units), the same stamp the pause path
            // writes, and it is saved right away.
            UserDataManager.Instance.GetService().lastQuitTime = System.DateTime.UtcNow.Ticks;
            UserDataManager.Instance.Save();
        }

        public static void ProcessApplicationPause(bool isPause)
        {
            if (isPause)
            {
                Debug.Log("###MainScene pause");

                if(UserDataManager.Instance.GetService().notificationEnabled)
                {
                    NotificationManager.RegisterNotifications();
                }

                UserDataManager.Instance.GetService().lastQuitTime = System.DateTime.UtcNow.Ticks;

                Debug.Log("quit time out " + UserDataManager.Instance.GetService().lastQuitTime);

                UserDataManager.Instance.Save();
            }
            else
            {
                Debug.Log("Is resume from desktop " + ElbeLorAdManager.Instance.showResumeInterstitial);
                Debug.Log("Purchasing " + GlobalVariables.Purchasing);
                Debug.Log("Remove ads purchased " + UserDataManager.Instance.GetService().removeAdPurchased);

                NotificationManager.UnregisterAllNotifications();

                // An interstitial runs only when the resume flag is set, no purchase is in
                // progress and at least one session has been counted. Otherwise the flag is set
                // back to true, so a resume that was skipped once re-arms the next one.
                if (ElbeLorAdManager.Instance.showResumeInterstitial && !GlobalVariables.Purchasing)
                {
                    if (UserDataManager.Instance.GetService().sessionCount > 0)
                    {
                        Umeng.Analytics.Event("TrigerShowInterstitialVideo");
                        ElbeLorAdManager.Instance.ShowInterstitial("ReturnFromDesktop");
                    }
                }
                else
                {
                    ElbeLorAdManager.Instance.showResumeInterstitial = true;
                }

                if(GlobalVariables.SwitchOutRate)
                {
                    GlobalVariables.SwitchOutRate = false;
                }
            }
        }
    }
}
