using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace ElbeLor.Pandora.Core.Hexa
{
    /// <summary>
    /// A Hexa piece: its tiles, each belonging on one slot of the board.
    /// </summary>
    public class Piece
    {
        public List<GameObject> tiles = new List<GameObject>();
        public List<Vector2> targets = new List<Vector2>();
        public bool placed;
    }

    /// <summary>
    /// The Hexa board: its slots by coordinate and the pieces to place on them, read from
    /// Levels/Hexa/World_n/Level_m: {"pieces":[[[x,y],...],...]}, each piece a list of the slots its
    /// tiles belong on; the board is the slots of all pieces.
    /// </summary>
    public class TileRegion : MonoBehaviour
    {
        public static TileRegion instance;

        public GameObject slotPrefab;
        public GameObject tilePrefab;

        public List<Piece> pieces = new List<Piece>();
        public Dictionary<Vector2, GameObject> slots = new Dictionary<Vector2, GameObject>();

        void Awake()
        {
            instance = this;
            DragTile.Dropped = Drop;
        }

        static Vector3 Position(Vector2 coordinate)
        {
            return new Vector3(coordinate.x * 0.9f, coordinate.y + (coordinate.x % 2) * 0.5f, 0);
        }

        /// <summary>
        /// Builds the board anew: slots on the board, pieces in the tray below it.
        /// </summary>
        public void Init()
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
            pieces.Clear();
            slots.Clear();
            TextAsset level = Resources.Load<TextAsset>("Levels/Hexa/World_" + (PuzzleManager.currentChapter + 1) + "/Level_" + (PuzzleManager.currentLevel + 1));
            JSONNode data = JSONNode.Parse(level.text)["pieces"];
            for (int i = 0; i < data.Count; i++)
            {
                var piece = new Piece();
                var pieceRoot = new GameObject("Piece_" + i);
                pieceRoot.transform.SetParent(transform, false);
                pieceRoot.transform.localPosition = new Vector3(i * 3f - 3f, -4f, 0);
                for (int j = 0; j < data[i].Count; j++)
                {
                    var target = new Vector2(data[i][j][0].AsInt, data[i][j][1].AsInt);
                    GameObject slot = Instantiate(slotPrefab, transform);
                    slot.name = "Slot_" + target.x + "_" + target.y;
                    slot.transform.localPosition = Position(target);
                    slots[target] = slot;

                    GameObject tile = Instantiate(tilePrefab, pieceRoot.transform);
                    tile.name = "Tile_" + j;
                    tile.transform.localPosition = Position(target) - Position(new Vector2(data[i][0][0].AsInt, data[i][0][1].AsInt));
                    piece.tiles.Add(tile);
                    piece.targets.Add(target);
                }
                pieces.Add(piece);
            }
        }

        /// <summary>
        /// A piece dropped so that the grabbed tile lies on its own slot moves onto its slots and
        /// stays; any other drop leaves it in the tray. While the tutorial runs only the step's
        /// piece fits. Placing the last piece wins the level.
        /// </summary>
        void Drop(GameObject grabbed, GameObject over)
        {
            BaseGameLogic logic = GetComponent<BaseGameLogic>();
            int i = pieces.FindIndex(p => p.tiles.Contains(grabbed));
            if (i < 0 || pieces[i].placed || logic.isComplete || (logic.InTutorial() && i != logic.tutorial.currentStep))
                return;
            if (slots[pieces[i].targets[pieces[i].tiles.IndexOf(grabbed)]] != over)
                return;
            Debug.Log("piece " + i + " placed");
            pieces[i].placed = true;
            grabbed.transform.parent.localPosition = Position(pieces[i].targets[0]);
            if (logic.InTutorial())
            {
                logic.TutorialStepDone();
            }
            if (pieces.TrueForAll(p => p.placed))
            {
                logic.OnComplete();
            }
        }

        /// <summary>
        /// Marks the slots the piece belongs on; unless keepOthers, earlier marks go.
        /// </summary>
        public void ShowHint(Piece piece, bool keepOthers)
        {
            foreach (KeyValuePair<Vector2, GameObject> slot in slots)
            {
                bool mine = piece.targets.Contains(slot.Key);
                GameObject hint = slot.Value.transform.Find("Hint").gameObject;
                if (mine || !keepOthers)
                {
                    hint.SetActive(mine);
                }
            }
        }
    }
}
