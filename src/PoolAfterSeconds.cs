/*
 * Returns the object to the pool once time seconds have passed since it was last enabled, counting
 * down by frame time.
 */
using UnityEngine;

public class PoolAfterSeconds : Poolable
{
    [SerializeField]
    protected float time;
    protected float timeLeft;

    protected void OnEnable()
    {
        timeLeft = time;
    }

    protected void Update()
    {
        timeLeft -= Time.deltaTime;
        if(timeLeft <= 0)
        {
            ObjectPool.PoolItem(this);
        }
    }
}
