/*
 * Three-step hexa tutorial kept in a static Instance. Each step drags a hint from a tile of the
 * current TileRegion piece to a board slot. Awake fills per-step tables; UpdateHandPath reads them
 * for currentStep, and Start and each step advance then call UpdateHand for a straight move.
 */
using UnityEngine;

namespace ElbeLor.Pandora.Core.Hexa
{
    public class HexaTutorial : BaseTutorial
    {
        private static HexaTutorial instance;

        public static HexaTutorial Instance
        {
            get { return instance; }
        }

        public Vector2[] centers;
        public int[] pieceCenters;
        public Vector2[] boardCenters;
        protected override void Awake()
        {
            base.Awake();
            instance = this;
            // Entry i of each table belongs to step i; pieceCenters picks the tile inside the
            // piece and boardCenters is the slot key.
            centers = new Vector2[] { new Vector2(2,3), new Vector2(2, 2), new Vector2(0,2)};
            pieceCenters = new int[] { 2, 2, 3 };
            boardCenters = new Vector2[] { new Vector2(4, 3), new Vector2(4, 1), new Vector2(1,1) };
        }

        protected override void Start()
        {
            base.Start();

            UpdateHand();
        }

        public override void UpdateHandPath()
        {
            startPos = TileRegion.instance.pieces[currentStep].tiles[pieceCenters[currentStep]].transform.position;
            endPos = TileRegion.instance.slots[boardCenters[currentStep]].transform.position;
            TileRegion.instance.ShowHint(TileRegion.instance.pieces[currentStep], false);
        }

        public override void ProcessToNextStep()
        {
            // UpdateHand runs even when the base call did not advance, so the last move is played
            // again.
            base.ProcessToNextStep();
            UpdateHand();
        }
    }
}
