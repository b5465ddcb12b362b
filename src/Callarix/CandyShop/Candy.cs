/*
 * A physics candy that is reused by resetting it through Initialize instead of being recreated.
 * Each physics step clamps its linear and angular speed to the CandyMovement limits. Until it is
 * in the bag, it is also kept spinning at least at the minimum rate. BagEntryTrigger sets isInBag,
 * and BounceScript reads it.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public class Candy : MonoBehaviour
    {
        [System.NonSerialized]
        public bool disposeMe;
        [SerializeField]
        public CandyShopUI.CandyGroup group;
        [System.NonSerialized]
        public bool isInBag;

        [SerializeField] private GameObject candyGlow;

        private Rigidbody2D body;

        private void Awake()
        {
            if (body == null)
            {
                body = GetComponent<Rigidbody2D>();
            }
        }

        /// <summary>
        /// Reactivates and resets position, velocity, spin, drag and flags for reuse. The glow
        /// shows for wanted candies and always for the Coin and Fish groups.
        /// </summary>
        public void Initialize(bool isWanted, Vector3 startPos, float spinSpeed, float drag)
        {
            if (body == null)
            {
                body = GetComponent<Rigidbody2D>();
            }

            gameObject.SetActive(true);
            transform.position = startPos;
            body.velocity = Vector3.zero;
            body.angularVelocity = spinSpeed;
            disposeMe = false;
            isInBag = false;
            body.drag = drag;

            if (candyGlow != null)
            {
                candyGlow.SetActive(isWanted || group == CandyShopUI.CandyGroup.Coin || group == CandyShopUI.CandyGroup.Fish);
            }
        }

        void FixedUpdate()
        {
            // Scales linear velocity down to MaxVelocity while keeping its direction, and clamps
            // spin to plus or minus MaxAngularVelocity.
            if (body.velocity.magnitude > CandyMovement.MaxVelocity)
            {
                body.velocity = body.velocity.normalized * CandyMovement.MaxVelocity;
            }
            if (Mathf.Abs(body.angularVelocity) > CandyMovement.MaxAngularVelocity)
            {
                if (body.angularVelocity > 0)
                {
                    body.angularVelocity = CandyMovement.MaxAngularVelocity;
                }
                else
                {
                    body.angularVelocity = -CandyMovement.MaxAngularVelocity;
                }
            }

            if (isInBag)
            {
                return; // We don't want to do this if the candy is in the bag
            }

            // A spin slower than the minimum is raised to 1 to 1.2 times the minimum, keeping its
            // direction. A spin of exactly 0 becomes negative.
            if (Mathf.Abs(body.angularVelocity) < CandyMovement.MinAngularVelocity)
            {
                if (body.angularVelocity > 0)
                {
                    body.angularVelocity = CandyMovement.MinAngularVelocity * Random.Range(1f, 1.2f);
                }
                else
                {
                    body.angularVelocity = -CandyMovement.MinAngularVelocity * Random.Range(1f, 1.2f);
                }
            }
        }


    }
}
