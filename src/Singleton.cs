/*
 * Keeps one static instance per Ty: the first component to wake registers itself and runs
 * Initialize, later duplicates destroy only their own script component, and destroying the
 * registered instance runs Deinitialize and clears the slot.
 */
using UnityEngine;

/// Singleton class.
public abstract class Singleton<Ty> : MonoBehaviour where Ty : MonoBehaviour
{
    protected Singleton() { }

    private static Ty instance;
    public static Ty Instance { get { return instance; } }

    private void Awake()
    {
        Register();
    }

    protected virtual void Register()
    {
        if (instance == null)
        {
            // If this component is not a Ty, the cast yields null and the slot stays empty.
            instance = this as Ty;
            Initialize();
        }
        else if (instance != this)
        {
            Debug.Log("Duplicate Singleton '" + GetType().Name + "' is attempting to Register. Removing singleton script from GameObject: '" + gameObject.name + "'");
            Destroy(this);
        }
    }

    protected virtual void Initialize() { }

    private void OnDestroy()
    {
        if (instance == this)
        {
            Deinitialize();
            instance = null;
        }
    }

    protected virtual void Deinitialize() { }
}
