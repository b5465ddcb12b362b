/*
 * OnLoaded records the source prefab and places, scales, rotates and shows an instance. OnPooled
 * detaches and hides it, and Pool hands it to ObjectPool.
 */
using UnityEngine;

public class Poolable : MonoBehaviour
{
    public Poolable PrefabRef { get; protected set; }

    public virtual void OnLoaded(Poolable prefab, Transform parent, Vector3 localPos, Vector3 localScale, Quaternion localRotation)
    {
        PrefabRef = prefab;

        transform.SetParent(parent);

        // Without a parent, the position argument is used as a world position.
        if (parent != null)
        {
            transform.localPosition = localPos;
        }
        else
        {
            transform.position = localPos;
        }

        transform.localScale = localScale;
        transform.localRotation = localRotation;
        gameObject.SetActive(true);
    }

    public virtual void OnPooled()
    {
        transform.SetParent(null);
        gameObject.SetActive(false);
    }

    public void Pool()
    {
        ObjectPool.PoolItem(this);
    }
}
