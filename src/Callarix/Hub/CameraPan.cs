/*
 * Moves the hub camera and turns short taps into interactions. Each frame a Rigidbody velocity
 * pulls the camera toward a separate follow object. Pans and snaps therefore move that follow
 * object, either alone or together with a DOTween or iTween move of the camera itself. Touch input
 * runs as a small state machine: the first touch is raycast on Began, loses its tap status on
 * Moved if it drifts or lasts too long, and on Ended interacts with the HubInteractableObject it
 * hit through a coroutine. Building taps and the DOTween pans toggle or lock shared UI state on
 * MasterController.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Callarix.Hub
{
    public class CameraPan : MonoBehaviour
    {
        private Vector3 touchStartPos;
        private float touchStartTime;
        private bool touchingInteractable;

        private Transform touchObject;

        [SerializeField]
        private CamScroll followObject;

        [SerializeField]
        private float velocityScalar;

        private Rigidbody body;

        [SerializeField]
        private GameObject hubTouchIndicatorPrefab;

        private void Start()
        {
            body = GetComponent<Rigidbody>();
        }

        private void Update()
        {
            if (!HubController.Instance.IsCameraPanningLocked)
            {
                var linearVelocity = followObject.transform.position - transform.position;
                // The velocity grows with the gap, so the camera eases in: with the follow object
                // 4 units ahead and velocityScalar 2, the velocity is 8 units per second, and it
                // shrinks as the gap closes.
                body.velocity = linearVelocity * velocityScalar;
            }
            else
            {
                //Hard stop for camera
                body.velocity = Vector3.zero;
            }

            var touches = InputHelper.GetTouches();
            if (touches.Count == 0)
            {
                return;
            }

            // Only the first touch is used; any others are ignored.
            var touch = touches[0];

            // A touch over UI drops any pending target, so releasing it later cannot trigger a
            // world interaction.
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                touchObject = null;
                return;
            }

            GetTouchPhase(touch);
        }


        private void GetTouchPhase(Touch touch)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    TouchBegan(touch);
                    break;
                case TouchPhase.Moved:
                    TouchMoved(touch);
                    break;
                case TouchPhase.Ended:
                    TouchEnded(touch);
                    break;
            }
        }

        private void TouchBegan(Touch touch)
        {
            // The start time and position are recorded here for the tap tests in TouchMoved.
            touchStartTime = Time.time;
            touchStartPos = touch.position;
            touchObject = null;

            var ray = Camera.main.ScreenPointToRay(touchStartPos);
            RaycastHit hit;
         
            // Any collider within 80 units counts as a candidate; whether it is interactable is
            // checked only on release.
            if (Physics.Raycast(ray, out hit, 80f))
            {
                touchingInteractable = true;
                touchObject = hit.transform;
            }
            else
            {
                touchingInteractable = false;
            }
        }

        private void TouchMoved(Touch touch)
        {
            // A touch stops counting as a tap once it moves horizontally more than a fiftieth of
            // the screen width (21.6 pixels on a 1080-wide screen) or lasts longer than 0.4
            // seconds; vertical movement alone does not cancel it.
            if (Mathf.Abs(touchStartPos.x - touch.position.x) > Screen.width / 50f || 
                (Time.time - touchStartTime) > 0.4f)
            {
                touchingInteractable = false;
            }
        }

        private void TouchEnded(Touch touch)
        {
            if (!touchingInteractable || touchObject == null)
            {
                return;
            }

            var hubObject = touchObject.GetComponent<HubInteractableObject>();

            if (hubObject != null)
            {
                if (hubObject is HubInteractableBuilding)
                {
                    // Hub buttons are switched off before the lock check, so they stay off even
                    // when the interaction is refused.
                    Singleton<MasterController>.Instance.ToggleHubButtonStates(false);

                    if (Singleton<MasterController>.Instance.IsUILocked(hubObject.gameObject))
                    {
                        return;
                    }

                    // Buildings get a touch indicator and a 0.3 second pause before Interact;
                    // other objects skip the indicator and both delays.
                    StartCoroutine(StartInteract(hubObject, touch, true, 0f, 0.3f));
                } 
                else
                {
                    StartCoroutine(StartInteract(hubObject, touch, false, 0f, 0f));
                }
            }
        }

        private System.Collections.IEnumerator StartInteract(HubInteractableObject hubObject, Touch touch, bool showIndicator, float beforeDelay, float afterDelay)
        {
            yield return new WaitForSeconds(beforeDelay);

            // A z of 3 places the indicator three units in front of the camera, under the finger.
            var touchIndicatorPosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 3f));

            if (showIndicator)
            {
                var indicator = Instantiate(hubTouchIndicatorPrefab, touchIndicatorPosition, Quaternion.Euler(new Vector3(0f, 180f, 0f)));
                // Parenting the indicator to the camera keeps it fixed on screen while the camera
                // moves.
                indicator.transform.parent = Camera.main.transform;
            }

            yield return new WaitForSeconds(afterDelay);
            hubObject.Interact();
        }

        public Transform GetShopForGame(Scenes game)
        {
            // Searches every HubInteractableBuilding in the scene on each call and takes the first
            // one whose Game matches.
            var shop = System.Array.Find(FindObjectsOfType<HubInteractableBuilding>(), b => b.Game == game);

            if (shop == null)
            {
                Debug.LogError("Unable to find shop for " + game.ToString());
                return null;
            }

            return shop.transform;
        }

        public Transform GetStreetForGame(Scenes street)
        {
            // Same lookup as GetShopForGame, but over HubInteractableOverworld objects matched by
            // Street.
            var streetInScene = System.Array.Find(FindObjectsOfType<HubInteractableOverworld>(), s => s.Street == street);

            if (streetInScene == null)
            {
                Debug.LogError("Unable to find street for " + street.ToString());
                return null;
            }

            return streetInScene.transform;
        }

        public void SnapToRightBounds()
        {
            // The follow object snaps first and the camera then copies its x, so Update sees no
            // gap and applies no pull afterwards.
            followObject.SnapToRightBounds();
            transform.position = new Vector3(followObject.transform.position.x, transform.position.y, transform.position.z);
        }

        public void PanToGame(Scenes game, TweenCallback callback = null, float speed = 20f, Ease ease = Ease.OutBack)
        {
            // While panning is locked, or when no shop is found, nothing moves and the callback
            // never runs.
            if (HubController.Instance.IsCameraPanningLocked)
            {
                return;
            }

            var target = GetShopForGame(game);
            if (target == null)
            {
                return;
            }

            // The follow object is moved to the target as well, so Update's pull does not drag the
            // camera back when the tween ends.
            followObject.transform.position = new Vector3(target.position.x, transform.position.y, transform.position.z);

            Singleton<MasterController>.Instance.LockUI();
            // SetSpeedBased makes speed a rate in units per second, so the duration depends on
            // distance; the UI stays locked until OnComplete.
            transform.DOMove(followObject.transform.position, speed).SetSpeedBased().SetEase(ease).OnComplete(() =>
            {
                Singleton<MasterController>.Instance.UnlockUI();

                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void SetToX(float newX)
        {
            // Both transforms move together, so the camera jumps with no follow-up drift.
            transform.position = new Vector3(newX, transform.position.y, transform.position.z);
            followObject.transform.position = new Vector3(newX, transform.position.y, transform.position.z);
        }

        public void PanToPosition(Vector3 targetPosition, TweenCallback callback)
        {
            // This pan tweens only x and neither checks the panning lock nor locks the UI here,
            // but it does unlock the UI when it completes.
            transform.DOMoveX(targetPosition.x, 20f).SetSpeedBased().SetEase(Ease.OutBack).OnComplete(() =>
            {
                Singleton<MasterController>.Instance.UnlockUI();
                callback();
            });
           
            followObject.transform.position = new Vector3(targetPosition.x, transform.position.y, transform.position.z);
        }

        public void PanToCafeObject(Transform cafeTransform)
        {
            if (cafeTransform == null)
            {
                return;
            }

            // This overload uses iTween: a tween named "MoveCam" at 20 units per second with
            // easeOutBack. It neither checks the panning lock nor changes the UI lock.
            followObject.transform.position = new Vector3(cafeTransform.position.x, transform.position.y, transform.position.z);

            Hashtable camHash = new Hashtable();
            camHash.Add("name", "MoveCam");
            camHash.Add("position", new Vector3(cafeTransform.position.x, transform.position.y, transform.position.z));
            camHash.Add("speed", 20f);
            camHash.Add("easetype", "easeOutBack");
            iTween.MoveTo(gameObject, camHash);
        }

        public void PanToCafeObject(Transform cafeTransform, TweenCallback callback, float speed = 20f, Ease ease = Ease.OutBack)
        {
            // Works like PanToGame but targets a given transform; a null transform or a locked
            // camera skips both the pan and the callback.
            if (cafeTransform == null || HubController.Instance.IsCameraPanningLocked)
            {
                return;
            }

            followObject.transform.position = new Vector3(cafeTransform.position.x, transform.position.y, transform.position.z);

            Singleton<MasterController>.Instance.LockUI();
            transform.DOMove(followObject.transform.position, speed).SetSpeedBased().SetEase(ease).OnComplete(() =>
            {
                Singleton<MasterController>.Instance.UnlockUI();

                if (callback != null)
                {
                    callback();
                }
            });
        }

        public void PanToGameAndOpen(Scenes game)
        {
            // The game loads only from the pan's completion callback, so if PanToGame returns
            // early nothing is loaded.
            PanToGame(game, () => LoadGameAfterPanComplete(game));
        }

        private void LoadGameAfterPanComplete(Scenes game)
        {
            Singleton<MasterController>.Instance.LoadGame(game);
        }
    }
}
