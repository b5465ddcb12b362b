/*
 * When a 2D trigger is entered, redirects any non-fish candy straight toward this object's centre
 * at vortexSpeed.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public class Vortex : MonoBehaviour
    {
        [SerializeField]
        private float vortexSpeed;

        private void OnTriggerEnter2D(Collider2D other)
        {
            var candy = other.GetComponent<Candy>();
            // Fish keep their own velocity and pass through.
            if (candy != null && candy.group != CandyShopUI.CandyGroup.Fish)
            {
                candy.GetComponent<Rigidbody2D>().velocity = (transform.position - candy.transform.position).normalized * vortexSpeed;
            }
        }
    }
}
