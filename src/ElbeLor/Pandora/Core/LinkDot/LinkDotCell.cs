/*
 * Makes one board cell answer mouse drags that draw a colored path from a dot, and holds the
 * sprites that show a path passing through it. Mouse down on a dot starts a fresh path in
 * Board.Instance.paths for its color, and on a path cell picks that path up again. Mouse over
 * while GameData.Instance.isHolding is set extends the path to adjacent cells, joins it to the
 * matching dot, or cuts it back, and mouse up ends the hold. CreateLinks must run before links are
 * shown, hidden or reset, since those index its dictionary. HideLink stashes a link covered by
 * another path and RestoreLink shows it again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace ElbeLor.Pandora.Core.LinkDot
{
    public class LinkDotCell : BaseCell
    {
        public GameObject linkPrefab, linkBgPrefab, HintStarPrefab;

        /// <summary>
        /// -1 in any of these means no color; hideColor keeps the color of a link stashed by
        /// HideLink.
        /// </summary>
        public int color = -1, resultColor = -1, hideColor = -1;
        public bool filled, locked, isDot;

        public GameObject link, dot, hideLink, linkBg, hintStar;

        /// <summary>
        /// One link sprite per Direction, built by CreateLinks.
        /// </summary>
        public Dictionary<Direction, GameObject> links;

        void OnMouseDown()
        {
            if (locked)
                return;
            if (GameLogic.Instance.isComplete)
                return;

            // In tutorial mode only the cell whose position equals the tutorial path's first point
            // may start a drag.
            if (GameLogic.Instance.tutorial && !ProcessTutorialClick())
                return;
            if (GameData.Instance.isHolding)
                return;

            if (isDot)
            {
                Debug.Log("click dot color " + color);
                // Pressing a dot restarts its color's path with this dot as the first entry. The
                // dot is marked filled so that hovering it later is not taken for reaching the
                // pair's other, unfilled dot.
                Board.Instance.ResetPath(color);
                GameData.Instance.pickColor = color;
                Board.Instance.paths[color] = new List<LinkDotCell>();
                AddToPath();
                filled = true;
                Board.Instance.DotPairPunch(color);
            }
            else
            {
                // An empty plain cell cannot start a drag; a path cell resumes its color, and that
                // path is marked unlinked and loses its background.
                if (color == -1)
                    return;
                GameData.Instance.pickColor = color;
                Board.Instance.RemovePathBg(color);
                Board.Instance.pathLinked[color] = false;
            }
            GameData.Instance.isHolding = true;
            // The start index and last row and column are recorded for the drag.
            GameData.Instance.startId = index;
            GameData.Instance.lastRow = row;
            GameData.Instance.lastCol = col;
        }

        bool ProcessTutorialClick()
        {
            // Positions are compared exactly, so the cell must sit on the stored point itself.
            return transform.position.Equals(GameLogic.Instance.tutorial.path[0]);
        }

        /// <summary>
        /// True when this cell shares a side with the picked path's last cell, as links only run in
        /// the four directions. The picked color's path must be non-empty.
        /// </summary>
        bool IsLinked()
        {
            int lastRow = Board.Instance.paths[GameData.Instance.pickColor][Board.Instance.paths[GameData.Instance.pickColor].Count - 1].row;
            int lastCol = Board.Instance.paths[GameData.Instance.pickColor][Board.Instance.paths[GameData.Instance.pickColor].Count - 1].col;
            // Manhattan distance of at most one. Example: last cell (2, 3) and this cell (2, 4)
            // give 0 + 1 = 1, true; (3, 4) gives 2, false. Distance 0, the last cell itself, also
            // counts.
            if (Mathf.Abs(lastRow - row) + Mathf.Abs(lastCol - col) <= 1)
                return true;
            return false;
        }

        void OnMouseOver()
        {
            if (locked)
                return;
            if (GameLogic.Instance.isComplete)
                return;
            if (GameData.Instance.isHolding && GameData.Instance.pickColor != -1)
            {
                Board.Instance.ShowHidePaths();
                if (isDot)
                {
                    // The unfilled dot of the held color is the pair's other end; once it is
                    // adjacent to the path's end, the path FindLinkPath returns is linked if not
                    // null, and dotLinked is set either way.
                    if (color == GameData.Instance.pickColor && !filled) // current dot is holding dot, current dot is not filled
                    {
                        if (IsLinked()) // current dot is adjacent to path's last cell
                        {
                            List<BaseCell> path = Board.Instance.FindLinkPath(this);
                            if (path != null)
                                Board.Instance.LinkPath(path);
                            Board.Instance.dotLinked = true;
                        }
                    }
                    else if (color == GameData.Instance.pickColor && Board.Instance.paths[color].Count == 2) // current dot is holding dot and path length is 2
                    {
                        // remove path
                        Board.Instance.paths[color][Board.Instance.paths[color].Count - 1].RemoveLink();
                        // A filled dot of the held color, hovered while the path is that dot plus
                        // one cell, undoes the single step: the second cell's link is removed and
                        // it leaves the list.
                        Board.Instance.paths[color].RemoveAt(Board.Instance.paths[color].Count - 1);
                    }
                }
                else
                {
                    // An empty cell, or one of another color, is joined when adjacent to the
                    // path's end; LinkPath receives the current last cell and this one.
                    if (color == -1 || color != GameData.Instance.pickColor) // current cell is not filled or current element is not holding element
                    {
                        if (IsLinked()) // current element is adjacent to path's last cell
                        {
                            Debug.Log("add link for row " + row + " col " + col);
                            int pickColor = GameData.Instance.pickColor;
                            Board.Instance.LinkPath(Board.Instance.paths[pickColor][Board.Instance.paths[pickColor].Count - 1], this);
                        }
                    }
                    else if (color >= 0 && color == GameData.Instance.pickColor && index != Board.Instance.paths[color][Board.Instance.paths[color].Count - 1].index) // current cell is holding cell and not last cell
                    {
                        // An earlier cell of the held path cuts the drag back: dotLinked is
                        // cleared and RemovePathFromIndex receives this cell's index. Resting on
                        // the last cell changes nothing.
                        Board.Instance.dotLinked = false;
                        Board.Instance.RemovePathFromIndex(color, index);
                    }
                }
            }
        }

        void OnMouseUp()
        {
            Debug.Log("OnMouseUp");
            if (locked)
                return;
            if (GameLogic.Instance.isComplete)
                return;
            // Release only clears the hold; the path built so far stays in Board.Instance.paths.
            GameData.Instance.isHolding = false;
        }

        Direction GetDirection(bool isShowHint)
        {
            LinkDotCell lastCell;
            // The reference cell is the hint path's entry at showHintCount in hint mode, else the
            // held path's last cell.
            if (isShowHint)
            {
                lastCell = Board.Instance.resultPaths[GameData.Instance.pickColor][GameData.Instance.showHintCount];
            } else {
                lastCell = Board.Instance.paths[GameData.Instance.pickColor][Board.Instance.paths[GameData.Instance.pickColor].Count - 1];
            }

            // The direction names the step from the reference cell to this one. Example: reference
            // (2, 3) and this cell (3, 3) give Up; (2, 2) gives Left. Any other offset, zero or
            // diagonal, also yields Left.
            if (row - lastCell.row == 1)
                return Direction.Up;
            else if (row - lastCell.row == -1)
                return Direction.Down;
            else if (col - lastCell.col == 1)
                return Direction.Right;
            else if (col - lastCell.col == -1)
                return Direction.Left;
            else
                return Direction.Left;
        }
        public void AddLinkBg(int bgColor)
        {
            linkBg = Instantiate(linkBgPrefab, transform);
            // Texture names use the color index plus one, so color 0 loads suffix 1. The sprite
            // reuses the prefab sprite's rectangle with a centred pivot, and order 2 keeps it
            // under links (3) and the hint star (6).
            Texture2D tex = (Texture2D)Resources.Load("Textures/GameScene/linkdots_dise_" + (bgColor + 1));
            Sprite sp = Sprite.Create(tex, linkBg.GetComponent<SpriteRenderer>().sprite.textureRect, new Vector2(0.5f, 0.5f));
            linkBg.GetComponent<SpriteRenderer>().sprite = sp;
            linkBg.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            linkBg.GetComponent<SpriteRenderer>().sortingOrder = 2;
            linkBg.name = "linkBg";
        }
        public void RemoveLinkBg()
        {
            // A cell with a stashed hidden link keeps its background.
            if (hideColor == -1)
                Destroy(linkBg);
        }
        public void CreateLinks()
        {
            float offset = 0;

            // The cell prefab's width sets the half-cell distance for both axes, and offset adds
            // no extra gap. The Right link sits at -x, Left at +x, Up at -y and Down at +y, each
            // rotated to match. All start hidden and colored from colors[color + 1], so an empty
            // cell starts with slot 0.
            var sizeX = Board.Instance.LinkDotCellPrefab.GetComponent<SpriteRenderer>().bounds.size.x;
            links = new Dictionary<Direction, GameObject>();

            GameObject rightLink = Instantiate(linkPrefab, transform);
            rightLink.GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            rightLink.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            rightLink.GetComponent<SpriteRenderer>().sortingOrder = 3;
            rightLink.name = "RightLink";

            rightLink.transform.localPosition = new Vector3(-sizeX / 2 - offset, 0, 0);
            rightLink.transform.localEulerAngles = new Vector3(0, 0, 180);

            rightLink.SetActive(false);

            links.Add(Direction.Right, rightLink);


            GameObject leftLink = Instantiate(linkPrefab, transform);
            leftLink.GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            leftLink.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            leftLink.GetComponent<SpriteRenderer>().sortingOrder = 3;
            leftLink.name = "LeftLink";

            leftLink.transform.localPosition = new Vector3(sizeX / 2 + offset, 0, 0);
            leftLink.transform.localEulerAngles = new Vector3(0, 0, 0);

            leftLink.SetActive(false);

            links.Add(Direction.Left, leftLink);

            GameObject upLink = Instantiate(linkPrefab, transform);
            upLink.GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            upLink.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            upLink.GetComponent<SpriteRenderer>().sortingOrder = 3;
            upLink.name = "UpLink";

            upLink.transform.localPosition = new Vector3(0, -sizeX / 2 - offset, 0);
            upLink.transform.localEulerAngles = new Vector3(0, 0, 90);

            upLink.SetActive(false);

            links.Add(Direction.Up, upLink);

            GameObject downLink = Instantiate(linkPrefab, transform);
            downLink.GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            downLink.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            downLink.GetComponent<SpriteRenderer>().sortingOrder = 3;
            downLink.name = "DownLink";

            downLink.transform.localPosition = new Vector3(0, sizeX / 2 + offset, 0);
            downLink.transform.localEulerAngles = new Vector3(0, 0, 270);

            downLink.SetActive(false);

            links.Add(Direction.Down, downLink);
        }

        public void AddLink(int linkColor, bool isShowHint)
        {
            Direction dir;

            // Crossing a plain cell owned by another color hides that other path from this cell's
            // index; in hint mode RemoveHidePaths is also called.
            if (color != -1 && !isDot && color != linkColor)
            {
                Board.Instance.HidePathFromIndex(color, index);
                if (isShowHint)
                    Board.Instance.RemoveHidePaths();
            }

            filled = true;
            color = linkColor;
            // Only the link for the step from GetDirection's reference cell is shown and
            // recolored; it becomes the cell's current link.
            dir = GetDirection(isShowHint);

            links[dir].SetActive(true);
            links[dir].GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            
            link = links[dir];
        }

        public void AddToPath()
        {
            // Appends to the picked color's path, whatever this cell's own color is.
            Board.Instance.paths[GameData.Instance.pickColor].Add(this);
            Debug.Log("add to path color " + GameData.Instance.pickColor + " length " + Board.Instance.paths[GameData.Instance.pickColor].Count);
        }
        public void AddStar()
        {
            hintStar = Instantiate(HintStarPrefab, transform);
            hintStar.GetComponent<SpriteRenderer>().sortingLayerName = "Game";
            hintStar.GetComponent<SpriteRenderer>().sortingOrder = 6;
            hintStar.name = "hintStar";
        }
        public void RemoveLink()
        {
            foreach (Direction dir in Enum.GetValues(typeof(Direction)))
            {
                links[dir].SetActive(false);
            }
            link = null;
            filled = false;
            // Dots keep their color; only plain cells return to -1.
            if (!isDot)
                color = -1;
        }

        public void HideLink()
        {
            // Acts only on a shown link with nothing stashed yet, so a second hide cannot
            // overwrite the stash or hideColor.
            if (link != null && hideLink == null)
            {
                Debug.Log("HideLink row " + row + " col " + col);
                link.SetActive(false);
                hideLink = link;
                hideLink.name = "hidelink";
                hideColor = color;
                link = null;
                if (!isDot)
                    color = -1;
            }
        }

        public void RestoreLink(int pathColor)
        {
            // Requires a link stashed by HideLink, else hideLink is null here; the link returns in
            // pathColor and the stash is cleared.
            color = pathColor;
            filled = true;
            hideLink.SetActive(true);
            link = hideLink;
            link.name = "link";
            link.GetComponent<SpriteRenderer>().color = GameData.Instance.colors[color + 1];
            hideLink = null;
            hideColor = -1;
        }

        public void Reset()
        {
            // Returns the cell to empty: links hidden, background destroyed, stash and references
            // cleared. Dots keep their color, and only plain cells are made walkable again.
            foreach (Direction dir in Enum.GetValues(typeof(Direction)))
            {
                links[dir].SetActive(false);
            }
            Destroy(linkBg);
            filled = false;
            if (!isDot)
            {
                color = -1;
                walkable = true;
            }
            link = null;
            hideLink = null;
            hideColor = -1;
            linkBg = null;
            hintStar = null;
        }
    }
}
