/*
 * Remembers the object's position in Awake, local or world depending on the local flag, and puts
 * it back each time the component is disabled.
 */
using UnityEngine;

public class ResetPositionOnDisable : MonoBehaviour
{
    private Vector3 position;
    [SerializeField] private bool local = true;

    protected void Awake()
    {
        if (local)
        {
            position = transform.localPosition;
        }
        else
        {
            position = transform.position;
        }
    }

    protected void OnDisable()
    {
        if (local)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }
}
