/*
 * Chains a spawned balloon behind its car. On each physics step, a balloon is placed a fixed
 * horizontal distance from what it follows: the car for index 0, or the previous balloon in the
 * car's list. It also listens to the car's balloon-popped event and rolls a random height when
 * that event fires.
 */
using UnityEngine;

namespace Callarix.BumperCars
{
    public class BumperCarsBalloonFollow : MonoBehaviour
    {
        [HideInInspector] public int balloonIndex;
        [HideInInspector] public float moveSpeed;
        [HideInInspector] public BumperCarsCarMovement carMovement;
        [HideInInspector] public float balloonDistance;
        [HideInInspector] public MinMax randomHight;

        private float randomPositionY;

        private Vector3 velocity = Vector3.zero;

        private void Start()
        {
            //Subscribe to OnThisBalloonPopped event
            carMovement.OnThisBalloonPopped += BalloonUp;
        }

        /// <summary>
        /// Unsubscribes so the car's event no longer calls into a destroyed balloon.
        /// </summary>
        private void OnDestroy()
        {
            if (carMovement != null)
            {
                carMovement.OnThisBalloonPopped -= BalloonUp;
            }
        }

        private void FixedUpdate()
        {
            MoveTowardsTarget();
        }


        private void BalloonUp()
        {
            randomPositionY = Random.Range(randomHight.min, randomHight.max);
        }


        /// <summary>
        /// Places the balloon on the flattened line from the target through its current position,
        /// exactly balloonDistance away, taking the target's height. For a target at (0,0,0), a
        /// balloon at (3,1,4) and a distance of 2, it lands at (1.2,0,1.6). A balloon directly
        /// above its target gets a zero direction and lands on the target.
        /// </summary>
        private void Move(Vector3 targetPos)
        {
            float dist = Vector3.Distance(targetPos, transform.position);
            Vector3 dir = transform.position - targetPos;
            dir.y = 0f;

            transform.position = targetPos + (dir.normalized * balloonDistance);

            transform.position = Vector3.zero + targetPos + (dir.normalized * balloonDistance);
        }

        private void MoveTowardsTarget()
        {
            // Pops only ever remove the last list entry, so each remaining balloon's index still
            // points at its predecessor.
            if (balloonIndex > 0)
            {
                Move(carMovement.balloons[balloonIndex - 1].transform.position);
            }
            else
            {
                Move(carMovement.transform.position);
            }
        }
    }
}
