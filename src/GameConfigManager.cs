/*
 * Reads the JSON text asset for each puzzle type from Resources and turns its GameConfig object
 * and ChapterConfig array into a GameConfig, with chapters grouped by chapter type. The getters
 * then answer lookups from the resulting static dictionary. Load must run before any getter,
 * because gameConfigs stays null until then, and each Load call rebuilds it from scratch. The
 * getters index dictionaries directly, so an unknown puzzle type, chapter type or chapter key
 * throws KeyNotFoundException rather than returning a default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameConfigManager
{
    /// <summary>
    /// Maps each resource name in Load's list to its puzzle type; a name missing here makes the
    /// lookup at the end of Load throw.
    /// </summary>
    static Dictionary<string,PuzzleType> GameTypes = new Dictionary<string, PuzzleType>
    {
        {"RollTheBallConfig", PuzzleType.RollTheBall},
        {"HexaConfig", PuzzleType.Hexa},
        {"LinkDotsConfig", PuzzleType.LinkDot},
    }; 


    static Dictionary<PuzzleType,GameConfig> gameConfigs;

    public static Dictionary<PuzzleType,GameConfig> GameConfigs
    {
        get{
            return gameConfigs;
        }
    }


    public static void Load()
    {
        gameConfigs = new Dictionary<PuzzleType, GameConfig>();

        string configPath = "Configs/GameConfigs/";
        List<string> configs = new List<string>(){
            "HexaConfig",
            "LinkDotsConfig",
            "RollTheBallConfig",
        };

        foreach(var item in configs){
            //读取Game Config
            var gameConfig = new GameConfig();

            // The cast yields null when no text asset exists at that path, and reading asset.text
            // then throws.
            var asset = Resources.Load(configPath + item) as TextAsset;
            var jsonData = JObject.Parse(asset.text);
            var gameConfigValue = jsonData.GetValue("GameConfig");
            // Each property of the GameConfig object sets one field; unknown names are logged as
            // errors and skipped, and fields absent from the JSON keep their defaults.
            foreach(JProperty field in gameConfigValue){
                if(field.Name == "game_name"){
                    gameConfig.Name = field.Value.ToObject<string>();
                }
                else if(field.Name == "game_icon_pic"){
                    gameConfig.IconPath = field.Value.ToObject<string>();
                }
                else if(field.Name == "game_bg_pic"){
                    gameConfig.BgPath = field.Value.ToObject<string>();
                }
                else if(field.Name == "game_unlock_level"){
                    gameConfig.UnlockLevel = field.Value.ToObject<int>();
                }
                else if(field.Name == "game_unlock_price"){
                    gameConfig.UnlockPrice = field.Value.ToObject<int>();
                }
                else
                {
                    Debug.LogError("UnKnown Field.");
                }
            }

            Debug.Log("Hexa Config Loaded..." + 
                      "\nGame Name Id is: " + gameConfig.Name + 
                      "\nIcon Path is: " + gameConfig.IconPath +
                      "\nBg Path is: " + gameConfig.BgPath + 
                      "\nUnlock Level is: " + gameConfig.UnlockLevel + 
                      "\nUnlock Price is: " + gameConfig.UnlockPrice);

            //读取Chapter Config
            JArray chapterConfig = jsonData.GetValue("ChapterConfig").ToObject<JArray>();

            // Both chapter types are created up front, so GetChapterCount returns 0 instead of
            // throwing for a type with no chapters.
            gameConfig.ChapterConfigs = new Dictionary<ChapterType, Dictionary<int, ChapterConfig>>();
            gameConfig.ChapterConfigs[ChapterType.Basic] = new Dictionary<int, ChapterConfig>();
            gameConfig.ChapterConfigs[ChapterType.Extension] = new Dictionary<int, ChapterConfig>();

            foreach(JToken chapter in chapterConfig){
                var config = new ChapterConfig();

                foreach(JProperty field in chapter){
                    if(field.Name == "chapter_type"){
                        // Only 0 means Basic; every other value, such as 1 or 2, is treated as
                        // Extension.
                        if(field.Value.ToObject<int>() == 0){
                            config.Type = ChapterType.Basic;
                        }
                        else
                        {
                            config.Type = ChapterType.Extension;
                        }
                    }
                    else if(field.Name == "chapter_difficulty"){
                        config.Difficulty = field.Value.ToObject<int>();
                    }
                    else if(field.Name == "chapter_name"){
                        config.Name = field.Value.ToObject<string>();
                    }
                    else if(field.Name == "chapter_bg_pic"){
                        config.BgPath = field.Value.ToObject<string>();
                    }
                    else if(field.Name == "chapter_unlock"){
                        // Likewise, 0 means no unlock is needed and any other value means one is.
                        if(field.Value.ToObject<int>() == 0){
                            config.IfNeedUnlock = false;
                        }else
                        {
                            config.IfNeedUnlock = true;
                        }
                    }
                    else if(field.Name == "chapter_unlock_price"){
                        config.UnlockPrice = field.Value.ToObject<int>();
                    }
                    else if(field.Name == "chapter_level_num"){
                        config.LevelNum = field.Value.ToObject<int>();
                    }
                    else if(field.Name == "level_exp"){
                        config.LevelExp = field.Value.ToObject<int>();
                    }
                    else
                    {
                        Debug.LogError("UnKnown Field.");        
                    }
                }

                // Chapters are keyed by their chapter_difficulty value, so two chapters of one
                // type with equal difficulty make Add throw ArgumentException.
                gameConfig.ChapterConfigs[config.Type].Add(config.Difficulty,config);
            }



            gameConfigs.Add(GameTypes[item],gameConfig);
        }
    }

    public static int GetChapterCount(PuzzleType puzzleType, ChapterType chapterType = ChapterType.Basic)
    {
        var gameConfig = gameConfigs[puzzleType];

        var chapterConfig = gameConfig.ChapterConfigs[chapterType];

        return chapterConfig.Count;
    }

    public static int GetLevelCount(PuzzleType puzzleType,int difficulty, ChapterType chapterType = ChapterType.Basic)
    {
        var gameConfig = gameConfigs[puzzleType];

        var chapterConfig = gameConfig.ChapterConfigs[chapterType];

        // The key is difficulty plus one: passing 0 reads the chapter whose chapter_difficulty is
        // 1, and passing 3 reads 4.
        int index = difficulty+1;

        return chapterConfig[index].LevelNum;
    }

    public static int GetLevelExp(PuzzleType puzzleType, int chapter, ChapterType chapterType = ChapterType.Basic)
    {
        // Same offset as GetLevelCount: chapter 2 reads the entry keyed 3.
        return gameConfigs[puzzleType].ChapterConfigs[chapterType][chapter + 1].LevelExp;
    }

    public static int GetTotalLevelCount(PuzzleType puzzleType)
    {
        var gameConfig = gameConfigs[puzzleType];

        int totalLevelCount = 0;
        // Sums LevelNum across both chapter types; for example, four Basic chapters of 50 levels
        // and no Extension chapters give 200.
        foreach(var chapterType in gameConfig.ChapterConfigs.Keys)
        {
            foreach(var chapterId in gameConfig.ChapterConfigs[chapterType].Keys)
            {
                totalLevelCount += gameConfig.ChapterConfigs[chapterType][chapterId].LevelNum;
            }
        }

        return totalLevelCount;
    }

    public static string GetPuzzleName(PuzzleType puzzleType)
    {
        return gameConfigs[puzzleType].Name;
    }

    public static string GetChapterName(PuzzleType puzzleType, int difficulty, ChapterType chapterType = ChapterType.Basic)
    {
        var gameConfig = gameConfigs[puzzleType];

        var chapterConfig = gameConfig.ChapterConfigs[chapterType];

        // Same one-based key as GetLevelCount.
        int index = difficulty + 1;

        return chapterConfig[index].Name;
    }
}

/// <summary>
/// One puzzle type's settings as filled by GameConfigManager.Load, held in plain fields with no
/// checks.
/// </summary>
public class GameConfig
{
    public string Name;

    public string IconPath;

    public string BgPath;

    public int UnlockLevel;

    public int UnlockPrice;

    /// <summary>
    /// The outer key is the chapter type and the inner key is the chapter_difficulty value from the
    /// JSON.
    /// </summary>
    public Dictionary<ChapterType, Dictionary<int, ChapterConfig>> ChapterConfigs;
}

/// <summary>
/// One chapter entry; Type and IfNeedUnlock come from integer flags in the JSON, decoded in
/// GameConfigManager.Load.
/// </summary>
public class ChapterConfig
{
    public ChapterType Type;

    public int Difficulty;

    public string Name;

    public string BgPath;

    public bool IfNeedUnlock;

    public int UnlockPrice;

    public int LevelNum;

    public int LevelExp;
}
