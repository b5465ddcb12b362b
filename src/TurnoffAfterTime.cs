/*
 * Deactivates its own GameObject lifetime seconds after Start.
 */
using UnityEngine;

public class TurnoffAfterTime : MonoBehaviour
{
    public float lifetime;

    void Start()
    {
        Invoke("TurnOff", lifetime);
    }

    void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
