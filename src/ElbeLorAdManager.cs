using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mediates between the game and the ad adapters: each request goes to the first adapter that has
/// that ad loaded.
/// </summary>
public class ElbeLorAdManager : MonoBehaviour
{
    static ElbeLorAdManager instance;

    public bool showResumeInterstitial = true;
    public bool bannerActive;
    public float BannerHeight = 100f;

    List<BaseAdManager> adManagers = new List<BaseAdManager>();

    public static ElbeLorAdManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        adManagers = new List<BaseAdManager> { AdmobManager.Instance, AppLoveinManager.Instance, ChartBoostManager.Instance };
        adManagers.RemoveAll(m => m == null);
    }

    public void RequestBanner()
    {
        foreach (BaseAdManager manager in adManagers)
        {
            if (manager.IsBannerLoaded())
            {
                manager.RequestBanner();
                return;
            }
        }
    }

    public void ShowInterstitial(string placement)
    {
        Debug.Log("ShowInterstitial " + placement);
        foreach (BaseAdManager manager in adManagers)
        {
            if (manager.IsInterstitialLoaded())
            {
                manager.ShowInterstitial();
                return;
            }
        }
    }

    public bool IsRewardVideoLoaded()
    {
        return adManagers.Exists(m => m.IsRewardVideoLoaded());
    }

    public void ShowRewardVideo()
    {
        BaseAdManager manager = adManagers.Find(m => m.IsRewardVideoLoaded());
        if (manager != null)
        {
            manager.ShowRewardVideo();
        }
    }

    public void InterstitialCloseCallback()
    {
        ElbeLor.GameEngine.Common.TimeManager.Instance.StartInterstitialTimer();
    }

    public void RewardVideoCloseCallback()
    {
        ElbeLor.GameEngine.Common.TimeManager.Instance.StartRewardTimer();
    }
}
