/*
 * A coin that arcs from its current spot to a landing point, then is collected by a click on it or
 * automatically after a timeout. SpawnCoin activates it and starts the flight and timer, and
 * Update watches the timer and clicks. Both routes call Force, which shrinks the coin, awards one
 * coin and deactivates the object. The interacted flag stops a second collection for the same
 * spawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

namespace Callarix.CakeDrop
{
    public class CakeDropCoin : MonoBehaviour
    {
        private float timer;
        public float timeUntilAuto = 5f;
        private bool started;
        private bool interacted;
        public bool givenCoin;

        [SerializeField] private Animator rootAnimator;
        [SerializeField] private GameObject collectVFX;

        /// <summary>
        /// Object a click ray must hit to collect the coin.
        /// </summary>
        [SerializeField] private Transform effectTransform;

        private void Update()
        {
            if (started)
            {
                timer += Time.deltaTime;
                // The timer starts at SpawnCoin, not at landing; with a 0.7 s flight and the
                // default 5, auto-collection comes about 4.3 s after landing.
                if (timer > timeUntilAuto)
                {
                    started = false;
                    Force();
                    interacted = true;
                }
            }

            if (!interacted && Input.GetMouseButtonDown(0) && !Singleton<MasterController>.Instance.GamePaused)
            {
                // if we click on the coin then force the animation
                var mousePos = Input.mousePosition;
                var ray = Camera.main.ScreenPointToRay(mousePos);
                // RaycastAll still finds the coin when other colliders lie in front, within 100
                // units.
                RaycastHit[] hits = Physics.RaycastAll(ray, 100);

                if (hits != null && hits.Length > 0)
                {
                    foreach (var ray_hit in hits)
                    {
                        // interacted is re-checked inside the loop, so several hits on the same
                        // object force only once.
                        if (!interacted && ray_hit.transform.gameObject == effectTransform.gameObject)
                        {
                            Force();
                            interacted = true;
                        }
                    }
                }
            }
        }

        public void SpawnCoin(Vector3 landingPos)
        {
            gameObject.SetActive(true);
            started = true;
            timer = 0f;
            interacted = false;

            collectVFX.SetActive(true);

            System.Collections.Hashtable parms = new System.Collections.Hashtable();

            // Faces the camera's position on the horizontal plane, then adds a half turn around y.
            Vector3 worldPosition = Camera.main.transform.position;
            worldPosition.y = transform.position.y;
            transform.LookAt(worldPosition, Vector3.up);
            transform.eulerAngles += new Vector3(0, 180, 0);

            // The scale is set on every spawn because Finish shrinks it to zero.
            transform.localScale = new Vector3(150, 150, 150);
            Vector3 movePos = landingPos;

            // Vector2.Distance drops z, and the arc peak rises by half that distance. Going from
            // (0,0,0) to (4,0,3), the distance is 4, so the midpoint is (2,2,1.5).
            float distance = Vector2.Distance(movePos, transform.position);
            float time = 0.7f;
            Vector3 fakePos = transform.position + (movePos - transform.position) * 0.5f + new Vector3(0, distance * 0.5f, 0);

            Vector3[] paths = new Vector3[] { fakePos, movePos };

            parms["islocal"] = false;
            parms["path"] = paths;
            parms["easetype"] = "linear";
            parms["time"] = time;
            // iTween moves the coin through the raised midpoint to the landing spot, linearly over
            // the flight time.
            iTween.MoveTo(gameObject, parms);

            // The Land trigger is timed to the end of the flight.
            StartCoroutine(DelayLand(time));
        }

        private IEnumerator DelayLand(float time)
        {
            yield return new WaitForSeconds(time);
            rootAnimator.SetTrigger("Land");
        }

        public void Force()
        {
            started = false;
            StartCoroutine(Finish());
        }

        /// <summary>
        /// Scales to zero over 0.4 s, awards the coin at 0.2 s mid-shrink, and disables the object
        /// 0.8 s in.
        /// </summary>
        private IEnumerator Finish()
        {
            transform.DOScale(Vector3.zero, 0.4f);
            collectVFX.SetActive(true);

            yield return new WaitForSeconds(0.2f);

            CoinUp(true);

            yield return new WaitForSeconds(0.6f);

            gameObject.SetActive(false);
        }

        /// <summary>
        /// true goes through the mode controller's IncreaseCoins; false adds straight to the
        /// player's total. Finish always passes true.
        /// </summary>
        public void CoinUp(bool showBlindBag)
        {
            if (showBlindBag)
            {
                CakeDropController.Instance.IncreaseCoins(1, string.Empty);
            }
            else
            {
                PlayerController.Instance.IncreaseTotalCoins(1);
            }
        }
    }
}
