/*
 * Loads shop packs from a JSON resource into two parallel arrays, so coinNum[i] and coinPrice[i]
 * describe the same pack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public static class ShopConfig{
    public static int[] coinNum;
    public static string[] coinPrice;

    public static void Load()
    {
        string configPath = "GameConfigs/ShopConfig";

        var text = Resources.Load(configPath) as TextAsset;
        var jsonData = UnityEngine.Purchasing.MiniJSON.Json.Deserialize(text.text) as Dictionary<string, object>;
        var itemList = (List<System.Object>)jsonData["data"];
        // Both arrays are sized to the item count and rebuilt on each Load.
        coinNum = new int[itemList.Count];
        coinPrice = new string[itemList.Count];
        for (int i = 0; i < itemList.Count; i++)
        {
            var item = (Dictionary<string, object>)itemList[i];
            foreach(var data in item)
            {
                switch (data.Key)
                {
                    case "coinNum":
                        coinNum[i] = int.Parse(data.Value.ToString());
                        break;
                    // Any key other than coinNum is taken as the price text; when an item has
                    // several such keys, the last one read wins.
                    default:
                        coinPrice[i] = data.Value.ToString();
                        break;
                }
            }
        }
    }
}
