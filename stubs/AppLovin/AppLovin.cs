// Stand-in for the legacy AppLovin Unity plugin (an ad service): loads succeed, shows run to the end,
// and each event reaches the game a frame later as a string sent to the listener object.
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool interstitial, rewarded;

    static void Send(params string[] events)
    {
        Engine.nextFrame.Add(() =>
        {
            GameObject go = GameObject.Find(listener ?? "");
            foreach (string ev in events) if (go) go.SendMessage("onAppLovinEventReceived", ev);
        });
    }

    public static void SetSdkKey(string key) { }
    public static void InitializeSdk() { Debug.Log("AppLovin initialized"); }
    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
    public static void PreloadInterstitial() { interstitial = true; Send("LOADEDINTER"); }
    public static bool HasPreloadedInterstitial() { return interstitial; }
    public static void LoadRewardedInterstitial(string zoneId) { rewarded = true; Send("LOADEDREWARDED"); }
    public static bool IsIncentInterstitialReady(string zoneId) { return rewarded; }
    public static void ShowAd(float x, float y) { Debug.Log("AppLovin banner shown"); Send("DISPLAYEDBANNER"); }

    public static void ShowInterstitial()
    {
        if (!interstitial) return;
        interstitial = false;
        Send("DISPLAYEDINTER", "HIDDENINTER");
    }

    public static void ShowRewardedInterstitial()
    {
        if (!rewarded) return;
        rewarded = false;
        Send("DISPLAYEDREWARDED", "REWARDAPPROVEDINFO", "HIDDENREWARDED");
    }
}
