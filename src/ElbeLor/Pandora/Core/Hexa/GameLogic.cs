/*
 * Level logic for Hexa: TileRegion builds the board, and hints reveal its pieces one at a time in
 * list order. hintedPieces counts how many have been shown.
 */
namespace ElbeLor.Pandora.Core.Hexa
{
    /// <summary>
    /// Hexa's level. A hint marks where the next piece goes.
    /// </summary>
    public class GameLogic : TileGameLogic
    {
        int hintedPieces;

        protected override void InitBoard()
        {
            TileRegion.instance.Init();
        }

        public override void ShowHint()
        {
            TileRegion.instance.ShowHint(TileRegion.instance.pieces[hintedPieces], true);
            // The counter moves on only after the hint is shown, so the next call reveals the
            // following piece.
            hintedPieces++;
        }

        public override void Replay()
        {
            // Replay starts the hint count again and rebuilds the board.
            hintedPieces = 0;
            InitBoard();
        }

        public override bool IsShowHint()
        {
            // With 4 pieces, hints are offered while the counter is 0 to 3.
            return hintedPieces < TileRegion.instance.pieces.Count;
        }
    }
}
