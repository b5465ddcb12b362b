/*
 * Drives a computer-controlled car around the arena by steering it toward a random point. It picks
 * a fresh point when it gets within one unit of the current one, when a randomized countdown runs
 * out, or after it pops an enemy balloon. Forward motion and the height lock come from the base
 * Update, which runs first, and steering reuses the base RotateTowardsTarget. ChoseTarget goes
 * through GetRandomPosition, which clears currentTarget, so Update's car-chasing branch runs only
 * while currentTarget holds a car.
 */
using UnityEngine;

namespace Callarix.BumperCars
{
    public class BumperCarsAiController : BumperCarsCarMovement
    {
        /// <summary>
        /// Range in seconds from which each countdown before retargeting is drawn.
        /// </summary>
        [Header("Target Vars")]
        public MinMax targetChangeTime;

        private BumperCarsCarMovement currentTarget;
        private GameObject balloonTarget;
        private float waitForNextTargetTime;
        private float targetChangeCounter;
        /// <summary>
        /// World point being steered toward; only its x and z matter for the arrival check.
        /// </summary>
        private Vector3 targetPosition;

        protected override void Start()
        {
            // The base Start fetches the CharacterController, spawns balloons and wires the
            // out-of-balloons handler; after that the first point is picked, and a new one is
            // picked whenever this car pops an enemy balloon.
            base.Start();

            // Get random target
            ChoseTarget();

            // Chose a new target after popping a balloon
            OnEnemyBalloonPopped += ChoseTarget;
        }

        protected override void Update()
        {
            // The base Update already moves the car, but its early return only leaves that method,
            // so the playing and alive check is repeated here.
            base.Update();

            // If game is not playing, don't do anything
            if (!BumperCarsController.Instance.playing || !alive)
            { return; }

            // Rotate
            if (currentTarget != null)
            { RotateTowardsTarget(currentTarget.transform.position); }
            else
            {
                // Rotate towards next position
                float dist = Vector3.Distance(transform.position, new Vector3(targetPosition.x, transform.position.y, targetPosition.z));
                // Distance is measured on the horizontal plane by giving the target the car's own
                // height. For a car at (0,0.5,0) and a target at (0.6,-3,0.6), the distance is
                // about 0.85, under 1, so a new point is chosen.
                if (dist < 1f)
                {
                    ChoseTarget();
                }
                // If ChoseTarget just ran, this steers toward the newly chosen point in the same
                // frame.
                RotateTowardsTarget(targetPosition);
            }


            // Counts down in seconds; once it drops below zero, ChoseTarget redraws the counter
            // from targetChangeTime, e.g. a range of 2 to 5 might give 3.4 seconds.
            if (targetChangeCounter >= 0f)
            {
                targetChangeCounter -= Time.deltaTime;
            }
            else
            {
                ChoseTarget();
            }

            // If target has died, chose another target
            if (currentTarget && !currentTarget.alive)
            {
                ChoseTarget();
            }
        }

        /// <summary>
        /// A new waiting time and a new position are drawn, and the counter is reset from that
        /// waiting time.
        /// </summary>
        private void ChoseTarget()
        {
            // Reset next target change counter
            waitForNextTargetTime = Random.Range(targetChangeTime.min, targetChangeTime.max);

            GetRandomPosition();

            // Reset change counter
            targetChangeCounter = waitForNextTargetTime;
        }

        /// <summary>
        /// Linear scan that keeps the nearest car that is not this one, is alive and is not
        /// invincible; on equal distances the earlier array entry wins. The target's last balloon,
        /// the one RemoveBalloon pops next, becomes balloonTarget.
        /// </summary>
        private void GetClosestTarget()
        {
            // Get closest car to attack
            float shortestDistance = float.MaxValue;
            BumperCarsCarMovement closestTarget = null;
            foreach (BumperCarsCarMovement c in BumperCarsController.Instance.cars)
            {
                float dist = Vector3.Distance(transform.position, c.transform.position);
                if ((dist < shortestDistance) && (c != this) && c.alive && !c.invincible)
                {
                    shortestDistance = dist;
                    closestTarget = c;
                }
            }
            currentTarget = closestTarget;
            targetPosition = currentTarget.transform.position;

            // Get target's last balloon as next target
            if (currentTarget != null)
            {
                if (currentTarget.balloons.Count > 0)
                {
                    balloonTarget = currentTarget.balloons[currentTarget.balloons.Count - 1].gameObject;
                }
            }
        }

        /// <summary>
        /// The int overload of Random.Range excludes its max, so every array index can come up.
        /// With more than one car, it rerolls until it hits a different car; with a single car,
        /// that car is itself.
        /// </summary>
        private void GetRandomTarget()
        {
            // Get random car to attack
            int randomCar = Random.Range(0, BumperCarsController.Instance.cars.Length);

            // If not target self
            if (BumperCarsController.Instance.cars.Length > 1)
            {
                while (BumperCarsController.Instance.cars[randomCar] == this)
                { // If its self, get another target
                    randomCar = Random.Range(0, BumperCarsController.Instance.cars.Length);
                }
            }

            // Set target info
            currentTarget = BumperCarsController.Instance.cars[randomCar];
            targetPosition = currentTarget.transform.position;

            // Get target's last balloon as next target
            if (currentTarget != null)
            {
                if (currentTarget.balloons.Count > 0)
                {
                    balloonTarget = currentTarget.balloons[currentTarget.balloons.Count - 1].gameObject;
                }
            }

            // If the randomly picked car is dead and not invincible, this falls back to the
            // nearest valid car.
            if (!currentTarget.alive && !currentTarget.invincible)
            {
                GetClosestTarget();
            }
        }

        private void GetRandomPosition()
        {
            currentTarget = null;
            // The point lies within 10 units of the world origin; its height does not matter,
            // since RotateTowardsTarget keeps only yaw and the arrival check flattens it.
            targetPosition =  Random.insideUnitSphere * 10;
        }
    }
}
