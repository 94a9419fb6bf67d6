/*
 * Inbox row view whose Awake runs the base text processing, then applies the current language.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.GameEngine.Common;

public class InboxItem : BaseUI
{
    public Image Icon;
    public Text Name;
    public Text Info;
    public Button BtnCollect;
    

    void Awake()
    {
        ProcessTexts();
        UpdateLanguage();
    }
}
