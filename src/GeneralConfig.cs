/*
 * Holds game-wide tuning values as static fields with built-in defaults, which Load overwrites
 * from the Configs/GeneralConfig JSON resource. Only the ten recognised keys are copied; any other
 * key is logged and ignored, and a value absent from the JSON keeps its default. The package name
 * is not read from JSON, and StoreConfigManager uses it to build product ids.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GeneralConfig{
    private static string gameName = "GameName";

    private static int version = 1;

    public static string PackageName = "com.elbelor.game.puzzlebox";

    public static string ContactUsEmail = "support@studio.example";

    public static string DesKey = "YOUR_DES_KEY";

    public static string AndroidStoreLink = "https://play.google.com/store/apps/details?id=com.elbelor.game.puzzlebox";

    public static string IOSStoreLink = string.Empty;

    /// <summary>
    /// The defaults below stay in effect until Load runs, and they change only for keys present in
    /// the JSON.
    /// </summary>
    public static int InterstitalStartLevel = 5;

    public static int RewardVideoStartLevel = 10;

    public static int VideoLimits = 5;

    public static int VideoRewardMin = 15;

    public static int VideoRewardMax = 25;

    public static int SendCoinsNum = 10;

    public static int LevelClearReward = 25;

    public static int InitialCoinNum = 100;

    public static int FbConnectReward = 100;

    public static int HintPrice = 25;

    public static void Load()
    {
        string configPath = "Configs/GeneralConfig";

        var text = Resources.Load(configPath) as TextAsset;
        // If the resource is missing, text is null and this line throws. The root must also be an
        // object, since each child is cast to JProperty and an array root fails that cast.
        var jsonData = JToken.Parse(text.text);
        foreach(JProperty field in jsonData){
            // Names are matched exactly and case-sensitively, and ToObject<int> throws if a value
            // cannot convert to an int.
            if(field.Name.Equals("interad_start_level")){
                InterstitalStartLevel = field.Value.ToObject<int>();
            }else if(field.Name.Equals("video_start_level")){
                RewardVideoStartLevel = field.Value.ToObject<int>();
            }else if(field.Name.Equals("video_limits")){
                VideoLimits = field.Value.ToObject<int>();
            }else if(field.Name.Equals("video_reward_min")){
                VideoRewardMin = field.Value.ToObject<int>();
            }else if(field.Name.Equals("video_reward_max")){
                VideoRewardMax = field.Value.ToObject<int>();
            }else if(field.Name.Equals("send_coins_num")){
                SendCoinsNum = field.Value.ToObject<int>();
            }else if(field.Name.Equals("level_clear_reward")){
                LevelClearReward = field.Value.ToObject<int>();
            }else if(field.Name.Equals("initial_coin_num")){
                InitialCoinNum = field.Value.ToObject<int>();
            }else if(field.Name.Equals("fb_connect_reward")){
                FbConnectReward = field.Value.ToObject<int>();
            }else if(field.Name.Equals("hint_price")){
                HintPrice = field.Value.ToObject<int>();
            }else{
                Debug.Log("Unidentified field.");
            }
        }
    }
}
