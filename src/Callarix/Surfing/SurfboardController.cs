/*
 * Steers a board sideways from device tilt or from left and right calls, keeps it inside a
 * horizontal range and rolls it toward the direction of travel. Each frame Update passes the
 * accelerometer's x value to Move, which clamps and scales it, moves the board, then hands the
 * same value to Turn. An obstacle trigger pushes a shared damage deadline forward and restarts one
 * flashing coroutine that runs until that deadline passes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

namespace Callarix.Surfing
{
    public class SurfboardController : MonoBehaviour
    {
        #region Inspector variables

        [SerializeField]
        float horizontalSpeed = 0.5f;
        [SerializeField]
        float multiplier = 1.5f;
        [SerializeField]
        float deadzone = .05f;

        [SerializeField]
        Bounds bounds;

        bool enableMovement;
        public bool EnableMovement
        {
            get
            {
                return enableMovement;
            }
            set
            {
                enableMovement = value;
            }
        }

        [SerializeField]
        GameObject damageEffect;
        float arc = 35f;
        float damageFlashTime = 1f;
        float damageTimer;
        Coroutine damageEffectCoroutine;

        [SerializeField]
        Animator coraleeAnimator;

        #endregion

        private void Start()
        {
            enableMovement = true;
        }

        private void Update()
        {
            if (!enableMovement) {
                return;
            }

            Move(Input.acceleration.x);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {

            if (other.CompareTag("Obstacle")) {
                Damaged();
            }
            if (other.CompareTag("PickUp"))
            {
                Debug.Log(other.tag);
            }
        }

        /// <summary>
        /// MoveLeft and MoveRight pass ±1, which Move clamps to ±0.4, so they move at the same rate
        /// as full tilt.
        /// </summary>
        public void MoveLeft()
        {
            Move(-1f);
        }

        public void MoveRight()
        {
            Move(1f);
        }

        public void Move(float direction)
        {
            direction = Mathf.Clamp(direction, -0.4f, 0.4f);

            // Only inputs smaller than deadzone are scaled. With deadzone 0.05 and multiplier 1.5,
            // 0.03 becomes 0.045 while 0.3 stays 0.3.
            float speed = direction * (Mathf.Abs(direction) < deadzone ? multiplier : 1f);
            // The step is per second: at 0.4 with horizontalSpeed 0.5, the board moves 0.2 units
            // each second.
            Vector3 newPos = transform.position + new Vector3(speed * horizontalSpeed * Time.deltaTime, 0f);

            newPos.x = Mathf.Clamp(newPos.x, bounds.min.x, bounds.max.x);
            transform.position = newPos;

            Turn(direction);
        }

        public void Turn(float direction)
        {
            // While paused, the roll is not updated, although Move has already shifted the
            // position.
            if (Singleton<MasterController>.Instance.GamePaused) {
                return;
            }
            
            // The roll follows the clamped input: 0.4 times arc 35 gives 14 degrees, and 0 sets
            // the board upright.
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, arc * direction));
        }

        void Damaged()
        {
            // A deadline already in the past restarts from now, so hits during flashing stack. A
            // hit at 0 s sets the deadline to 1 s; a second hit at 0.5 s moves it to 2 s.
            if (damageTimer < Time.time) {
                damageTimer = Time.time;
            }

            damageTimer += damageFlashTime;
            if (damageEffectCoroutine != null) {
                // Stopping the running flash first keeps a single coroutine toggling the effect,
                // since two would undo each other's toggles.
                StopCoroutine(damageEffectCoroutine);
            }

            damageEffectCoroutine = StartCoroutine(DamageEffect());
        }
        
        IEnumerator DamageEffect()
        {
            while (Time.time < damageTimer) {
                // flash images
                damageEffect.SetActive(!damageEffect.activeSelf);
                yield return new WaitForSeconds(.2f);
            }
            
            damageEffect.SetActive(false);
            damageEffectCoroutine = null;
        }
    }
}
