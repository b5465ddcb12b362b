/*
 * List and array helpers, in the global namespace so every namespace sees them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    /// <summary>A random item of the list or array; default (null) when it is empty.</summary>
    public static T RandomItem<T>(this IList<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>Puts the items of the list or array in a random order, in place (Fisher-Yates).</summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T item = list[i];
            list[i] = list[j];
            list[j] = item;
        }
    }

    /// <summary>Removes the last item and returns it. Throws when the list is empty.</summary>
    public static T RemoveLast<T>(this List<T> list)
    {
        int last = list.Count - 1;
        T item = list[last];
        list.RemoveAt(last);
        return item;
    }

    /// <summary>
    /// Adds every object of type T in the loaded scenes that the list does not hold yet, inactive
    /// ones too. Prefabs and other assets that Resources.FindObjectsOfTypeAll also returns are
    /// left out, since they are in no scene.
    /// </summary>
    public static void FindObjectsOfTypeAll<T>(this List<T> list) where T : Object
    {
        foreach (Object found in Resources.FindObjectsOfTypeAll(typeof(T)))
        {
            T item = found as T;
            if (item == null || list.Contains(item))
            {
                continue;
            }
            Component component = found as Component;
            GameObject owner = component != null ? component.gameObject : found as GameObject;
            if (owner != null && !owner.scene.IsValid())
            {
                continue;
            }
            list.Add(item);
        }
    }
}
