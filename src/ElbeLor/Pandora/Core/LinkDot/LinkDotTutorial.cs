/*
 * Builds the tutorial hand's guide path for each step of a link-dot puzzle from the board's stored
 * solution paths. Awake publishes the instance statically, and both Start and ProcessToNextStep
 * call UpdateHand(true) once the base class has run. UpdateHandPath turns the current step's list
 * of cells into world positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElbeLor.Pandora.Core.LinkDot
{
    public class LinkDotTutorial : BaseTutorial
    {
        #region Variables

        private static LinkDotTutorial _instance;
        public GameObject step1;
        public GameObject step2;

        #endregion
        #region Propeties

        public static LinkDotTutorial Instance
        {
            get{ return _instance; }
        }

        #endregion

        #region Unity methods

        protected override void Awake()
        {
            base.Awake();
            // Assigned in Awake so scripts reading Instance from their Start find it set; a later
            // instance overwrites it.
            _instance = this;
        }

        protected override void Start()
        {
            base.Start();
            UpdateHand(true);
        }

        #endregion

        #region Custom methods

        public override void UpdateHandPath()
        {
            base.UpdateHandPath();

            // currentStep must be a valid index into resultPaths.
            List<LinkDotCell> resultPath = Board.Instance.resultPaths[currentStep];

            // The path keeps the cells' order and count, so a three-cell path gives three
            // positions.
            path = new Vector3[resultPath.Count];
            for (int i = 0; i < path.Length; i++)
            {
                path[i] = resultPath[i].transform.position;
            }
        }

        public override void ProcessToNextStep()
        {
            base.ProcessToNextStep();
            // Step infos are refreshed after the base advances the step and before the hand
            // redraws.
            UpdateStepInfos();
            UpdateHand(true);
        }


        #endregion
    }
}
