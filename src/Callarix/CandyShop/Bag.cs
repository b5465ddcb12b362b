/*
 * Keeps a fixed set of fish objects hidden until the bag is locked. Locking starts the mover's
 * lock for the length of the lock clip and fires the lock animation. After a delay it throws up to
 * _fishToThrow unthrown fish with gravity on. After a reclaim delay each thrown fish is hidden
 * again and marked unthrown, so the array works as a reusable pool. Success particles are played
 * when asked.
 */
using UnityEngine;
using System.Collections;

namespace Callarix.CandyShop
{
    public class Bag : MonoBehaviour
    {
        public Mover mover;
        [SerializeField] private ThrowingFish[] deadFish;
        private int _fishToThrow;
        [SerializeField] private AnimationClip lockAnim;
        [SerializeField] private Animator _animator;
        private AudioSource _audioSource;
        [SerializeField] private AudioClip _vomitSfx;
        public GameObject successParticles;
        private ParticleSystem[] _particleSystems;

        void Awake()
        {
            // Each fish starts hidden, with a trigger collider and gravity off, until ThrowFish
            // turns physics on.
            for (int i = 0; i < deadFish.Length; i++)
            {
                deadFish[i].gameObject.SetActive(false);
                deadFish[i].GetComponent<BoxCollider>().isTrigger = true;
                Rigidbody rigidBodyForFish = deadFish[i].GetComponent<Rigidbody>();
                rigidBodyForFish.useGravity = false;
            }
            // Only one fish is thrown per lock, and never more than the array holds.
            _fishToThrow = 1;
            _audioSource = GetComponent<AudioSource>();
            _particleSystems = successParticles.GetComponents<ParticleSystem>();
        }

        public void LockBag()
        {
            // A second lock while already locked is ignored, so the animation and the fish throw
            // are not started again.
            if (IsLocked() == true)
            {
                return;
            }

            mover.LockBagFor(lockAnim.length);
            _animator.SetTrigger("Lock");
            StartCoroutine(VomitDeadFishIn(FishVomit.DelayThrowFishTime));
        }

        private IEnumerator VomitDeadFishIn(float time)
        {
            yield return new WaitForSeconds(time);
            // Fish still in flight are skipped; if every fish is out, nothing is thrown this time.
            for (int fishThrown = 0, i = 0; i < deadFish.Length && fishThrown < _fishToThrow; i++)
            {
                if (deadFish[i].isThrown == false)
                {
                    ThrowFish(deadFish[i]);
                    fishThrown++;
                }
            }
        }

        public bool IsLocked()
        {
            return mover.IsLocked();
        }

        public void ThrowFish(ThrowingFish fish)
        {
            fish.isThrown = true;
            fish.gameObject.SetActive(true);
            // The fish starts at the mover's x, with y and z at zero.
            fish.transform.position = new Vector3(mover.transform.position.x, 0f, 0f);
            Rigidbody fishRigidBody = fish.GetComponent<Rigidbody>();
            fishRigidBody.useGravity = true;
            fishRigidBody.isKinematic = false;
            Vector3 fishVelocity = FishVomit.Velocity;
            // Flips the horizontal velocity so the fish flies back toward x = 0. At x = 3 with a
            // positive velocity x, the sign matches and the velocity becomes negative.
            if (Mathf.Sign(fishVelocity.x) == Mathf.Sign(fish.transform.position.x))
            {
                fishVelocity.x *= -1;
            }
            // Near the centre the throw goes straight, with no sideways motion.
            if (Mathf.Abs(fish.transform.position.x) < FishVomit.StraightOnThrowDistance)
            {
                fishVelocity.x = 0f;
            }

            fishRigidBody.velocity = fishVelocity;
            StartCoroutine(RetrieveFishIn(FishVomit.ReclaimFishTime, fish));
        }

        private IEnumerator RetrieveFishIn(float time, ThrowingFish fish)
        {
            yield return new WaitForSeconds(time);
            fish.isThrown = false;
            fish.gameObject.SetActive(false);
        }

        public void EmitParticles()
        {
            if (_particleSystems.Length > 0)
            {
                for (int i = 0; i < _particleSystems.Length; i++)
                {
                    _particleSystems[i].Play();
                }
            }
        }
    }
}
