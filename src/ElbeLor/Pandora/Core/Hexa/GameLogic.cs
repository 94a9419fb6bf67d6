using ElbeLor.Pandora.Core.UI;

namespace ElbeLor.Pandora.Core.Hexa
{
    /// <summary>
    /// Hexa's level: the board from the level file and, on the very first level, the tutorial.
    /// A hint marks where the next piece goes.
    /// </summary>
    public class GameLogic : BaseGameLogic
    {
        int hintedPieces;

        protected override void Awake()
        {
            GameSceneUIManager.Instance.gameLogic = this;
        }

        protected override void Start()
        {
            base.Start();
            TileRegion.instance.Init();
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
            TileRegion.instance.ShowHint(TileRegion.instance.pieces[hintedPieces], true);
            hintedPieces++;
        }

        public override void Replay()
        {
            hintedPieces = 0;
            TileRegion.instance.Init();
        }

        public override bool IsShowHint()
        {
            return hintedPieces < TileRegion.instance.pieces.Count;
        }
    }
}
