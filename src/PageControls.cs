/*
 * Row of page dots. SetNumPages grows or shrinks the dot list to match the page count and selects
 * the first dot; SelectPage marks only the dot at the given index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageControls : MonoBehaviour
{
    [SerializeField]
    private SelectedDot dotPrefab;

    private List<SelectedDot> dots;

    public void SetNumPages(int pages)
    {
        if (this.dots == null)
        {
            this.dots = new List<SelectedDot>();
        } 
        int toAdd = pages - this.dots.Count;
        for (int i = 0; i < toAdd; i++)
        {
            SelectedDot g = GameObject.Instantiate(this.dotPrefab, this.transform, false);
            // Sibling index childCount - 2 places each new dot ahead of the final child.
            g.transform.SetSiblingIndex(this.transform.childCount - 2);
            this.dots.Add (g);
        }
        if (this.dots.Count > pages)
        {
            int overflow = this.dots.Count - pages;
            for (int i = 0; i < overflow; i++)
            {
                Destroy(this.dots.RemoveLast().gameObject);
            }
        }
        SelectPage(0);
    }

    public void SelectPage(int index)
    {
        for (int i = 0; i < this.dots.Count; i++)
        {
            this.dots[i].SetSelected(i == index);
        }
    }
}
