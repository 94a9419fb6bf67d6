/*
 * Reads day-to-reward pairs from a JSON resource into RewardInfo, keyed by the Days value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public static class RemindRewardConfig
{
    public static Dictionary<int,int> RewardInfo = new Dictionary<int, int>();

    public static void Load()
    {
        string configPath = "GameConfigs/RemindRewardConfig";

        var text = Resources.Load(configPath) as TextAsset;
        var jsonData = UnityEngine.Purchasing.MiniJSON.Json.Deserialize(text.text) as Dictionary<string, object>;
        var itemList = (List<System.Object>)jsonData["data"];
        for (int i = 0; i < itemList.Count; i++)
        {
            var dataInfo = (Dictionary<string, object>)itemList[i];
            // Values pass through ToString and int.Parse, so whole numbers work. A repeated Days
            // value throws, and so does a second Load call, since the dictionary is never cleared.
            RewardInfo.Add(int.Parse(dataInfo["Days"].ToString()), int.Parse(dataInfo["Reward"].ToString()));
        }       
    }
}
