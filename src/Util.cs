/*
 * Small array helpers.
 */
using System;

public static class Util
{
    /// <summary>The index of item in items; -1 when it is not there.</summary>
    public static int GetItemIndex<T>(T[] items, T item)
    {
        return items == null ? -1 : Array.IndexOf(items, item);
    }
}
