/*
 * Hooks for child components on load and on pooling; pooling must be handled.
 */
using UnityEngine;

public abstract class PoolableEvents : MonoBehaviour
{
    public virtual void OnLoaded() { }
    public abstract void OnPooled();
}
