/*
 * Counts furniture unlock state stored in player prefs under a per-ID key. A stored 2 marks an
 * item unlocked, and a missing key reads as 1, so the item counts as locked.
 */
using System.Collections.Generic;
using TorvaRa;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FurnitureManager : Singleton<FurnitureManager>
{

    [SerializeField] private List<FurnitureItem> allFurniture;


    public int FurnitureLeftLocked()
    {
        // For example, 10 listed items with 3 unlocked gives 7; a duplicate ID in the list counts
        // twice.
        return allFurniture.Count - FurnitureUnlocked();
    }

    public int FurnitureUnlocked()
    {
        int count = 0;
        foreach (FurnitureItem furnitureItem in allFurniture)
        {
            if (MKPlayerPrefs.GetInt("Cafe_Unlockable_" + furnitureItem.FurnitureID, 1) == 2)

            {
                count++;
            }
        }

        return count;
    }

    public List<FurnitureItem> GetFurnitureItems()
    {
        return allFurniture;
    }

    public void UnlockFurniture(string id)
    {
        MKPlayerPrefs.SetInt("Cafe_Unlockable_" + id, 2);
    }
}
