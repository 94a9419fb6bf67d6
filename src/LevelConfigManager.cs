using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// Per player level, the experience needed to pass it and the coins given on reaching it, read
/// from Resources/Configs/LevelConfig. Levels past the table use its last row.
/// </summary>
public static class LevelConfigManager
{
    static Dictionary<int, int> requiredExp = new Dictionary<int, int>();
    static Dictionary<int, int> levelUpReward = new Dictionary<int, int>();
    static int maxLevel;

    public static void Load()
    {
        requiredExp.Clear();
        levelUpReward.Clear();
        var asset = Resources.Load<TextAsset>("Configs/LevelConfig");
        foreach (JToken item in JArray.Parse(asset.text))
        {
            int level = item["level"].ToObject<int>();
            requiredExp[level] = item["exp"].ToObject<int>();
            levelUpReward[level] = item["reward"].ToObject<int>();
            maxLevel = Mathf.Max(maxLevel, level);
        }
    }

    public static int GetRequiredExp(int level)
    {
        return requiredExp[Mathf.Min(level, maxLevel)];
    }

    public static int GetLevelUpReward(int level)
    {
        return levelUpReward[Mathf.Min(level, maxLevel)];
    }
}
