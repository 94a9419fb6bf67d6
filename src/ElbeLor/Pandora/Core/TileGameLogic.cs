using ElbeLor.Pandora.Core.UI;

namespace ElbeLor.Pandora.Core
{
    /// <summary>
    /// A level of the tile puzzles, Hexa and Roll The Ball: the board from the level file and, on
    /// the very first level, the tutorial. As in Link Dot, the win dialog and its sound come half a
    /// second after the win.
    /// </summary>
    public abstract class TileGameLogic : BaseGameLogic
    {
        /// <summary>
        /// Builds the board anew from the level file.
        /// </summary>
        protected abstract void InitBoard();

        protected override void Awake()
        {
            GameSceneUIManager.Instance.gameLogic = this;
        }

        protected override void Start()
        {
            base.Start();
            InitBoard();
            if (PuzzleManager.currentChapter == 0 && PuzzleManager.currentLevel == 0)
            {
                tutorial = Instantiate(TutorialPrefab);
            }
        }

        public override void OnComplete()
        {
            base.OnComplete();
            Timer.Schedule(this, 0.5f, () => {
                DialogManager.Instance.ShowDialog(DialogType.GameWinDlg, false);
                AudioManager.Instance.PlayAudioEffect("level_clear", false);
            });
        }
    }
}
