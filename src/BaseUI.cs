using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Texts whose content starts with '#' hold language keys: ProcessTexts remembers them and
/// UpdateLanguage sets each from LanguageManager.
/// </summary>
public class BaseUI : MonoBehaviour
{
    Dictionary<Text, string> keyTexts = new Dictionary<Text, string>();

    public void ProcessTexts()
    {
        foreach (Text text in GetComponentsInChildren<Text>(true))
        {
            if (text.text != null && text.text.StartsWith("#"))
            {
                keyTexts[text] = text.text;
            }
        }
    }

    public virtual void UpdateLanguage()
    {
        foreach (KeyValuePair<Text, string> pair in keyTexts)
        {
            if (pair.Key)
            {
                pair.Key.text = LanguageManager.GetString(pair.Value);
            }
        }
    }
}
