/*
 * Tracks how many character colliders overlap this cafe object, and marks the object unavailable
 * while at least one of them does, so IsAvailable reflects whether it is occupied.
 */
using UnityEngine;

public class CafeBrireza : CafeObject
{
    private int collidedBrirezas;

    private bool isAvailable = true;

    public bool IsAvailable
    {
        get { return isAvailable; }
        set { isAvailable = value; }
    }

    public void BrirezaTriggerEnter(CafeInteractable interactType)
    {
        collidedBrirezas++;

        if (collidedBrirezas == 1)
        {
            if (isAvailable)
            {
                isAvailable = false;
            }
        }
    }

    public void BrirezaTriggerExit(CafeInteractable interactType)
    {
        collidedBrirezas--;

        // With two overlaps, the first exit leaves the count at 1 and the object stays
        // unavailable; only the last exit frees it.
        if (collidedBrirezas == 0)
        {
			isAvailable = true;
        }
    }
}
