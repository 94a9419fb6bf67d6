using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace ElbeLor.Pandora.Core.LinkDot
{
    /// <summary>
    /// The Link Dot board: its cells, the path drawn per colour and the level's solution paths. A
    /// colour is the index of its path in the level file; a path starts at the dot it was drawn
    /// from. Crossing another colour's path hides that path from the crossed cell on until its
    /// cells are free again.
    /// </summary>
    public class Board : MonoBehaviour
    {
        private static Board instance;

        public GameObject LinkDotCellPrefab;
        public LinkDotCell[,] cells;
        public List<LinkDotCell>[] paths;
        public List<LinkDotCell>[] resultPaths;
        public Dictionary<int, bool> pathLinked = new Dictionary<int, bool>();
        public bool dotLinked;

        Dictionary<int, List<LinkDotCell>> hiddenPaths = new Dictionary<int, List<LinkDotCell>>();

        public static Board Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Builds boardSize x boardSize cells, row 0 at the bottom, named Cell_row_col, and marks
        /// the two ends of each solution path as that colour's dots.
        /// </summary>
        public void Init()
        {
            GameData data = GameData.Instance;
            int size = data.boardSize;
            float step = LinkDotCellPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
            cells = new LinkDotCell[size, size];
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    GameObject go = Instantiate(LinkDotCellPrefab, transform);
                    go.name = "Cell_" + row + "_" + col;
                    go.transform.localPosition = new Vector3((col - (size - 1) / 2f) * step, (row - (size - 1) / 2f) * step, 0);
                    LinkDotCell cell = go.GetComponent<LinkDotCell>();
                    cell.row = row;
                    cell.col = col;
                    cell.index = row * size + col;
                    cells[row, col] = cell;
                }
            }

            for (int color = 0; color < data.dotPoses.Count; color++)
            {
                pathLinked[color] = false;
                for (int i = 0; i < data.dotPoses[color].Count; i++)
                {
                    int index = data.dotPoses[color][i].AsInt;
                    LinkDotCell cell = cells[index / size, index % size];
                    cell.resultColor = color;
                    resultPaths[color].Add(cell);
                }
                foreach (LinkDotCell dot in Dots(color))
                {
                    dot.isDot = true;
                    dot.color = color;
                    dot.dot.SetActive(true);
                    dot.dot.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(data.dotColors[color].dotFile);
                }
            }

            foreach (LinkDotCell cell in cells)
            {
                cell.CreateLinks();
            }
            data.pickColor = -1;
            data.isHolding = false;
            data.showHintCount = 0;
        }

        /// <summary>
        /// The colour's two dots: the ends of its solution path.
        /// </summary>
        LinkDotCell[] Dots(int color)
        {
            return new[] { resultPaths[color][0], resultPaths[color][resultPaths[color].Count - 1] };
        }

        static bool Adjacent(BaseCell a, BaseCell b)
        {
            return Mathf.Abs(a.row - b.row) + Mathf.Abs(a.col - b.col) == 1;
        }

        static bool Free(LinkDotCell cell)
        {
            return cell.color == -1 && !cell.locked;
        }

        LinkDotCell Last(int color)
        {
            return paths[color][paths[color].Count - 1];
        }

        /// <summary>
        /// Clears the colour's drawn path; its dots keep their colour.
        /// </summary>
        public void ResetPath(int color)
        {
            DropHiddenPath(color);
            RemovePathBg(color);
            foreach (LinkDotCell cell in paths[color])
            {
                cell.RemoveLink();
            }
            paths[color].Clear();
            pathLinked[color] = false;
        }

        public void DotPairPunch(int color)
        {
            foreach (LinkDotCell dot in Dots(color))
            {
                dot.transform.DOKill();
                dot.transform.localScale = Vector3.one;
                dot.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.3f, 10, 1);
            }
        }

        public void RemovePathBg(int color)
        {
            foreach (LinkDotCell cell in paths[color])
            {
                cell.RemoveLinkBg();
            }
        }

        void AddPathBg(int color)
        {
            foreach (LinkDotCell cell in paths[color])
            {
                if (!cell.linkBg)
                {
                    cell.AddLinkBg(color);
                }
            }
        }

        /// <summary>
        /// Walkable free cells from the picked path's last cell to the target dot, shortest first,
        /// without the start; null when there is no way through.
        /// </summary>
        public List<BaseCell> FindLinkPath(LinkDotCell target)
        {
            LinkDotCell start = Last(GameData.Instance.pickColor);
            var previous = new Dictionary<LinkDotCell, LinkDotCell> { { start, null } };
            var queue = new Queue<LinkDotCell>();
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                LinkDotCell cell = queue.Dequeue();
                if (cell == target)
                {
                    var path = new List<BaseCell>();
                    for (LinkDotCell c = target; c != start; c = previous[c])
                    {
                        path.Insert(0, c);
                    }
                    return path;
                }
                foreach (LinkDotCell next in cells)
                {
                    if (Adjacent(cell, next) && !previous.ContainsKey(next) && next.walkable && (next == target || Free(next)))
                    {
                        previous[next] = cell;
                        queue.Enqueue(next);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Draws the picked colour through the cells up to its partner dot, which links the pair.
        /// </summary>
        public void LinkPath(List<BaseCell> path)
        {
            int color = GameData.Instance.pickColor;
            foreach (BaseCell cell in path)
            {
                AddToPath(color, (LinkDotCell)cell, false);
            }
            OnPathLinked(color);
        }

        /// <summary>
        /// Extends the picked colour's path from its last cell into a free or other-coloured
        /// neighbour.
        /// </summary>
        public void LinkPath(LinkDotCell last, LinkDotCell next)
        {
            int color = GameData.Instance.pickColor;
            if (next.isDot || next.locked || last != Last(color) || last.isDot && paths[color].Count > 1)
            {
                return;
            }
            AddToPath(color, next, false);
        }

        void AddToPath(int color, LinkDotCell cell, bool isShowHint)
        {
            cell.AddLink(color, isShowHint);
            paths[color].Add(cell);
        }

        void OnPathLinked(int color)
        {
            pathLinked[color] = true;
            AddPathBg(color);
            if (GameLogic.Instance.InTutorial() && color == GameLogic.Instance.tutorial.currentStep)
            {
                GameLogic.Instance.TutorialStepDone();
            }
            GameLogic.Instance.CheckWin();
        }

        /// <summary>
        /// Trims the colour's path after the cell with that index.
        /// </summary>
        public void RemovePathFromIndex(int color, int cellIndex)
        {
            int at = paths[color].FindIndex(c => c.index == cellIndex);
            if (pathLinked[color])
            {
                RemovePathBg(color);
                pathLinked[color] = false;
            }
            for (int i = paths[color].Count - 1; i > at; i--)
            {
                paths[color][i].RemoveLink();
                paths[color].RemoveAt(i);
            }
        }

        /// <summary>
        /// Another colour has entered the cell with that index: this colour's path is hidden from
        /// there on and kept for restoring.
        /// </summary>
        public void HidePathFromIndex(int color, int cellIndex)
        {
            int at = paths[color].FindIndex(c => c.index == cellIndex);
            if (at < 0)
            {
                return;
            }
            if (pathLinked[color])
            {
                RemovePathBg(color);
                pathLinked[color] = false;
            }
            List<LinkDotCell> hidden = paths[color].GetRange(at, paths[color].Count - at);
            paths[color].RemoveRange(at, hidden.Count);
            foreach (LinkDotCell cell in hidden)
            {
                cell.HideLink();
                cell.filled = false;
            }
            hiddenPaths[color] = hidden;
        }

        /// <summary>
        /// Brings hidden cells back, in path order, as far as they are free again.
        /// </summary>
        public void ShowHidePaths()
        {
            foreach (int color in new List<int>(hiddenPaths.Keys))
            {
                List<LinkDotCell> hidden = hiddenPaths[color];
                while (hidden.Count > 0 && paths[color].Count > 0 && Adjacent(Last(color), hidden[0]) && hidden[0].hideLink != null
                    && (Free(hidden[0]) || hidden[0].isDot && hidden[0].color == color && !hidden[0].filled))
                {
                    hidden[0].RestoreLink(color);
                    paths[color].Add(hidden[0]);
                    hidden.RemoveAt(0);
                }
                if (hidden.Count == 0)
                {
                    hiddenPaths.Remove(color);
                    LinkDotCell last = paths[color].Count > 1 ? Last(color) : null;
                    if (last != null && last.isDot)
                    {
                        pathLinked[color] = true;
                        AddPathBg(color);
                    }
                }
            }
        }

        public void RemoveHidePaths()
        {
            foreach (int color in hiddenPaths.Keys.ToList())
            {
                DropHiddenPath(color);
            }
        }

        void DropHiddenPath(int color)
        {
            List<LinkDotCell> hidden;
            if (!hiddenPaths.TryGetValue(color, out hidden))
            {
                return;
            }
            foreach (LinkDotCell cell in hidden)
            {
                cell.hideLink = null;
                cell.hideColor = -1;
                cell.RemoveLinkBg();
            }
            hiddenPaths.Remove(color);
        }

        /// <summary>
        /// Shakes the cells left empty.
        /// </summary>
        public void ShowTips()
        {
            foreach (LinkDotCell cell in cells)
            {
                if (!cell.filled)
                {
                    cell.transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.5f, 10, 1);
                }
            }
        }

        /// <summary>
        /// Draws the first colour not yet linked as the level's solution, locked and starred.
        /// </summary>
        public void ShowHint()
        {
            int color = -1;
            for (int c = 0; c < resultPaths.Length && color == -1; c++)
            {
                if (!pathLinked[c] || !paths[c].SequenceEqual(resultPaths[c]))
                {
                    color = c;
                }
            }
            if (color == -1)
            {
                return;
            }
            GameData data = GameData.Instance;
            ResetPath(color);
            data.pickColor = color;
            data.isHolding = false;
            resultPaths[color][0].AddToPath();
            resultPaths[color][0].filled = true;
            for (int i = 1; i < resultPaths[color].Count; i++)
            {
                data.showHintCount = i - 1;
                AddToPath(color, resultPaths[color][i], true);
            }
            data.showHintCount = 0;
            foreach (LinkDotCell cell in paths[color])
            {
                cell.locked = true;
            }
            foreach (LinkDotCell dot in Dots(color))
            {
                dot.AddStar();
            }
            data.pickColor = -1;
            OnPathLinked(color);
        }

        /// <summary>
        /// A replay: every cell and path back to the start of the level.
        /// </summary>
        public void Reset()
        {
            foreach (LinkDotCell cell in cells)
            {
                if (cell.hintStar)
                {
                    Destroy(cell.hintStar);
                }
                cell.Reset();
                cell.locked = false;
            }
            for (int color = 0; color < paths.Length; color++)
            {
                paths[color].Clear();
                pathLinked[color] = false;
            }
            hiddenPaths.Clear();
            dotLinked = false;
            GameData.Instance.pickColor = -1;
            GameData.Instance.isHolding = false;
            GameData.Instance.showHintCount = 0;
        }
    }
}
