/*
 * Base class for step-by-step tutorials. Awake turns off all scene button clicks and draws the
 * canvas through the camera tagged "UICamera" at sorting order 100. Start asks the subclass for
 * the hand's route and hides every step panel except the first. Subclasses override UpdateHandPath
 * to fill startPos/endPos or path, then call UpdateHand. FinishTutorial stops the hand and turns
 * button clicks back on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.Pandora.Core.UI;


public class BaseTutorial : BaseUI
{
    public TutorialHand hand;
    public Canvas canvas;
	public Transform infoPanel;
    /// <summary>
    /// currentStep drives the hand and stays below maxStep; currentStepInfo indexes stepInfos and
    /// advances on its own.
    /// </summary>
    public int currentStep;
    public int currentStepInfo;
    public int maxStep;
    /// <summary>
    /// Only the two-point move is shifted by these offsets; path is used as is.
    /// </summary>
    public float offsetX;
    public float offsetY;
    public GameObject[] stepInfos;

    public Vector3 startPos;
    public Vector3 endPos;
    public Vector3[] path;

    public bool isFinished = false;

    protected virtual void Awake()
    {
        ProcessTexts();
        GameSceneUIManager.Instance.SetAllButtonClickActive(false);
        currentStep = 0;
        canvas.worldCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        canvas.sortingLayerName = UIConfig.SORTING_LAYER_UI;
        canvas.sortingOrder = 100;
    }

    protected virtual void Start()
    {
        UpdateHandPath();
        UpdateLanguage();
        if (stepInfos.Length > 1)
        {
            for (int i = 1; i < stepInfos.Length;i++)
            {
                stepInfos[i].SetActive(false);
            }
        }
    }

    public virtual void UpdateHandPath()
    {
    }

    public void UpdateHand(bool ifPath = false)
    {
		if (!ifPath)
		{
            // Two-argument Vector3 sets z to 0, so the start and end z values are dropped.
            Vector3 newStartPos = new Vector3(startPos.x + offsetX, startPos.y + offsetY);
            Vector3 newEndPos = new Vector3(endPos.x + offsetX, endPos.y + offsetY);
            hand.MoveTo(newStartPos, newEndPos, false);
        }
		else
		{
			hand.MoveTo(path, false);
		}
    }

    public virtual void ProcessToNextStep()
    {
        // With maxStep 3 the steps are 0, 1 and 2; calling this at step 2 leaves the step and the
        // hand route unchanged.
        if (currentStep + 1 < maxStep)
        {
            currentStep++;
            UpdateHandPath();
        }
    }

    public virtual void UpdateStepInfos()
    {
        if (currentStepInfo + 1 < stepInfos.Length)
        {
            stepInfos[currentStepInfo].SetActive(false);
            currentStepInfo++;
            stepInfos[currentStepInfo].SetActive(true);
        }
    }

    public void FinishTutorial()
    {
        isFinished = true;
        // Kills the tweens on the hand's transform and its image, so no looping move keeps running
        // on the hidden hand.
        DOTween.Kill(hand.transform);
        DOTween.Kill(hand.handImage);
        hand.gameObject.SetActive(false);
        GameSceneUIManager.Instance.SetAllButtonClickActive(true);
        for (int i = 0; i < this.transform.childCount; i++) {
            // The child named "GamePlayInfo" stays visible.
            if (this.transform.GetChild(i).gameObject.name != "GamePlayInfo")
            {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
