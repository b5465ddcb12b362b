/*
 * Activates its street segment when a collider tagged MainCamera enters this trigger.
 */
using UnityEngine;

public class EventStreetTrigger : MonoBehaviour
{
    [SerializeField]
    private EventStreetSegment segment;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("MainCamera"))
        {
            segment.ActivateSegment();
        }
    }
}
