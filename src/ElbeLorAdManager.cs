/*
 * Chooses which ad adapter serves each request. Init collects the existing adapters in a fixed
 * order and starts downloading weights that reorder them. Banner, interstitial and reward requests
 * each go to the first adapter in that order that reports the ad loaded, and nothing happens when
 * none has it. Close callbacks start the matching timers in TimeManager.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Mediates between the game and the ad adapters: each request goes to the first adapter, in the
/// order of the server's ad weights, that has that ad loaded.
/// </summary>
public class ElbeLorAdManager : MonoBehaviour
{
    private static ElbeLorAdManager instance;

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

    /// <summary>
    /// Starts in the fixed order Admob, AppLovin, Chartboost, then reorders by weight, heaviest
    /// first, once ad_weight.json answers, e.g. {"admob":3,"applovin":2,"chartboost":1}.
    /// </summary>
    public void Init()
    {
        adManagers = new List<BaseAdManager> { AdmobManager.Instance, AppLovinManager.Instance, ChartBoostManager.Instance };
        // Adapters whose singleton does not exist are dropped, so the loops below never see null.
        adManagers.RemoveAll(m => m == null);
        StartCoroutine(LoadAdWeights());
    }

    IEnumerator LoadAdWeights()
    {
        UnityWebRequest www = UnityWebRequest.Get(NetworkConfig.GetAdWeightURL);
        yield return www.SendWebRequest();
        // On a network error the fixed order from Init stays in place.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ad weight: " + www.error);
            yield break;
        }
        try
        {
            JObject weights = JObject.Parse(www.downloadHandler.text);
            var names = new Dictionary<BaseAdManager, string> { { AdmobManager.Instance, "admob" }, { AppLovinManager.Instance, "applovin" }, { ChartBoostManager.Instance, "chartboost" } };
            List<BaseAdManager> ordered = new List<BaseAdManager>(adManagers);
            // Compares b to a, so higher weights come first, and a missing name counts as 0.
            // {"admob":1,"chartboost":4} gives Chartboost, Admob, AppLovin. List.Sort is not
            // stable, so tied weights can come out in any order.
            ordered.Sort((a, b) => ((int?)weights[names[b]] ?? 0).CompareTo((int?)weights[names[a]] ?? 0));
            // The list is replaced only after a full sort, so a parse error leaves the previous
            // order.
            adManagers = ordered;
            Debug.Log("ad order: " + string.Join(", ", adManagers.ConvertAll(m => names[m])));
        }
        catch (Newtonsoft.Json.JsonException ex)
        {
            Debug.Log("ad weight: " + ex.Message);
        }
    }

    public void RequestBanner()
    {
        foreach (BaseAdManager manager in adManagers)
        {
            // Only an adapter that reports a loaded banner is asked; a later one is not tried once
            // this one is chosen.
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
        // Uses the same priority order as ShowRewardVideo, so when this is true the show call
        // finds an adapter.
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
