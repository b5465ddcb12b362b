/*
 * Shared base for player and AI cars. It drives the car forward at a constant speed through a
 * CharacterController, keeps its height fixed, and spawns a chain of balloons at start. A balloon
 * trigger calls RemoveBalloon, which drops the last balloon and credits the other car through
 * PoppedEnemyBalloon. It then either starts a flashing invincibility window or raises
 * OnAllBalloonsPopped, which Start wired to OutOfBalloons to mark the car dead and raise OnDeath.
 * Subclass overrides call the base Start and Update first, so the controller and balloons exist
 * before use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.BumperCars
{
    [RequireComponent(typeof(CharacterController))]
    public class BumperCarsCarMovement : MonoBehaviour
    {
        public delegate void NormalEvent();
        /// <summary>
        /// OnThisBalloonPopped fires on the car that lost a balloon, and OnEnemyBalloonPopped on
        /// the car that touched it.
        /// </summary>
        public event NormalEvent OnThisBalloonPopped;
        public event NormalEvent OnAllBalloonsPopped;
        public event NormalEvent OnEnemyBalloonPopped;
        public event NormalEvent OnDeath;

        [Header("Driving Vars")]
        [SerializeField] private float maxSpeed = 2f;
        [SerializeField] private float rotationSpeed = 2f;
        [SerializeField] private float balloonMoveSpeed = 2f;
        [SerializeField, Tooltip("Distance between each balloon")] private float balloonDistance = 2f;
        /// <summary>
        /// Gap used only by the first balloon, measured from the car.
        /// </summary>
        [SerializeField] private float balloonDistanceBehindCar = 2f;
        [SerializeField] private float spawnDistanceBehindCar = 2f;
        /// <summary>
        /// Total invincible time, split evenly across flashAmount on/off flashes.
        /// </summary>
        [SerializeField, Header("Invincible Vars")] private float invincibleTime = 2f;
        [SerializeField] private int flashAmount = 5;

        [Header("Balloon Vars"), SerializeField]
        private GameObject[] balloonObjects;
        [SerializeField] private int balloonStartAmount;
        [SerializeField] private GameObject popParticle;
        /// <summary>
        /// Index 0 trails the car, and pops always take the last entry.
        /// </summary>
        [HideInInspector] public List<BumperCarsBalloonCollisions> balloons;
        public MinMax randomHight;

        private CharacterController characterController;
        protected Vector3 inputVector;
        protected Vector3 rotationVector;

        [HideInInspector] public bool alive = true;
        [HideInInspector] public bool invincible;

        /// <summary>
        /// Height captured at Start and enforced after each move.
        /// </summary>
        private float yPosition;

        protected virtual void Start()
        {
            characterController = GetComponent<CharacterController>();

            // Spawn starting balloons
            SpawnBalloons();

            OnAllBalloonsPopped += OutOfBalloons;

            yPosition = transform.position.y;
        }

        protected virtual void Update()
        {
            // If game is not playing, don't do anything
            if (!BumperCarsController.Instance.playing || !alive)
            { return; }

            // Set base movement vars
            MoveForward();

            // Snaps the height back to the starting value, so the car stays on one plane.
            if(transform.position.y != yPosition)
            {
                transform.position = new Vector3(transform.position.x, yPosition, transform.position.z);
            }
        }

        private void SpawnBalloons()
        {
            // Each balloon spawns one unit behind the car and is added in loop order, so its index
            // matches its list position.
            for (int i = 0; i < balloonStartAmount; i++)
            {
                // Set initial balloon settings
                GameObject balloon = Instantiate(balloonObjects[i], transform.position - transform.forward, transform.rotation);
                BumperCarsBalloonFollow balloonFollow = balloon.GetComponent<BumperCarsBalloonFollow>();
                balloonFollow.balloonIndex = i;
                balloonFollow.moveSpeed = balloonMoveSpeed;
                balloonFollow.carMovement = this;
                balloonFollow.balloonDistance = (i == 0) ? balloonDistanceBehindCar : balloonDistance;
                balloonFollow.randomHight = randomHight;

                BumperCarsBalloonCollisions balloonCollision = balloon.GetComponent<BumperCarsBalloonCollisions>();
                balloonCollision.carMovement = this;
                // The owner's collider is passed so the balloon's trigger can ignore its own car.
                balloonCollision.carCollider = GetComponent<Collider>();
                balloons.Add(balloonCollision);
            }
        }

        /// <summary>
        /// Builds a look rotation toward the target, keeps only its yaw, and slerps
        /// rotationSpeed*deltaTime of the remaining way. At a speed of 2 and 60 fps, that is about
        /// 3.3% per frame, so turning eases in rather than running at a fixed rate.
        /// </summary>
        public void RotateTowardsTarget(Vector3 target)
        {
            // Rotate towards target
            Vector3 targetDirection = (target - transform.position).normalized;
            Quaternion rotationState = Quaternion.LookRotation(targetDirection);
            rotationState.eulerAngles = new Vector3(0, rotationState.eulerAngles.y, 0);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotationState, rotationSpeed * Time.deltaTime);
        }

        /// <summary>
        /// Adds rotationVector.y times rotationSpeed degrees of yaw per call, without deltaTime
        /// scaling.
        /// </summary>
        public void Rotate()
        {
            // Turn
            transform.Rotate(new Vector3(0f, rotationVector.y, 0f) * rotationSpeed);
        }

        /// <summary>
        /// Moves along forward at maxSpeed units per second, with the vertical part dropped.
        /// </summary>
        private void MoveForward()
        {
            // Move forward
            inputVector = transform.forward;
            inputVector *= maxSpeed * Time.deltaTime;

            // Move car
            characterController.Move(new Vector3(inputVector.x, 0, inputVector.z));
        }

        /// <summary>
        /// With invincibleTime 2 and flashAmount 5, flashTime is 0.4, so balloons hide for 0.2 s
        /// and show for 0.2 s five times before the flag clears. RemoveBalloon has already set the
        /// flag.
        /// </summary>
        private IEnumerator OnInvincible()
        {
            invincible = true;

            float flashTime = invincibleTime / flashAmount;
            for (int i = 0; i < flashAmount; i++)
            {
                // Flash balloons off
                foreach (BumperCarsBalloonCollisions balloon in balloons)
                {
                    balloon.meshRenderer.enabled = false;
                }
                yield return new WaitForSeconds(flashTime / 2);

                // Flash balloons on
                foreach (BumperCarsBalloonCollisions balloon in balloons)
                {
                    balloon.meshRenderer.enabled = true;
                }
                yield return new WaitForSeconds(flashTime / 2);
            }

            invincible = false;
        }

        /// <summary>
        /// The flag blocks repeat pops while cars stay in contact. After the last balloon goes, no
        /// coroutine clears it, so a dead car ignores further calls and never indexes an empty
        /// list.
        /// </summary>
        public void RemoveBalloon(BumperCarsCarMovement otherCar)
        {
            // If this player is not currently invincible, remove balloon
            if (!invincible)
            {
                // Set player invincible
                invincible = true;

                // Remove balloon
                GameObject popedBalloon = balloons[balloons.Count - 1].gameObject;
                balloons.RemoveAt(balloons.Count - 1);
                DoPopParticle(popedBalloon.transform.position);
                Destroy(popedBalloon);

                // Credits the touching car, which fires its OnEnemyBalloonPopped.
                otherCar.PoppedEnemyBalloon();

                TorvaRa.MKAudioManager.Play(BumperCarsController.Instance.balloonPop);

                // If has balloons left, start invincible routine
                if (balloons.Count > 0)
                {
                    StartCoroutine(OnInvincible());
                }

                // Fire event for balloon popped
                if(OnThisBalloonPopped != null)
                {
                    // Fires before OnAllBalloonsPopped, so the controller scores the pop before
                    // the death handling.
                    OnThisBalloonPopped();
                }

                // Fire event for all balloons popped if none left
                if (balloons.Count <= 0 && OnAllBalloonsPopped != null)
                {
                    OnAllBalloonsPopped();
                }
            }
        }

        private void DoPopParticle(Vector3 balloonPosition)
        {
            // The spawned effect is not kept.
            GameObject go = Instantiate(popParticle, balloonPosition, Quaternion.Euler(0, 0, 0));
        }

        /// <summary>
        /// Marks the car dead, which stops its Update movement.
        /// </summary>
        protected virtual void OutOfBalloons()
        {
            alive = false;

            if(OnDeath != null)
            {
                OnDeath();
            }
        }

        public void PoppedEnemyBalloon()
        {
            if(OnEnemyBalloonPopped != null)
            {
                OnEnemyBalloonPopped();
            }
        }
    }

    /// <summary>
    /// Range shown in the inspector; min defaults to 0 and max to 1, and both are fed to the float
    /// Random.Range.
    /// </summary>
    [System.Serializable]
    public class MinMax
    {
        public float min;
        public float max = 1;
    }
}
