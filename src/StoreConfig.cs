/*
 * Reads a JSON array of store items and turns each into a StoreItemConfig. Each item goes into the
 * Normal or OneTimeOffer list, or is kept as the single no-ads item. Every product id is
 * GeneralConfig.PackageName plus a suffix chosen by the item kind and its price rounded to a whole
 * number.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class StoreItemConfig{
    public string Id;

    public float Price;

    public int Coin;

    public int Discount;

    public LabelType Label;

    public bool IfNoAds;
}

public class StoreConfigManager
{
    public static Dictionary<IAPItemType,List<StoreItemConfig>> StoreConfigs;

    public static StoreItemConfig NoAdsItem;

    public static void Load()
    {
        StoreConfigs = new Dictionary<IAPItemType, List<StoreItemConfig>>();

        var normalList = new List<StoreItemConfig>();
        var onetimeList = new List<StoreItemConfig>();
        string configPath = "Configs/StoreConfig";

        var text = Resources.Load(configPath) as TextAsset;
        var jsonData = JArray.Parse(text.text);
        //读取商品信息
        foreach (var item in jsonData)
        {
            var temp = new StoreItemConfig();
            foreach (JProperty field in item)
            {
                if (field.Name == "price"){
                    temp.Price = field.Value.ToObject<float>();
                }
                else if (field.Name == "coin_num"){
                    temp.Coin = field.Value.ToObject<int>();
                }
                else if (field.Name == "discount"){
                    temp.Discount = field.Value.ToObject<int>();
                }
                else if (field.Name == "label"){
                    temp.Label = (LabelType)field.Value.ToObject<int>();
                }
                else if (field.Name == "if_noads"){
                    // Only the value 1 sets IfNoAds; 0, 2 and any other value leave it false.
                    temp.IfNoAds = field.Value.ToObject<int>() == 1 ? true : false;
                }
                else if (field.Name == "if_onetime"){ //收集是否消耗品，生成
                    var type = field.Value.ToObject<int>();
                    // For example, a price of 1.99 rounds to 2, which gives a normal item the id
                    // suffix .goldcoin2.
                    var priceInt = Mathf.RoundToInt(temp.Price);
                    if(type == 0){
                        normalList.Add(temp);
                        temp.Id = GeneralConfig.PackageName + ".goldcoin" + priceInt;
                    }else{
                        // A one-time item with no coins becomes the no-ads item; a later such item
                        // replaces it.
                        if(temp.Coin == 0){
                            temp.Id = GeneralConfig.PackageName + ".noads";
                            NoAdsItem = temp;
                        }else{
                            temp.Id = GeneralConfig.PackageName + ".onetime" + priceInt;
                            onetimeList.Add(temp);
                        }
                    }
                }
                else{
                    Debug.Log("Unidentified field.");
                }
            }
        }

        StoreConfigs.Add(IAPItemType.Normal,normalList);
        StoreConfigs.Add(IAPItemType.OneTimeOffer,onetimeList);
    }
}
