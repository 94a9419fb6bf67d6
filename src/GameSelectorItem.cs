/*
 * Holds inspector-assigned UI references for one game selector entry: background, icon and its
 * rotation anchor, name, status labels, level and medal texts, and a button.
 */
using UnityEngine;
using UnityEngine.UI;
using ElbeLor.Pandora.Core.UI;
using ElbeLor.GameEngine.Common;

public class GameSelectorItem : MonoBehaviour
{
    public Image BgImage;
    
    public Image Icon;
    public Transform IconRotationAnchor;
    
    public Image Name;
    
    public Image LabelLastPlay;
    public Image LabelNew;
    
    public Text LevelInfo;
    public Text MedalInfo;
    
    public Button Button;

    void Start()
    {

    }

    private void UpdateInfo()
    {
        
    }
}
