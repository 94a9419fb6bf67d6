/*
 * Calls each config loader in turn, filling the static tables the config classes expose; run it
 * before any of those tables are read.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;

public static class ConfigManager{
    public static void Load(){
        LanguageManager.Load();
        LevelConfigManager.Load();
        StoreConfigManager.Load();
        GameConfigManager.Load();

        PuzzleConfig.Load();
        GeneralConfig.Load();
        ShopConfig.Load();
        RemindRewardConfig.Load();
    }
}
