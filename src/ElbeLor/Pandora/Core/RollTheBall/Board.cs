using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace ElbeLor.Pandora.Core.RollTheBall
{
    /// <summary>
    /// The Roll The Ball board: its tiles by grid position, read from
    /// Levels/RollTheBall/World_n/Level_m: {"rows":["S..E", ...]}, row 0 first, one character a
    /// tile: S start, E end, '-' and '|' straight pipes, '#' a fixed block and '.' the empty space
    /// a tile can slide into.
    /// </summary>
    public class Board : MonoBehaviour
    {
        public static Board instance;

        public GameObject tilePrefab;

        public Dictionary<Vector3, GameObject> tileMap = new Dictionary<Vector3, GameObject>();

        static readonly Dictionary<char, string> TileSprites = new Dictionary<char, string>
        {
            { 'S', "start" }, { 'E', "end" }, { '-', "horizontal" }, { '|', "vertical" }, { '#', "block" }, { '.', "empty" },
        };

        void Awake()
        {
            instance = this;
        }

        public void Init()
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
            tileMap.Clear();
            TextAsset level = Resources.Load<TextAsset>("Levels/RollTheBall/World_" + (PuzzleManager.currentChapter + 1) + "/Level_" + (PuzzleManager.currentLevel + 1));
            JSONNode rows = JSONNode.Parse(level.text)["rows"];
            for (int y = 0; y < rows.Count; y++)
            {
                string row = rows[y];
                for (int x = 0; x < row.Length; x++)
                {
                    GameObject tile = Instantiate(tilePrefab, transform);
                    tile.name = "Tile_" + x + "_" + y;
                    tile.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/RollTheBall/" + TileSprites[row[x]]);
                    tile.transform.localPosition = new Vector3(x, y, 0);
                    tileMap[new Vector3(x, y, 0)] = tile;
                }
            }
        }
    }
}
