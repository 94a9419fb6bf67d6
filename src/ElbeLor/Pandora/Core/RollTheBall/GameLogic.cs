namespace ElbeLor.Pandora.Core.RollTheBall
{
    /// <summary>
    /// Roll The Ball's level. The board offers no hint.
    /// </summary>
    public class GameLogic : TileGameLogic
    {
        protected override void InitBoard()
        {
            Board.instance.Init();
        }

        public override void ShowHint()
        {
        }

        public override void Replay()
        {
            InitBoard();
        }

        public override bool IsShowHint()
        {
            return false;
        }
    }
}
