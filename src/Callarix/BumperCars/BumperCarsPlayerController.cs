/*
 * Player-steered car. The base class still drives it forward each frame; this class only sets yaw
 * input from the horizontal axis or touch and applies it through the base Rotate. Each enemy
 * balloon it pops is counted on the game controller for quests.
 */
using UnityEngine;

namespace Callarix.BumperCars
{
    public class BumperCarsPlayerController : BumperCarsCarMovement
    {
        [SerializeField] private float angleDamping = 1.5f;

        protected override void Start()
        {
            base.Start();

            OnEnemyBalloonPopped += PlayerPoppedBalloon;
        }

        //PLAYER UPDATE//
        protected override void Update()
        {
            base.Update();


            // If game is not playing, don't do anything
            if (!BumperCarsController.Instance.playing || !alive)
            { return; }


            //ANGLE ACCELERATION//
            rotationVector = new Vector3(0f, Input.GetAxis("Horizontal") / angleDamping, 0f);

            //TOUCH//
            int midScreenX = Screen.width / 2;

            Vector3 screenPoint;

            // Touch overrides the axis. The right half turns right and the left half turns left, a
            // touch exactly at the centre keeps the axis value, and a touch ending this frame
            // stops turning.
            if (Input.touchCount > 0)
            {
                screenPoint = Input.GetTouch(0).position;
                if (screenPoint.x > midScreenX)
                {
                    rotationVector = new Vector3(0f, 1f / angleDamping, 0f);
                }
                else if (screenPoint.x < midScreenX)
                {
                    rotationVector = new Vector3(0f, -1f / angleDamping, 0f);
                }
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    rotationVector = Vector3.zero;
                }
            }


            // Applied after the base Update has moved the car, so the new heading takes effect on
            // next frame's move.
            Rotate();
        }

        public void PlayerPoppedBalloon()
        {
            BumperCarsController.Instance.BalloonsPoppedByPlayer++;
            Debug.Log("player popped balloon");
        }
    }
}
