/*
 * Holds trophy rows as a ScriptableObject asset that can be enumerated directly with foreach or
 * LINQ. OnEnable swaps a null array for an empty one, so enumerating a freshly created asset does
 * not throw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class Trophies : ScriptableObject, System.Collections.Generic.IEnumerable<TrophiesData>
{
    public TrophiesData[] dataArray;
    [HideInInspector, SerializeField]
    public string SheetName = string.Empty;
    [HideInInspector, SerializeField]
    public string WorksheetName = string.Empty;

    private void OnEnable()
    {
        if (dataArray == null)
        {
            dataArray = new TrophiesData[0];
        }
    }

    public IEnumerator<TrophiesData> GetEnumerator()
    {
        return ((IEnumerable<TrophiesData>)dataArray).GetEnumerator();
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return dataArray.GetEnumerator();
    }
}
