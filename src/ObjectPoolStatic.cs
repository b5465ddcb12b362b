/*
 * Reuses Poolable objects: LoadPrefab hands out a pooled copy of the prefab (or makes a new one)
 * and PoolItem puts a copy back, hidden, for the next LoadPrefab of the same prefab. Copies that
 * were destroyed in the meantime (e.g. by a scene change) are skipped. The generic ObjectPool<T>
 * in ObjectPool.cs is a separate id-based pool.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // Pooled copies per prefab.
    private static readonly Dictionary<Poolable, List<Poolable>> pooled = new Dictionary<Poolable, List<Poolable>>();

    /// <summary>A copy of prefab at position in the world, with no parent.</summary>
    public static Poolable LoadPrefab(Poolable prefab, Vector3 position)
    {
        return Load(prefab, null, position);
    }

    /// <summary>A copy of prefab under parent, at the prefab's own local position.</summary>
    public static Poolable LoadPrefab(Poolable prefab, Transform parent)
    {
        return Load(prefab, parent, prefab.transform.localPosition);
    }

    /// <summary>
    /// Puts item back in its prefab's pool. An item that did not come from LoadPrefab has no
    /// prefab to go back to and is destroyed.
    /// </summary>
    public static void PoolItem(Poolable item)
    {
        if (item == null)
        {
            return;
        }
        Poolable prefab = item.PrefabRef;
        if (prefab == null)
        {
            Object.Destroy(item.gameObject);
            return;
        }

        List<Poolable> items;
        if (!pooled.TryGetValue(prefab, out items))
        {
            items = new List<Poolable>();
            pooled[prefab] = items;
        }
        if (items.Contains(item))
        {
            return;
        }
        item.OnPooled();
        items.Add(item);
    }

    private static Poolable Load(Poolable prefab, Transform parent, Vector3 localPosition)
    {
        Poolable item = null;
        List<Poolable> items;
        if (pooled.TryGetValue(prefab, out items))
        {
            while (item == null && items.Count > 0)
            {
                item = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
            }
        }
        if (item == null)
        {
            item = Object.Instantiate(prefab);
        }

        Transform prefabTransform = prefab.transform;
        item.OnLoaded(prefab, parent, localPosition, prefabTransform.localScale, prefabTransform.localRotation);
        return item;
    }
}
