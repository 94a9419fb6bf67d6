using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// English texts from Resources/Configs/Language, keyed by the language keys the code and prefabs
/// use. A missing key reads as itself.
/// </summary>
public static class LanguageManager
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void Load()
    {
        var asset = Resources.Load<TextAsset>("Configs/Language");
        texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text);
    }

    public static string GetString(string key)
    {
        string text;
        if (key != null && texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
