using ElbeLor.GameEngine.Common;
using UnityEngine;

namespace ElbeLor.Pandora.Core
{
    /// <summary>
    /// A puzzle scene's rules. OnComplete records the win before the win dialog reads it.
    /// </summary>
    public abstract class BaseGameLogic : MonoBehaviour
    {
        public BaseTutorial TutorialPrefab;
        public BaseTutorial tutorial;
        public bool isComplete;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        /// <summary>
        /// A level won for the first time is the chapter's playable level, so progress moves past
        /// it; any other level is a repeat win.
        /// </summary>
        public virtual void OnComplete()
        {
            isComplete = true;
            ChapterData chapter = UserDataManager.Instance.GetChapterData(PuzzleManager.currentPuzzle, PuzzleManager.currentChapter);
            if (chapter.level == PuzzleManager.currentLevel)
            {
                chapter.level++;
                PuzzleManager.currentPuzzleState = PuzzleState.FirstWin;
            }
            else
            {
                PuzzleManager.currentPuzzleState = PuzzleState.RepeatWin;
            }
        }

        /// <summary>
        /// True while the tutorial shows and is not finished.
        /// </summary>
        public bool InTutorial()
        {
            return tutorial && !tutorial.isFinished;
        }

        /// <summary>
        /// The tutorial's step is done: the next step shows, or the last one ends the tutorial.
        /// </summary>
        public void TutorialStepDone()
        {
            if (tutorial.currentStep + 1 < tutorial.maxStep)
            {
                tutorial.ProcessToNextStep();
            }
            else
            {
                tutorial.FinishTutorial();
            }
        }

        public abstract void ShowHint();

        public abstract void Replay();

        public abstract bool IsShowHint();
    }
}
