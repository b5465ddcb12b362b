/*
 * Extends pooling so that listed child components get their own load and pool calls right after
 * the object's own handling.
 */
using UnityEngine;

public class PoolableWithChildren : Poolable
{
    [SerializeField]
    PoolableEvents[] children;

    public override void OnLoaded(Poolable prefab, Transform parent, Vector3 localPos, Vector3 localScale, Quaternion localRotation)
    {
        base.OnLoaded(prefab, parent, localPos, localScale, localRotation);

        foreach (PoolableEvents child in children)
        {
            child.OnLoaded();
        }
    }

    public override void OnPooled()
    {
        base.OnPooled();

        foreach (PoolableEvents child in children)
        {
            child.OnPooled();
        }
    }

    /// <summary>
    /// This editor menu fills the array from this object and its children. The array is not
    /// refreshed at run time, so components added later are not notified.
    /// </summary>
    [ContextMenu("Get Children")]
    void GetChildren()
    {
        children = GetComponentsInChildren<PoolableEvents>();
    }
}
