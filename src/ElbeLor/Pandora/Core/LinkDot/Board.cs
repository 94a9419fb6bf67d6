using System.Collections.Generic;
using UnityEngine;

namespace ElbeLor.Pandora.Core.LinkDot
{
    /// <summary>
    /// The Link Dot board: its cells, the paths drawn per colour and the level's solution paths.
    /// </summary>
    public class Board : MonoBehaviour
    {
        static Board instance;

        public GameObject LinkDotCellPrefab;
        public LinkDotCell[,] cells = new LinkDotCell[0, 0];
        public List<LinkDotCell>[] paths;
        public List<LinkDotCell>[] resultPaths;
        public Dictionary<int, bool> pathLinked = new Dictionary<int, bool>();
        public bool dotLinked;

        public static Board Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        public void Init() { }
        public void ShowTips() { }
        public void ShowHint() { }
        public void Reset() { }
        public void ResetPath(int color) { }
        public void DotPairPunch(int color) { }
        public void RemovePathBg(int color) { }
        public void ShowHidePaths() { }
        public void RemoveHidePaths() { }
        public List<BaseCell> FindLinkPath(LinkDotCell target) { return null; }
        public void LinkPath(List<BaseCell> path) { }
        public void LinkPath(LinkDotCell last, LinkDotCell next) { }
        public void RemovePathFromIndex(int color, int cellIndex) { }
        public void HidePathFromIndex(int color, int cellIndex) { }
    }
}
