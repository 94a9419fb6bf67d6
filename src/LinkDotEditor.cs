using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor screen for Link Dot levels: colours are drawn as flows across a grid of Cells.
/// </summary>
public class LinkDotEditor : MonoBehaviour
{
    static LinkDotEditor instance;

    public Button[] dots;
    public int currentDot = -1;
    public bool drawing;
    public int flowCount;
    public List<Cell>[] flows = new List<Cell>[10];
    public Color[] colors;
    public DotColor[] dotColors;
    public List<int> usedColors = new List<int>();

    public static LinkDotEditor Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public bool ColorUsed(int color)
    {
        return usedColors.Contains(color);
    }

    public int GetFlowFromColor(int color)
    {
        return -1;
    }

    public void DestroyFlow(List<Cell> flow)
    {
    }
}
