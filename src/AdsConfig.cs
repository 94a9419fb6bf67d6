/*
 * Holds the app, placement and zone identifiers for each ad network as mutable static strings.
 * Nothing here loads, validates or sends them anywhere.
 */
using UnityEngine;
public static class AdsConfig{
    public static string AdmobAppID = "YOUR_ADMOB_APP_ID";
    public static string AdmobBannerID = "YOUR_ADMOB_BANNER_ID";
    public static string AdmobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string AdmobRewardVideoID = "YOUR_ADMOB_REWARD_VIDEO_ID";
    public static string AdColonyAppID = "YOUR_ADCOLONY_APP_ID";
    public static string AdColonyRewardVideoZoneID = "YOUR_ADCOLONY_REWARD_VIDEO_ZONE_ID";
    public static string AdColonyInterstitialZoneID = "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID";
    public static string UnityAdsGameID = "YOUR_UNITY_ADS_GAME_ID";
    public static string AppLovinAdsID = "YOUR_APPLOVIN_SDK_KEY";
    public static string FacebookInterstitialID = "YOUR_FACEBOOK_INTERSTITIAL_ID";
    public static string FacebookBannerID = "YOUR_FACEBOOK_BANNER_ID";
}
