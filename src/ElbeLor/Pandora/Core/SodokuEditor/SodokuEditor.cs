/*
 * Provides an in-scene tool for building and saving Sudoku levels, using the level's world and
 * level numbers from two input fields. LoadLevel reads a text asset from Resources and builds a
 * grid of cell prefabs through CreateBoard, or a blank grid through CreateEmptyBoard when no asset
 * exists. The selected number in currentNum can be changed by NumberClicked or cleared by
 * BtnEraseClicked, Check runs the row, column and box rules in Validate, and SaveBtnClicked writes
 * the grid back as a digit string. The input change handlers switch the button label between Load
 * and Create depending on whether the asset exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ElbeLor.Pandora.Core;
using System.IO;
using SimpleJSON;
using ElbeLor.Pandora.Core.UI;
using ElbeLor.GameEngine.Common;

#pragma warning disable 0618
namespace ElbeLor.Pandora.Core.SodokuEditor
{
    public class SodokuEditor : MonoBehaviour
    {

        public InputField chapterInput;
        public InputField levelInput;

        public Text loadLabel;

        public GameObject boardRoot;

        public Button[] dots;

        /// <summary>
        /// Both board builders and SaveBtnClicked use this size, but Validate always walks a fixed
        /// 9 by 9 grid.
        /// </summary>
        [HideInInspector]
        public int boardSize = 9;
        public int dotNum;

        public int minLength;
        public int maxLength;

        public int difficulty;

        /// <summary>
        /// Indexed [row, column] and filled by CreateBoard or CreateEmptyBoard; it stays null until
        /// one of them runs, so Check or Save before a load throws.
        /// </summary>
        private SodokuCell[,] board;

        public GameObject cellPrefab;

        public Text selected;
        public int currentNum;

        public int currentLink;

        /// <summary>
        /// Size of the per-unit seen arrays in Validate, giving slots 0 to 9; any cell num above 9
        /// would throw IndexOutOfRangeException there.
        /// </summary>
        public const int TotalColor = 10;

        public bool drawing;

        private void Awake()
        {
            _instance = this;
        }

        public static SodokuEditor Instance
        {
            get
            {
                return _instance;
            }
        }

        void Start()
        {
            chapterInput.text = "1";
            levelInput.text = "1";

            currentNum = 0;
        }

        private static SodokuEditor _instance;

        public void LoadLevel()
        {

            // int.Parse throws on empty or non-numeric text, so both fields must hold whole
            // numbers.
            int world = int.Parse(chapterInput.text);
            int level = int.Parse(levelInput.text);
            Debug.Log("Levels/LinkDot/World_" + world + "/Level_" + level);

            // The path has no extension, as Resources.Load requires; SaveBtnClicked writes the
            // same path with .txt under Assets/Resources.
            TextAsset txt = Resources.Load<TextAsset>("Levels/Sodoku/World_" + world + "/Level_" + level);
            if (txt == null)
            {
                CreateEmptyBoard();
                return;
            }

            CreateBoard(txt.text);


        }
  

        /// <summary>
        /// Expects at least boardSize squared digits in row-major order: character j times
        /// boardSize plus i becomes cell [j, i]. A non-digit makes Convert.ToInt32 throw, and a
        /// shorter string throws an index error.
        /// </summary>
        public void CreateBoard(string levelData)
        {
           
            foreach (Transform child in boardRoot.transform)
            {
                GameObject.Destroy(child.gameObject);
            }
            // The board spans 700 units. For a 9 grid, gridW is about 77.78 and hDelta is -350 +
            // 38.89 = -311.11, so column 0 sits at -311.11 and column 8 at +311.11, centred on
            // boardRoot.
            float gridW = 700f / boardSize;
            Debug.Log("gridW " + gridW);
            // Scales the prefab so that its width, multiplied by the scale, equals gridW;
            // localScale is multiplied, so any scale the prefab already has is kept.
            float scale = gridW / cellPrefab.GetComponent<Image>().rectTransform.sizeDelta.x;
            float hDelta = -gridW * boardSize / 2 + gridW / 2;


            board = new SodokuCell[boardSize, boardSize];
            for (int j = 0; j < boardSize; j++)
            {
                for (int i = 0; i < boardSize; i++)
                {
                    int num = j * boardSize + i;
                    // num is j times boardSize plus i, so col always equals i and row always
                    // equals j; the y position grows with row, which places row 0 at the bottom.
                    int col = Mathf.FloorToInt(num % boardSize);
                    int row = Mathf.FloorToInt((float)num / boardSize);
                    GameObject g = GameObject.Instantiate(cellPrefab, boardRoot.transform);
                    g.transform.localScale *=  scale;
                    g.transform.localPosition = new Vector2(gridW * col + hDelta, gridW * row + hDelta);
                    g.name = "bg" + row + "_" + col;
                    board[j, i] = g.GetComponent<SodokuCell>();
                    board[j, i].row = j;
                    board[j, i].col = i;
                    // A 0 digit is an empty cell and is shown as blank text; any other digit is
                    // shown as itself.
                    board[j, i].num = Convert.ToInt32(new string(levelData[j * boardSize + i], 1));

                    if (board[j, i].num == 0)
                    {
                        board[j, i].numText.text = string.Empty;
                    }
                    else
                    {
                        board[j, i].numText.text = Convert.ToInt32(new string(levelData[j * boardSize + i], 1)).ToString();
                    }
                }
            }


        }

        public void CreateEmptyBoard()
        {
            Debug.Log("CreateEmptyBoard");
            foreach (Transform child in boardRoot.transform)
            {
                GameObject.Destroy(child.gameObject);
            }

            board = new SodokuCell[boardSize, boardSize];
            float gridW = 700f / boardSize;
            // Divides by the prefab width minus 1 instead of the full width, so empty-board cells
            // come out slightly larger; with a 100-wide prefab the scale is 77.78/99 ≈ 0.786
            // instead of 0.778.
            float scale = gridW / (cellPrefab.GetComponent<Image>().rectTransform.sizeDelta.x - 1);
            float hDelta = -gridW * boardSize / 2 + gridW / 2;

            for (int j = 0; j < boardSize; j++)
            {
                for (int i = 0; i < boardSize; i++)
                {
                    int num = j * boardSize + i;
                    int col = Mathf.FloorToInt(num % boardSize);
                    int row = Mathf.FloorToInt((float)num / boardSize);
                    GameObject g = GameObject.Instantiate(cellPrefab, boardRoot.transform);
                    g.transform.localScale *= scale;
                    g.transform.localPosition = new Vector2(gridW * col + hDelta, gridW * row + hDelta);
                    g.name = "bg" + row + "_" + col;
                    board[j, i] = g.GetComponent<SodokuCell>();
                    board[j, i].row = j;
                    board[j, i].col = i;
                    // Only the text is cleared; num is not set here, so the cells keep whatever
                    // num the prefab gives them.
                    board[j, i].numText.text = string.Empty;
                }
            }

        }

        /// <summary>
        /// Only records the digit to use; no cell is changed here.
        /// </summary>
        public void NumberClicked(int idx)
        {
            Debug.Log("Number " + idx + " clicked");
            currentNum = idx;
            selected.text = currentNum.ToString();
        }

        public void BtnEraseClicked()
        {
            currentNum = 0;
        }

        /// <summary>
        /// Each pass i checks row i and column i together. Zeros are skipped because of the num
        /// &gt; 0 test, so a partly filled board can pass. It returns false at the first repeated
        /// digit.
        /// </summary>
        public bool Validate(SodokuCell[,] grid)
        {
            for (int i = 0; i < 9; i++)
            {
                Boolean[] rowArr = new Boolean[TotalColor];
                Boolean[] colArr = new Boolean[TotalColor];

                for (int j = 0; j < 9; j++)
                {
                    // Validate each row
                    if (rowArr[grid[i, j].num] && grid[i, j].num > 0)
                    {
                        return false;
                    }
                    rowArr[grid[i, j].num] = true;

                    // Validate each column
                    if (colArr[grid[j, i].num] && grid[j, i].num > 0)
                    {
                        return false;
                    }
                    colArr[grid[j, i].num] = true;

                    // True only when i and j are both 0, 3 or 6, so each of the nine 3x3 boxes is
                    // checked exactly once, starting at its top-left cell.
                    if ((i + 3) % 3 == 0 && (j + 3) % 3 == 0)
                    {
                        Boolean[] boxArr = new Boolean[TotalColor];
                        for (int k = i; k < i + 3; k++)
                        {
                            for (int l = j; l < j + 3; l++)
                            {
                                if (boxArr[grid[k, l].num] && grid[k, l].num > 0)
                                {
                                    return false;
                                }
                                boxArr[grid[k, l].num] = true;
                            }
                        }
                    }
                }
            }
            return true;
        }

        //check
        public void Check()
        {
            var valid = Validate(board);
            Debug.Log("check result " + valid);
        }

        public void ChapterValueChange()
        {
            // Both fields must be non-empty before parsing; if either is empty the label keeps its
            // old text.
            if (chapterInput.text != string.Empty && levelInput.text != string.Empty)
            {
                int world = int.Parse(chapterInput.text);
                int level = int.Parse(levelInput.text);

                TextAsset txt = Resources.Load<TextAsset>("Levels/Sodoku/World_" + world + "/Level_" + level);
                if (txt == null)
                {
                    loadLabel.text = "Create";
                    return;
                }
                loadLabel.text = "Load";
            }
        }

        public void LevelValueChange()
        {
            if (chapterInput.text != string.Empty && levelInput.text != string.Empty)
            {
                int world = int.Parse(chapterInput.text);
                int level = int.Parse(levelInput.text);

                TextAsset txt = Resources.Load<TextAsset>("Levels/Sodoku/World_" + world + "/Level_" + level);
                if (txt == null)
                {
                    loadLabel.text = "Create";
                    return;
                }
                else
                {
                    loadLabel.text = "Load";
                }
            }
        }

        public void SaveBtnClicked()
        {

            int world = int.Parse(chapterInput.text);
            int level = int.Parse(levelInput.text);

            string levelOutput = string.Empty;

            // Same row-major order that CreateBoard reads, so a saved board loads back unchanged;
            // each num is written as its decimal text, so one digit per cell only holds for values
            // 0 to 9.
            for (int j = 0; j < boardSize; j++)
            {
                for (int i = 0; i < boardSize; i++)
                {
                    levelOutput += board[j, i].num.ToString();
                }
            }

            Debug.Log("level output " + levelOutput);

            // Application.dataPath points at the Assets folder only in the editor. The World_
            // folder must already exist, because CreateText does not create directories, and an
            // existing file is overwritten.
            string fname = Application.dataPath + "/Resources/" + "Levels/Sodoku/World_" + world + "/Level_" + level + ".txt";
            Debug.Log("fName.dataPath " + fname);

            StreamWriter writer = new FileInfo(fname).CreateText();
            writer.WriteLine(levelOutput);


            writer.Close();
            writer.Dispose();
        }

    }

    /// <summary>
    /// Serializable holder for three ints: r, c and num.
    /// </summary>
    [Serializable]
    public class SodokuLevel
    {
        public int r;
        public int c;
        public int num;
    }

}
