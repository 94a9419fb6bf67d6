/*
 * Places the tutorial hand, a dotted-line image and an arrow for each step of a roll-the-ball
 * puzzle. Each step reads a pair of tile keys, one from each of two arrays indexed by currentStep,
 * and looks up the matching tiles in Board.instance.tileMap. Awake publishes the instance, and
 * Start and ProcessToNextStep call UpdateHand(false) after the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.RollTheBall
{
    public class RollTheBallTutorial : BaseTutorial
    {
        #region Variables

        private static RollTheBallTutorial instance;
        public Image DotLine;
        public Image Arrow;
        [SerializeField]
        public Vector3[] tileOriginalPositions;
        public Vector3[] tileDestinations;
        #endregion

        #region Properties

        public static RollTheBallTutorial Instance
        {
            get { return instance; }
        }

        #endregion

        #region Awake

        protected override void Awake()
        {
            base.Awake();
            instance = this;
        }


        #endregion

        #region Start

        protected override void Start()
        {
            base.Start();
            UpdateHand(false);
        }
        #endregion


        #region Custom Methods

        public override void UpdateHandPath()
        {
            base.UpdateHandPath();

            startPos = Board.instance.tileMap[tileOriginalPositions[currentStep]].transform.position;
            endPos = Board.instance.tileMap[tileDestinations[currentStep]].transform.position;
            // The dotted line sits on the destination tile.
            DotLine.transform.position = Board.instance.tileMap[tileDestinations[currentStep]].transform.position;
            
            // Step 0 moves vertically, so the arrow goes halfway along y: start y 0 and end y 4
            // give offset 2 and arrow y 2. The two-argument Vector3 leaves z at 0.
            if(currentStep == 0)
            {
                var yOffset = (endPos.y - startPos.y)/2;
                Arrow.transform.position = new Vector3(startPos.x, startPos.y + yOffset);
            }
            else
            {
                // Later steps move horizontally: start x 4 and end x 0 give offset 2 and arrow x
                // 2.
                var xOffset = (startPos.x - endPos.x) / 2;
                Arrow.transform.position = new Vector3(startPos.x - xOffset, startPos.y);
                // The 90° turn about z is set only in this branch.
                Arrow.transform.localEulerAngles = new Vector3(0, 0, 90);

            }

        }

        public override void ProcessToNextStep()
        {
            base.ProcessToNextStep();
            UpdateHand(false);
        }
        #endregion
    }
}
