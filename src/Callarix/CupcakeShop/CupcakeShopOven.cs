/*
 * Turns an oven timer dial by dragging around the dial's position on screen, then plays a timed
 * baking sequence once the dial is turned far enough. Pressing records the starting rotation and
 * the pointer angle. Each drag frame applies only the change in angle around Z, and accepts a move
 * only toward a lower Z angle that stays above 89 degrees. Passing below 105 degrees latches
 * completion, snaps the dial to 90 and runs a coroutine that moves the camera, plays oven and tray
 * animations and sounds, and reports back through the state object. A looping wind-up sound is
 * kept paused and plays only while dragging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Callarix.CupcakeShop
{
    public class CupcakeShopOven : MonoBehaviour
    {
        [SerializeField]
        private CupcakeShopStateOven state;

        [SerializeField]
        private Animator ovenAnimator;

        [SerializeField]
        private AudioClip windUpSound;

        [SerializeField]
        private AudioClip windDownSound;

        [SerializeField]
        private AudioClip completeSound;

        [SerializeField]
        private GameObject ovenTray;

        private Quaternion originalRotation;
        private float startAngle;
        /// <summary>
        /// Latches once the dial passes its end point; it blocks further dragging and stops release
        /// from pausing the sound.
        /// </summary>
        private bool complete = false;

        /// <summary>
        /// Set when the computed angle lands between 0 and 89 degrees, past the end stop. It clears
        /// only between 350 and 359 degrees or on release, and while it is set drag input is
        /// ignored.
        /// </summary>
        private bool inNoDragZone = false;

        private AudioSource audioSource;


        private void Start()
        {
            // The returned source is paused right away and unpaused only while dragging.
            audioSource = AudioController.Instance.PlayOneShotClip(windUpSound, true, 1f, 0f);
            audioSource.Pause();
        }

        private void OnMouseDown()
        {
            if (MasterController.Instance.GamePaused)
            {
                return;
            }

            // The angle is measured from the dial's screen position to the pointer, so Atan2 gives
            // the pointer's direction in degrees; a pointer straight above the centre gives 90.
            originalRotation = transform.rotation;
            Vector3 v3 = Camera.main.WorldToScreenPoint(transform.position);
            v3 = Input.mousePosition - v3;
            startAngle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
            state.IngredientTouched();
        }
        
        private void OnMouseUp()
        {
            if (MasterController.Instance.GamePaused)
            {
                return;
            }

            inNoDragZone = false;
            state.IngredientReleased();
            if (!complete)
            {
                audioSource.Pause();
            }
            
        }

        private void OnMouseDrag()
        {
            if (MasterController.Instance.GamePaused)
            {
                return;
            }

            if (complete)
            {
                return;
            }
            audioSource.UnPause();

            Vector3 v3 = Camera.main.WorldToScreenPoint(transform.position);
            v3 = Input.mousePosition - v3;
            float currentAngle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
            // Rotation by the change in pointer angle since the press. Example: a pointer moving
            // from 90 to 60 degrees gives a -30 degree turn, applied to the rotation recorded at
            // press.
            Quaternion quaternion = Quaternion.AngleAxis(currentAngle - startAngle, transform.forward);
            // Zeroing y and rebuilding from the Z Euler angle keeps only the roll about Z.
            quaternion.y = 0;
            quaternion.eulerAngles = new Vector3(0, 0, quaternion.eulerAngles.z);
            Vector3 euler = (originalRotation * quaternion).eulerAngles;
            if (euler.z < 89 && euler.z > 0)
            {
                inNoDragZone = true;
            }

            if (euler.z < 359 && euler.z > 350)
            {
                inNoDragZone = false;
            }

            if (inNoDragZone)
            {
                return;
            }

            // Only moves that lower Z and stay above 89 are applied, so the dial turns one way and
            // dragging back has no effect. Example: at z 150, a computed 140 is applied but 160 is
            // ignored.
            if (euler.z < transform.eulerAngles.z && euler.z > 89)
            {
                transform.eulerAngles = euler;
            }
                

            // Below 105 counts as fully turned; the check runs after the move, so it fires on the
            // frame that crosses that angle.
            if (transform.eulerAngles.z < 105)
            {
                complete = true;
                audioSource.Stop();
                state.CompletedDial();
                StartCoroutine(StartRunTimerAnimation());
            }
        }

        /// <summary>
        /// Eases the dial to exactly 90 over 0.5 s with a named iTween, then follows a fixed series
        /// of waits totalling 8.1 s before reporting that the timer is complete.
        /// </summary>
        IEnumerator StartRunTimerAnimation()
        {
            Hashtable rotateBackArgs = new Hashtable();
            rotateBackArgs.Add("name", "RotateToComplete");
            rotateBackArgs.Add("rotation", new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 90f));
            rotateBackArgs.Add("time", 0.5f);
            rotateBackArgs.Add("easetype", "easeInOutSine");
            iTween.RotateTo(gameObject, rotateBackArgs);

            yield return new WaitForSeconds(0.5f);
            yield return new WaitForSeconds(0.3f);
            state.MoveToSecondCamPos();
            yield return new WaitForSeconds(1.5f);
            audioSource.clip = windDownSound;
            audioSource.Play();
            // The oven animator is enabled only here; the tiny manual Update makes it process the
            // trigger at once instead of on a later frame.
            ovenAnimator.enabled = true;
            ovenAnimator.SetTrigger("Use");
            ovenAnimator.Update(0.00001f);
            yield return new WaitForSeconds(1f);
            // Every active Animator on the tray or its children gets the same trigger.
            var anims = ovenTray.GetComponentsInChildren<Animator>();
            foreach (var anim in anims)
            {
                anim.SetTrigger("Use");
            }

            yield return new WaitForSeconds(3.3f);
            audioSource.Stop();
            audioSource.clip = completeSound;
            // Looping is turned off so the completion sound plays once.
            audioSource.loop = false;
            audioSource.Play();
            state.ShowCompleteParticles();
            yield return new WaitForSeconds(1.5f);
            state.OvenTimerComplete();
        }
    }
}
