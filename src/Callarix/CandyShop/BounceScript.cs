/*
 * Pushes a colliding rigidbody opposite to each contact normal. bounceForce is split evenly across
 * the contact points. Candies already marked as in the bag are skipped, but any other object is
 * pushed.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public class BounceScript : MonoBehaviour
    {
        public float bounceForce;

        void OnCollisionEnter2D(Collision2D collision)
        {
            Candy candy = collision.gameObject.GetComponent<Candy>();
            if (candy != null && candy.isInBag)
            {
                return; // Don't bounce us if we're in the bag, we're about to enter the bag!
            }

            float force = bounceForce / collision.contacts.Length;
            
            foreach(ContactPoint2D point in collision.contacts)
            {
                Vector3 correctedForce = -force * point.normal;
                collision.rigidbody.AddForceAtPosition(correctedForce, point.point);
            }
        }
    }
}
