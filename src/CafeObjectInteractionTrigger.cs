using UnityEngine;
using UnityEngine.AI;

public class CafeObjectInteractionTrigger : MonoBehaviour
{
    [SerializeField]
    private CafeObject cafeObject;

    /// <summary>
    /// A Brireza cafe object moves itself when its agent is active; otherwise the entering
    /// character is sent to the object.
    /// </summary>
    private void OnTriggerEnter(Collider target)
    {
        if (target.CompareTag("Brireza"))
        {
            if (cafeObject.InteractType == CafeInteractable.Brireza)
            {
                if (cafeObject.GetComponent<NavMeshAgent>().enabled)
                {
                    cafeObject.GetComponent<Callarix.Hub.HubInteractableBrireza>().MoveToCafeObject(cafeObject, transform);
                }
            }
            else
            {
                target.GetComponent<Callarix.Hub.HubInteractableBrireza>().MoveToCafeObject(cafeObject, transform);
            }

            cafeObject.BrirezaTriggerEnter(cafeObject.InteractType);
        }
    }

    private void OnTriggerExit(Collider target)
    {
        if (target.CompareTag("Brireza"))
        {
            // Exit must pair with each enter, or the cafe object's occupancy count drifts.
            cafeObject.BrirezaTriggerExit(cafeObject.InteractType);
        }
    }
}
