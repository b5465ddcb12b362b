/*
 * Moves the candy bag sideways under the first touch and handles the dead-fish reaction when a
 * fish is caught. Each frame, UpdateMovement turns the touch into a world-space target x. The
 * target is relative to where the touch began, so the bag follows the finger's drag rather than
 * jumping to it. The bag then steps toward that target through its Rigidbody2D. LockBag freezes
 * this movement for the length of the lock animation. After FishVomit.DelayThrowFishTime it throws
 * an inactive fish from the deadFish pool with a 3D Rigidbody, then hides that fish again after
 * FishVomit.ReclaimFishTime.
 */
using TorvaRa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.CandyShop
{
    public class CandyBag : MonoBehaviour
    {
        [SerializeField]
        private float moveSpeed;
        [SerializeField]
        private float xBounds;
        [SerializeField]
        private List<GameObject> deadFish;
        [SerializeField]
        private AnimationClip lockAnim;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private AudioClip vomitSFX;
        [SerializeField]
        private ParticleSystem particles;


        private bool locked = false;
        private Rigidbody2D body;
        private float startX;
        private float touchStartX;
        private float targetX;

        void Awake()
        {
            body = GetComponent<Rigidbody2D>();
        }

        void Update()
        {
            UpdateMovement();

        }

        private void UpdateMovement()
        {
            if (locked)
                return;
            //get my world position
            if (CandyShopController.Instance.IsGameRunning && InputHelper.touchCount > 0)
            {
                Vector3 p = InputHelper.GetTouch(0).position;
                // Sets z to the camera-to-bag distance so ScreenToWorldPoint returns a point on
                // the bag's own plane.
                p.z = transform.position.z - Camera.main.transform.position.z;
                Vector3 mousePositionInWorldCoordinates = Camera.main.ScreenToWorldPoint(p);
                // Drag anchors are stored only when a touch begins; later frames measure movement
                // from them.
                if (InputHelper.GetTouch(0).phase == TouchPhase.Began)
                {
                    touchStartX = mousePositionInWorldCoordinates.x;
                    startX = transform.position.x;
                }
                // Example: the touch began at x 1.0 with the bag at 0.5, and the finger is now at
                // 2.0, giving 0.5 + 1.0 = 1.5; with xBounds 1.2 this is clamped to 1.2.
                targetX = Mathf.Clamp(startX + (mousePositionInWorldCoordinates.x - touchStartX), -xBounds, xBounds);
            }

            float x = body.transform.position.x;
            // Runs even without a touch, so the bag keeps gliding to its last target (including 0
            // after ReturnToCentre), moving at most moveSpeed * deltaTime per frame.
            body.MovePosition(Vector3.MoveTowards(transform.position, new Vector3(targetX, transform.position.y, transform.position.z), moveSpeed * Time.deltaTime));
        }

        public void PlayParticles()
        {
            particles.Play();
        }

        public void ReturnToCentre()
        {
            targetX = 0f;
        }

        public void LockBag()
        {
            // A second lock while already locked is ignored, so one lock throws one fish.
            if (locked)
                return;
            locked = true;
            animator.SetTrigger("Lock");
            StartCoroutine(VomitDeadFish(FishVomit.DelayThrowFishTime));
            StartCoroutine(UnlockBagRoutine(lockAnim.length));
        }

        private IEnumerator UnlockBagRoutine(float time)
        {
            yield return new WaitForSeconds(time);
            locked = false;
        }

        private IEnumerator VomitDeadFish(float time)
        {
            yield return new WaitForSeconds(time);
            var fish = deadFish.Find(f => !f.gameObject.activeSelf);
            ThrowFish(fish);
        }

        public void ThrowFish(GameObject fish)
        {
            fish.SetActive(true);
            fish.transform.position = transform.position + new Vector3(0f, 0.25f, 0f);
            var rig = fish.GetComponent<Rigidbody>();
            rig.useGravity = true;
            rig.isKinematic = false;
            Vector3 velocity = FishVomit.Velocity;

            // FishVomit.Velocity.x is -2. At bag x 1 the signs differ and it stays -2; at x -1 it
            // flips to +2, so the fish is thrown toward the centre.
            if (Mathf.Sign(velocity.x) == Mathf.Sign(fish.transform.position.x))
                velocity.x *= -1f;

            // Within 0.5 of the centre the fish is thrown straight, with no sideways speed.
            if (Mathf.Abs(fish.transform.position.x) < FishVomit.StraightOnThrowDistance)
                velocity.x = 0f;

            rig.velocity = velocity;

            StartCoroutine(RetrieveFishIn(FishVomit.ReclaimFishTime, fish));
        }

        private IEnumerator RetrieveFishIn(float time, GameObject fish)
        {
            yield return new WaitForSeconds(time);
            fish.SetActive(false);
        }
    }
}
