using ElbeLor.Pandora.Core.UI;

namespace ElbeLor.Pandora.Core.RollTheBall
{
    /// <summary>
    /// Roll The Ball's level: the board from the level file and, on the very first level, the
    /// tutorial. The board offers no hint.
    /// </summary>
    public class GameLogic : BaseGameLogic
    {
        protected override void Awake()
        {
            GameSceneUIManager.Instance.gameLogic = this;
        }

        protected override void Start()
        {
            base.Start();
            Board.instance.Init();
            if (PuzzleManager.currentChapter == 0 && PuzzleManager.currentLevel == 0)
            {
                tutorial = Instantiate(TutorialPrefab);
            }
        }

        public override void OnComplete()
        {
            base.OnComplete();
            ShowWinDialog();
        }

        public override void ShowHint()
        {
        }

        public override void Replay()
        {
            Board.instance.Init();
        }

        public override bool IsShowHint()
        {
            return false;
        }
    }
}
