using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor screen for Link Dot levels: colours are drawn as flows across a grid of Cells and saved
/// as a level file in the form GameData reads. Instance is set in Awake.
/// </summary>
public class LinkDotEditor : MonoBehaviour
{
    private static LinkDotEditor instance;

    public InputField chapterInput;
    public InputField levelInput;
    public GameObject boardRoot;
    public GameObject cellPrefab;
    public int boardSize = 5;

    public Button[] dots;
    public int currentDot = -1;
    public bool drawing;
    public int flowCount;
    public List<Cell>[] flows = new List<Cell>[10];
    public Color[] colors;
    public DotColor[] dotColors;
    /// <summary>
    /// The colour of each kept flow, in flow order.
    /// </summary>
    public List<int> usedColors = new List<int>();

    public static LinkDotEditor Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        GameData.Instance.InitDots();
        colors = GameData.Instance.colors;
        dotColors = GameData.Instance.dotColors;
    }

    void Start()
    {
        chapterInput.text = "1";
        levelInput.text = "1";
        for (int row = 0; row < boardSize; row++)
        {
            for (int col = 0; col < boardSize; col++)
            {
                GameObject g = Instantiate(cellPrefab, boardRoot.transform);
                g.name = "Cell_" + row + "_" + col;
                g.transform.localPosition = new Vector3((col - (boardSize - 1) / 2f) * 100, (row - (boardSize - 1) / 2f) * 100);
                Cell cell = g.GetComponent<Cell>();
                cell.row = row;
                cell.col = col;
                cell.idx = row * boardSize + col;
            }
        }
    }

    /// <summary>
    /// Picks the colour of that button; picking it again leaves no colour picked.
    /// </summary>
    public void DotClicked(int index)
    {
        currentDot = currentDot == index ? -1 : index;
    }

    public bool ColorUsed(int color)
    {
        return usedColors.Contains(color);
    }

    public int GetFlowFromColor(int color)
    {
        for (int i = 0; i < flowCount; i++)
        {
            if (usedColors[i] == color)
            {
                return i;
            }
        }
        return -1;
    }

    public void DestroyFlow(List<Cell> flow)
    {
        foreach (Cell cell in flow)
        {
            cell.filled = false;
            cell.color = -1;
            foreach (Transform child in cell.transform)
            {
                Destroy(child.gameObject);
            }
        }
        flow.Clear();
    }

    /// <summary>
    /// Writes the kept flows as Levels/LinkDot/World_chapter/Level_level under the Resources folder:
    /// "r" the board side, "l" each flow's cell indices.
    /// </summary>
    public void SaveBtnClicked()
    {
        var paths = new List<int[]>();
        for (int i = 0; i < flowCount; i++)
        {
            paths.Add(flows[i].Select(cell => cell.idx).ToArray());
        }
        string fname = Application.dataPath + "/Resources/Levels/LinkDot/World_" + chapterInput.text + "/Level_" + levelInput.text + ".json";
        Directory.CreateDirectory(Path.GetDirectoryName(fname));
        File.WriteAllText(fname, JsonConvert.SerializeObject(new { r = boardSize.ToString(), l = paths }));
        Debug.Log("Saved " + fname);
    }
}
