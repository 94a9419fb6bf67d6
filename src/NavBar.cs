/*
 * Holds nav bar settings: a highlight image, focus and normal widths, buttons and a click
 * callback. Start sets currentIndex to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class NavBar : MonoBehaviour {
    public Image Highlight;
    public float FocusSizeX = 180;
    public float NormalSizeX = 130;

    public FuncItem[] ButtonBgs;

    public Action<int, bool> OnBtnClicked;

    int currentIndex;

    void Start()
    {
        currentIndex = 0;
    }

    public void BtnClicked(int index)
    {
    }

}
