using System.Collections.Generic;
using System.Linq;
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
        Dictionary<Vector3, char> kinds = new Dictionary<Vector3, char>();

        static readonly Dictionary<char, string> TileSprites = new Dictionary<char, string>
        {
            { 'S', "start" }, { 'E', "end" }, { '-', "horizontal" }, { '|', "vertical" }, { '#', "block" }, { '.', "empty" },
        };

        void Awake()
        {
            instance = this;
            DragTile.Dropped = Slide;
        }

        public void Init()
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
            tileMap.Clear();
            kinds.Clear();
            TextAsset level = Resources.Load<TextAsset>("Levels/RollTheBall/World_" + (PuzzleManager.currentChapter + 1) + "/Level_" + (PuzzleManager.currentLevel + 1));
            JSONNode rows = JSONNode.Parse(level.text)["rows"];
            for (int y = 0; y < rows.Count; y++)
            {
                string row = rows[y];
                for (int x = 0; x < row.Length; x++)
                {
                    GameObject tile = Instantiate(tilePrefab, transform);
                    tile.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/RollTheBall/" + TileSprites[row[x]]);
                    Place(tile, new Vector3(x, y, 0));
                    kinds[new Vector3(x, y, 0)] = row[x];
                }
            }
        }

        void Place(GameObject tile, Vector3 position)
        {
            tile.name = "Tile_" + position.x + "_" + position.y;
            tile.transform.localPosition = position;
            tileMap[position] = tile;
        }

        /// <summary>
        /// A tile next to the empty space slides into it; S, E and '#' stay. While the tutorial
        /// runs only the step's tile moves, to the step's destination. The level is won once the
        /// pipes link S to E.
        /// </summary>
        void Slide(GameObject tile, GameObject space)
        {
            BaseGameLogic logic = GetComponent<BaseGameLogic>();
            Vector3 from = tile.transform.localPosition, to = space.transform.localPosition;
            if (logic.isComplete || kinds[to] != '.' || "SE#.".IndexOf(kinds[from]) >= 0 || Vector3.Distance(from, to) != 1)
                return;
            RollTheBallTutorial tutorial = RollTheBallTutorial.Instance;
            if (logic.InTutorial() && (from != tutorial.tileOriginalPositions[tutorial.currentStep] || to != tutorial.tileDestinations[tutorial.currentStep]))
                return;
            Debug.Log("slide " + tile.name + " to " + space.name);
            Place(tile, to);
            Place(space, from);
            kinds[to] = kinds[from];
            kinds[from] = '.';
            if (logic.InTutorial())
            {
                logic.TutorialStepDone();
            }
            if (Linked())
            {
                logic.OnComplete();
            }
        }

        /// <summary>
        /// The pipes are straight, so S and E link along one line: from S a run of '-' to the left
        /// or right, or of '|' up or down, that ends at E.
        /// </summary>
        bool Linked()
        {
            Vector3 start = kinds.First(kind => kind.Value == 'S').Key;
            foreach (Vector3 step in new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, -1, 0) })
            {
                Vector3 at = start + step;
                while (kinds.ContainsKey(at) && kinds[at] == (step.x == 0 ? '|' : '-'))
                {
                    at += step;
                }
                if (kinds.ContainsKey(at) && kinds[at] == 'E')
                {
                    return true;
                }
            }
            return false;
        }
    }
}
