/*
 * Marks an active candy as in the bag when its collider enters this object's 2D trigger.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public class BagEntryTrigger : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D other)
        {
            Candy candy = other.GetComponent<Candy>();
            if (candy != null && candy.isActiveAndEnabled)
            {
                candy.isInBag = true;
            }
        }
    }
}
