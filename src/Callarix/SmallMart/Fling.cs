/*
 * Makes this object follow one touch, or the mouse in the editor for touch index 0, across a fixed
 * z plane. It grabs a kinematic object it touches as a trigger and drags it along. It then throws
 * that object with the velocity of its last frame of movement. A grabbed object tagged Coin is
 * instead shrunk, counted through SmallMartController and hidden. A release and a coin collection
 * both call SmallMartController.ObralioFlung; DropObralio releases without calling it. While
 * allowFling is false the follower still moves, but held objects are neither dragged nor released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.SmallMart
{
    public class Fling : MonoBehaviour
    {
        public bool allowFling = true;
        
        [SerializeField]
        private int touchIndex;
        /// <summary>
        /// World distance from the grab position. Once the dragged object passes it, the object is
        /// released automatically.
        /// </summary>
        [SerializeField]
        private float MIN_DISTANCE = 10;
        /// <summary>
        /// Turns Time.deltaTime into the Lerp factor. For example, 10 at 60 fps moves the held
        /// object about a sixth of the remaining way to the finger each frame.
        /// </summary>
        [SerializeField]
        private float LERP_MULTIPLIER = 10;
        /// <summary>
        /// The x floor always applies. dragYMin is applied only while something is held.
        /// </summary>
        [SerializeField]
        private float dragXMin;
        [SerializeField]
        private float dragYMin;
        [SerializeField]
        private GameObject coinParticle;

        /// <summary>
        /// The object currently grabbed, or null when nothing is held.
        /// </summary>
        private GameObject heldObralio;

        private float floatZ;

        private bool _flinging = false;
        private Vector3 _originalPosition = Vector3.zero;
        private Vector3 _flingVelocity = Vector3.zero;
        private bool runningInEditor;

        private void Start()
        {
            floatZ = transform.position.z;
            // Only the flinger with touch index 0 uses the mouse in the editor; any other flinger
            // still waits for real touches.
            runningInEditor = touchIndex == 0 && (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor);
        }

        void Update()
        {
            Vector3 worldPoint;

            if (runningInEditor)
            {
                // The z value is the distance from the camera to the floatZ plane. For example, a
                // camera at z -10 and floatZ 0 give 10, so the screen point lands on the
                // follower's plane.
                worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(
                    Input.mousePosition.x,
                    Input.mousePosition.y,
                    -(Camera.main.transform.position.z - floatZ)
                ));
            }
            else
            {
                // With no touch for this index, the follower stays put and nothing held is moved
                // or released this frame.
                if (Input.touchCount <= touchIndex)
                {
                    return;
                }

                worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(
                    Input.GetTouch(touchIndex).position.x,
                    Input.GetTouch(touchIndex).position.y,
                    -(Camera.main.transform.position.z - floatZ)
                ));
            }

            // Only x is clamped here, so an empty-handed follower can go below dragYMin.
            transform.position = new Vector3(Mathf.Max(dragXMin, worldPoint.x), worldPoint.y, floatZ);

            if (heldObralio == null || !allowFling)
            {
                return;
            }

            transform.position = new Vector3(
                transform.position.x,
                Mathf.Max(transform.position.y, dragYMin),
                transform.position.z
            );

            bool shouldRelease = false;
            // On a device, any frame in which the touch exists counts as holding. In the editor,
            // the left mouse button must be down.
            if (!runningInEditor || Input.GetMouseButton(0))
            {
                // Coins are collected on grab instead of being dragged. CollectCoin clears
                // heldObralio before its first yield, so by the next frame nothing is held.
                if (heldObralio.gameObject.tag == "Coin")
                {
                    StartCoroutine(CollectCoin());
                    return;
                }

                _flinging = true;

                Vector3 lastHoldPosition = heldObralio.transform.position;
                heldObralio.transform.position = Vector3.Lerp(
                    lastHoldPosition,
                    transform.position,
                    Time.deltaTime * LERP_MULTIPLIER
                );
                
                // Velocity is the step actually taken this frame divided by the frame time. For
                // example, a 0.2 unit move over 0.02 s gives 10 units per second, which becomes
                // the throw velocity.
                _flingVelocity = (heldObralio.transform.position - lastHoldPosition) / Time.deltaTime;

                // _originalPosition was recorded on grab.
                shouldRelease = (heldObralio.transform.position - _originalPosition).magnitude > MIN_DISTANCE;
            }

            // Also releases on mouse-up in the editor, or when the touch phase is Ended on a
            // device.
            if (shouldRelease || (runningInEditor && Input.GetMouseButtonUp(0))
                || !runningInEditor && Input.GetTouch(touchIndex).phase == TouchPhase.Ended)
            {
                FlingHeldObralio();
            }
        }

        private void FlingHeldObralio()
        {
            // The controller is notified before the release, even when nothing is held.
            SmallMartController.Instance.ObralioFlung();
            if (heldObralio != null)
            {
                // Hands the object to physics. It becomes non-kinematic so the velocity takes
                // effect, and non-trigger so it collides.
                heldObralio.GetComponent<Rigidbody>().velocity = _flingVelocity;
                heldObralio.GetComponent<Rigidbody>().isKinematic = false;
                heldObralio.GetComponent<Collider>().isTrigger = false;
                heldObralio = null;
            }

            _flinging = false;
        }

        /// <summary>
        /// The same release as FlingHeldObralio but without notifying the controller. OnTimeUp uses
        /// it so that dropping does not trigger a throw.
        /// </summary>
        public void DropObralio()
        {
            if (heldObralio != null)
            {
                heldObralio.GetComponent<Rigidbody>().velocity = _flingVelocity;
                heldObralio.GetComponent<Rigidbody>().isKinematic = false;
                heldObralio.GetComponent<Collider>().isTrigger = false;
                heldObralio = null;
            }

            _flinging = false;
        }

        void OnTriggerEnter(Collider other)
        {
            // Grabs only while the game runs and nothing is held yet. The other object must have a
            // kinematic Rigidbody, and a touch must exist for this index unless the editor mouse
            // stands in.
            if (!SmallMartController.Instance.IsGameRunning
                || heldObralio != null
                || !other.gameObject.GetComponent<Rigidbody>().isKinematic
                || (Input.touchCount <= touchIndex && !runningInEditor))
            {
                return;
            }

            heldObralio = other.gameObject;
            _originalPosition = heldObralio.transform.position;
        }
        void OnTriggerExit(Collider other)
        {
            // During a drag the object stays held even if it leaves the trigger. Otherwise contact
            // is dropped only once the finger is lifted or gone.
            if (!_flinging)
            {
                if (Input.touchCount <= touchIndex || Input.GetTouch(touchIndex).phase == TouchPhase.Ended)
                {
                    heldObralio = null;
                }
            }
        }
        private IEnumerator CollectCoin()
        {
            // The scale is saved so the same coin object can be reused at full size after the 0.4
            // s shrink.
            Vector3 originalScale = heldObralio.transform.localScale;
            iTween.ScaleTo(heldObralio.gameObject, new Vector3(0f, 0f, 0f), .4f);
            GameObject coin = heldObralio.gameObject;
            // Turning the collider off keeps the shrinking coin from being grabbed again.
            coin.GetComponent<Collider>().enabled = false;
            heldObralio = null;
            Instantiate(coinParticle, coin.transform.position, Quaternion.identity);
            SmallMartController.Instance.IncreaseCoins(1);
            yield return new WaitForSeconds(.4f);
            // After the shrink, the coin is hidden and its scale and collider are restored for
            // reuse. ObralioFlung then lets the controller move on.
            coin.SetActive(false);
            iTween.Stop(coin);
            coin.transform.localScale = originalScale;
            coin.GetComponent<Collider>().enabled = true;
            SmallMartController.Instance.ObralioFlung();
        }
    }
}
