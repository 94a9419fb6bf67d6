/*
 * Bottom navigation entry. A click resets the bar through MainSceneUIManager, slides the shared
 * Highlight to this item, scrolls the dialog container to the given index, and swaps in the
 * selected node, whose button pops up from zero scale with an overshoot ease.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.Pandora.Core.UI;

public class FuncItem : MonoBehaviour
{
    public GameObject notSelectedNode;
    public GameObject selectedNode;
    public Button selectedBtn;
    public string funcName;
    
    public Image Highlight;
    public float FocusSizeX = 180f;
    public float NormalSizeX = 130f;
    
    public void BtnClicked(int index)
    {
        MainSceneUIManager.Instance.ResetNavBar();
        
        // This is a world-space move lasting 0.06s that starts after 0.02s.
        Highlight.transform.DOMove(transform.position, 0.06f).SetDelay(0.02f);
        
        MainSceneUIManager.Instance.ScrollDialogContainer(index, true);
        selectedNode.gameObject.SetActive(true);
        notSelectedNode.gameObject.SetActive(false);
        selectedBtn.transform.localScale = new Vector3(0, 0, 0);
        selectedBtn.transform.DOScale(1, 0.32f).SetEase(Ease.OutBack);
    }
}
