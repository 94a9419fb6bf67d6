/*
 * Drives a LinkDot puzzle scene. On Awake it registers itself as the scene-wide instance and with
 * the UI manager. On Start it prepares level data and the board, and on the first level it also
 * spawns the tutorial. CheckWin inspects the board's path links and cell fill state: when both are
 * complete it blocks touches and runs the completion sequence, and otherwise it may show tips.
 * Hint and replay requests are passed on to the board.
 */
using ElbeLor.Pandora.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.LinkDot
{
    public class GameLogic : BaseGameLogic
    {

        private static GameLogic _instance;

        protected override void Awake()
        {
            // Instance stays null until this Awake runs, and GameSceneUIManager.Instance must
            // already exist at this point.
            _instance = this;
            GameSceneUIManager.Instance.gameLogic = _instance;
        }

        public static GameLogic Instance
        {
            get
            {
                return _instance;
            }
        }

        protected override void Start()
        {
            base.Start();
            // GameData.Init loads the level file and also allocates Board's paths and resultPaths
            // arrays, so it is called before Board.Init.
            GameData.Instance.Init();
            Board.Instance.Init();
            // Chapter and level are zero-based, so this matches only the very first level.
            if (PuzzleManager.currentChapter == 0 && PuzzleManager.currentLevel == 0)
            {
                tutorial = Instantiate(TutorialPrefab);
            }

        }

        public void CheckWin()
        {
            foreach(int key in Board.Instance.pathLinked.Keys)
            {
                Debug.Log("path " + key + " linked " + Board.Instance.pathLinked[key]);
            }
            // bLink stays true only if every pathLinked value is true, and an empty dictionary
            // counts as fully linked.
            bool bLink = true;
            foreach (int key in Board.Instance.pathLinked.Keys)
            {
                Debug.Log("path " + key + " linked " + Board.Instance.pathLinked[key]);
                if (!Board.Instance.pathLinked[key])
                {
                    bLink = false;
                    break;
                }
            }

            bool bFill = true;
            LinkDotCell[,] cells = Board.Instance.cells;
            for (int i = 0; i < cells.GetLength(0); i++)
            {
                for (int j = 0; j < cells.GetLength(1); j++)
                {
                    // The first unfilled cell ends both loops, and tips appear only when every
                    // path is linked but some cell is still empty.
                    if (!cells[i, j].filled)
                    {
                        bFill = false;
                        // show tips
                        if (bLink)
                        {
                            Board.Instance.ShowTips();
                            GameSceneUIManager.Instance.DisplayTips("#tips_linkdots");
                        }
                        break;
                    }
                }
                if (!bFill)
                {
                    break;
                }
            }
            Debug.Log("all filled " + bFill.ToString());
            if (bLink && bFill)
            {
                TopCanvasManager.Instance.touchMask.SetActive(true);
                GameData.Instance.isHolding = false;
                OnComplete();
            }
        }

        public override void OnComplete()
        {
            base.OnComplete();
            // The base completion logic runs at once, while the win dialog and the clear sound
            // follow half a second later.
            Timer.Schedule(this, 0.5f, () => {
                DialogManager.Instance.ShowDialog(DialogType.GameWinDlg, false);
                AudioManager.Instance.PlayAudioEffect("level_clear", false);
            });
        }

        public override void ShowHint()
        {
            Board.Instance.ShowHint();
        }

        public override void Replay()
        {
            Board.Instance.Reset();
        }

        public override bool IsShowHint()
        {
            // Hints are always offered in this game.
            return true;
        }
    }

}
