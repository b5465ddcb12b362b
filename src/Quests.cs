/*
 * Holds quest rows as a ScriptableObject asset that can be enumerated directly, and OnEnable
 * replaces a null array with an empty one. A context-menu action walks the rows and logs an error
 * for each null entry, missing description, ID or tier array. Each message is tagged with the
 * row's index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TorvaRa;

[Serializable]
public class Quests : ScriptableObject, System.Collections.Generic.IEnumerable<QuestsData>
{
    public QuestsData[] dataArray;
    [HideInInspector, SerializeField] public string SheetName = string.Empty;
    [HideInInspector, SerializeField] public string WorksheetName = string.Empty;

    private void OnEnable()
    {
        if (dataArray == null)
        {
            dataArray = new QuestsData[0];
        }
    }

    public IEnumerator<QuestsData> GetEnumerator()
    {
        return ((IEnumerable<QuestsData>)dataArray).GetEnumerator();
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return dataArray.GetEnumerator();
    }

    [ContextMenu("Validate Data")]
    private void ValidateData()
    {
        int c = 0;
        foreach (var data in dataArray)
        {
            // Null rows are counted and skipped, so the checks below do not dereference them and
            // later indices still match array positions.
            if (data == null)
            {
                Debug.LogError("Quest null at " + c);
                c++;
                continue;
            }

            if (string.IsNullOrEmpty(data.Description))
            {
                Debug.LogError("Quest Description null at " + c);
            }

            if (string.IsNullOrEmpty(data.ID))
            {
                Debug.LogError("Quest ID null at " + c);
            }

            if (data.Tiers == null)
            {
                Debug.LogError("Quest Tiers null at " + c);
            }

            c++;
        }

        Debug.Log("Data validation complete");
    }
}
