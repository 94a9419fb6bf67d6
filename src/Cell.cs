/*
 * Lets the pointer draw colored flows across an editor grid of UI cells, storing each flow as a
 * list of cells in the shared LinkDotEditor singleton. A press on an empty cell with a color
 * selected starts a flow at flows[flowCount]. Entering further cells extends the flow, or pops its
 * last cell when the entered cell already has that color. Releasing keeps flows of three or more
 * cells and drops shorter ones. With no color selected, a press on a filled cell erases its whole
 * flow; usedColors lists kept colors in flow order, so one index serves both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using System.Collections.Generic;

public class Cell : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public GameObject dotPrefab, linkPrefab;

    public int row, col;
    /// <summary>
    /// -1 while no flow covers the cell; palette lookups add one to a color index, so color 0 uses
    /// colors[1].
    /// </summary>
    public int color = -1;
    public Vector2 coordinates { get; set; }
    public bool hasDot, hasLine, filled, tmpFilled;

    public int idx;
    public bool walkable = true;

    public virtual float MovementCost()
    {
        return 0f;
    }

    public void CellClicked()
    {
        Debug.Log("cell clicked");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("currentDot " + LinkDotEditor.Instance.currentDot);
        Debug.Log("color " + color);
        // Entering a cell that already has the drawn color means the pointer moved back over the
        // flow, so the flow's last cell is popped, whichever cell was entered. Example: flow A, B,
        // C and the pointer returns to B: C loses its children, filled flag and color. Flows of
        // two cells or fewer stay whole.
        if (LinkDotEditor.Instance.currentDot != -1 && LinkDotEditor.Instance.currentDot == color && LinkDotEditor.Instance.drawing) // back to previous dot
        {
            int flowLength = LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Count;
            if (flowLength > 2)
            {
                foreach (Transform transform in LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount][flowLength - 1].transform)
                {
                    Destroy(transform.gameObject);
                }
                LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount][flowLength - 1].filled = false;
                LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount][flowLength-1].color = -1;
                LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Remove(LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount][flowLength - 1]);
            }
        }
        else if (LinkDotEditor.Instance.currentDot != -1 && LinkDotEditor.Instance.drawing && !filled)
        {
            // An empty cell met while drawing gets a faint link image (alpha 0.2) in the flow's
            // palette color, then joins the list and takes the color.
            var link = Instantiate(linkPrefab, transform);
            var flowColor = LinkDotEditor.Instance.colors[LinkDotEditor.Instance.currentDot + 1];
            link.GetComponent<Image>().color = new Color(flowColor.r, flowColor.g, flowColor.b, 0.2f);
            LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Add(this);
            filled = true;
            this.color = LinkDotEditor.Instance.currentDot;
        }
        else // cell taken or cross border   
        {
            // Any other cell, such as one of another color, stops the drawing; the partial flow
            // stays at flows[flowCount] until release keeps or drops it.
            LinkDotEditor.Instance.drawing = false;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown row " + row + " col " + col);
        // A new flow needs a selected color, an empty start cell and a color not yet kept; the
        // start cell gets both the link image and the color's dot sprite.
        if (LinkDotEditor.Instance.currentDot != -1 && !filled && !LinkDotEditor.Instance.ColorUsed(LinkDotEditor.Instance.currentDot))
        {
            LinkDotEditor.Instance.drawing = true;
            LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount] = new List<Cell>();

            var link = Instantiate(linkPrefab, transform);
            var flowColor = LinkDotEditor.Instance.colors[LinkDotEditor.Instance.currentDot + 1];
            link.GetComponent<Image>().color = new Color(flowColor.r, flowColor.g, flowColor.b, 0.2f);
            var dotObject = Instantiate(dotPrefab, transform);
            dotObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(LinkDotEditor.Instance.dotColors[LinkDotEditor.Instance.currentDot].dotFile);
            LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Add(this);
            filled = true;
            this.color = LinkDotEditor.Instance.currentDot;
        }
        else if (LinkDotEditor.Instance.currentDot == -1 && filled)
        {
            // With no color selected, pressing a filled cell looks up the kept flow of its color;
            // -1 skips the erase.
            int pickFlow = LinkDotEditor.Instance.GetFlowFromColor(color);
            if (pickFlow != -1)
            {
                foreach (Cell cell in LinkDotEditor.Instance.flows[pickFlow])
                {
                    cell.filled = false;
                    cell.color = -1;
                    foreach (Transform transform in cell.transform)
                    {
                        Destroy(transform.gameObject);
                    }
                }
                // The erased flow leaves the kept flows and frees its color to be drawn again.
                LinkDotEditor.Instance.dots[LinkDotEditor.Instance.usedColors[pickFlow]].interactable = true;
                LinkDotEditor.Instance.usedColors.RemoveAt(pickFlow);
                // Dropping the slot and appending one null keeps the array length fixed, and later
                // flows shift down in step with usedColors. Example: [R, G, B, null] erasing index
                // 1 gives [R, B, null, null], and flowCount goes from 3 to 2.
                LinkDotEditor.Instance.flows = LinkDotEditor.Instance.flows.Where((flow, i) => i != pickFlow).Concat(new List<Cell>[1]).ToArray();
                LinkDotEditor.Instance.flowCount--;
            }

        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("OnPointerUp");
        Debug.Log("LinkDotEditor.Instance.flowCount " + LinkDotEditor.Instance.flowCount);
        // The flow is in progress from its first cell until it is kept or dropped, also after a
        // taken cell has stopped the drawing.
        List<Cell> flow = LinkDotEditor.Instance.flowCount < LinkDotEditor.Instance.flows.Length ? LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount] : null;
        if (LinkDotEditor.Instance.currentDot != -1 && flow != null && flow.Count > 0)
        {
            // Below three cells DestroyFlow clears the flow; otherwise the last cell gets the end
            // dot, flowCount moves to the next slot, and the color is disabled and recorded.
            if (LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Count < 3)
            {
                LinkDotEditor.Instance.DestroyFlow(LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount]);
            }
            else
            {
                int flowLength = LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount].Count;
                var dotObject = Instantiate(dotPrefab, LinkDotEditor.Instance.flows[LinkDotEditor.Instance.flowCount][flowLength - 1].transform);
                dotObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(LinkDotEditor.Instance.dotColors[LinkDotEditor.Instance.currentDot].dotFile);
                LinkDotEditor.Instance.flowCount++;
                LinkDotEditor.Instance.dots[LinkDotEditor.Instance.currentDot].interactable = false;
                LinkDotEditor.Instance.usedColors.Add(LinkDotEditor.Instance.currentDot);
                
            }
            
        }
        
        // Drawing stops on every release, whether or not a flow was kept.
        LinkDotEditor.Instance.drawing = false;
    }
}
