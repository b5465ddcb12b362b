/*
 * Drives the sling ball. While Attached, holding the mouse drags the ball back from the level
 * start, up to stretchDistance, and draws a predicted arc; releasing launches it through
 * PhysicsObject and switches to Physics. In Physics, FixedUpdate checks for overlaps each step: a
 * newly touched collider reflects the motion off its surface, and a Finish-tagged one completes
 * the level. Dropping below a set height, or coming to rest on a floor, uses up an attempt through
 * the current SlingLevel. Update, FixedUpdate and the coroutines share state, isResetting and
 * animState, which Update passes to the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Callarix;
using DG.Tweening;
using System;

namespace TorveDor
{
    [RequireComponent(typeof(PhysicsObject))]
    public class Player : MonoBehaviour
    {
        private enum PlayerState { Attached, Physics }
        /// <summary>
        /// Launch speed below which a ball that has dropped under min_y, while still touching the
        /// same collider, is stopped and reset.
        /// </summary>
        [SerializeField] private float startFreeze;
        /// <summary>
        /// StartReset waits until the per-step vertical displacement estimate is at or below this
        /// value.
        /// </summary>
        [SerializeField] private float endFreeze;
        [SerializeField] private float stretchDistance;
        [SerializeField] private float releaseForceScalar;
        /// <summary>
        /// Added along the launch direction whatever the drag distance, so even a tiny pull
        /// launches at this speed.
        /// </summary>
        [SerializeField] private float baseReleaseVelocity;
        [SerializeField, Range(0f, 1f)] private float hitVelocityScalar;
        [SerializeField] private float projectionRange;
        [SerializeField] private float radius;
        [SerializeField] private LayerMask layerMask;
        [SerializeField] private ParticleSystem particle;
        [SerializeField] private AudioClip collisionClip;
        [SerializeField] private AudioClip successClip;
        [SerializeField] private AudioClip failedClip;
        private PlayerState state;
        private Vector3 startPosition;
        private PhysicsObject physicsObject;
        private Rigidbody2D rigidbody;
        private bool wasDown;
        private float distance;
        /// <summary>
        /// Collider overlapped at the previous check. Staying inside the same collider does not
        /// cause another reflection.
        /// </summary>
        private Collider2D lastCol;
        private bool isResetting;
        private float last_velocity;
        private GravityRaycaster raycaster;
        private Vector3 lastPullBackPos;
        private bool touching_ground;
        private AudioSource source;
        private List<Vector3> pointsToDraw;
        private CircleCollider2D circleCollider;
        /// <summary>
        /// Height set when a floor hit is found; used with startFreeze to decide that the ball has
        /// come to rest.
        /// </summary>
        private float min_y;

        private int animState;  //0 - idle, 1 - drag, 2 - bounce, 3 - levelup
        private float initialXScale;

        public float Radius
        {
            get
            {
                return radius;
            }
        }
        private Animator animator;

        // Use this for initialization
        void Start()
        {
            physicsObject = GetComponent<PhysicsObject>();
            raycaster = GetComponentInChildren<GravityRaycaster>();
            source = GetComponent<AudioSource>();

            pointsToDraw = new List<Vector3>();
            circleCollider = GetComponent<CircleCollider2D>();

            animator = GetComponentInChildren<Animator>();
            initialXScale = transform.localScale.x;
        }

        /// <summary>
        /// Shrinks the ball to nothing over 0.5 s, moves it to the start while hidden, then grows
        /// it back. Clearing isResetting here ends the hold set by a finished level.
        /// </summary>
        public void LevelStart(Vector3 startLocation)
        {
            isResetting = false;
            state = PlayerState.Attached;
            startPosition = startLocation;
            var tween = transform.DOScale(Vector3.zero, 0.5f);
            tween.OnComplete(() => {
                transform.position = startPosition;

                transform.DOScale(new Vector3(initialXScale, initialXScale), 0.5f);
            });
            tween.Play();
            
        }
        // Update is called once per frame
        void Update()
        {
            animator.SetInteger("state", animState);
            source.enabled = (bool)TorvaRa.MKAudioManager.SoundEffectsEnabled;

            if (!GameController.Instance.IsGameRunning) { return; }
            if (state == PlayerState.Attached)
            {
                // Presses over UI elements do not count as dragging.
                bool inputting = Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject() && ((TorveDorController)GameController.Instance).IsGameRunning;
                if (inputting)
                {
                    wasDown = true;
                    Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    mousePos.z = startPosition.z;

                    distance = Vector3.Distance(mousePos, startPosition);
                    // Example: with stretchDistance 3, a pointer 5 units away pulls the ball back
                    // only 3 units.
                    distance = Mathf.Clamp(distance, 0, stretchDistance);

                    Vector3 dir = (startPosition - mousePos).normalized;
                    // dir points from the pointer back to the start, opposite the pull. With
                    // distance 2, releaseForceScalar 4 and baseReleaseVelocity 1, the speed is 9.
                    Vector3 vel = dir * distance * releaseForceScalar + dir * baseReleaseVelocity;
                    // Same angle formula as PhysicsObject.SetVelocity, so the drawn arc matches
                    // the real launch.
                    float theta = Mathf.Acos(vel.x / vel.magnitude) * (vel.y < 0 ? -1 : 1);


                    //Predici putanja
                    if (Math.Abs(vel.magnitude) > 0.1f)
                        raycaster.DrawLineGravity(projectionRange, vel, radius, physicsObject.Gravity, hitVelocityScalar, theta, layerMask);
                    transform.position = startPosition + (mousePos - startPosition).normalized * distance;

                    animState = 1;
                    transform.localScale = new Vector3(dir.x > 0 ? -initialXScale : initialXScale, initialXScale);

                    if (!source.isPlaying && Vector3.Distance(lastPullBackPos, transform.position) > 0.5f)
                    {
                        lastPullBackPos = transform.position;
                    }
                }
                else
                {
                    if (state == PlayerState.Attached && !isResetting)
                    {
                        animState = 0;
                    }
                }
            }

            // This check sits outside the Attached block, so a release is caught on the first
            // frame the button is up. The launch velocity is rebuilt from where the ball actually
            // sits, using the distance kept from the last drag frame.
            if (wasDown && !Input.GetMouseButton(0))
            {
                Vector2 dir = ((Vector2)startPosition - (Vector2)transform.position).normalized;
                Vector2 vel = dir * distance * releaseForceScalar + dir * baseReleaseVelocity;
                physicsObject.SetVelocity(vel);
                state = PlayerState.Physics;
                wasDown = false;
                pointsToDraw.Clear();
            }

            // The rest runs only after launch: the predicted line is cleared, and the bounce
            // animation plays unless a reset is under way.
            if (state == PlayerState.Attached)
            {
                return;
            }
            raycaster.ClearLine();
            if (!isResetting)
            {
                animState = 2;
            }
            touching_ground = false;
        }

        private void FixedUpdate()
        {
            if (!GameController.Instance.IsGameRunning) {
                return;
            }
            if ((state == PlayerState.Attached) || isResetting)
            {
                return;
            }
            // Falling below y = -30 counts as a failed attempt.
            if (transform.position.y < -30f)
            {
                ResetPlayer();
                return;
            }
            CalculateCollision();
        }

        /// <summary>
        /// A failure hands control back to the level at once, which either restarts through
        /// LevelStart or ends the game. A success sets isResetting, which keeps FixedUpdate from
        /// checking collisions until the next LevelStart. It then tweens the ball onto lastCol, the
        /// Finish collider that CalculateCollision stored before calling here.
        /// </summary>
        private void ResetPlayer(bool failed = true)
        {
            physicsObject.Simulated = false;
            state = PlayerState.Attached;
            if (failed)
            {
                ((TorveDorController)GameController.Instance).CurrentLevel.FailedLevel();
                source.clip = failedClip;
                source.Play();

                animState = 0;
            }
            else
            {
                isResetting = true;
                ((TorveDorController)GameController.Instance).CurrentLevel.FinishedLevel();
                source.clip = successClip;
                source.Play();

                animState = 3;

                var tween = transform.DOMove(lastCol.transform.position + (Vector3)lastCol.offset, 0.5f);
                tween.SetEase(Ease.OutElastic);
                tween.OnComplete(PlayParticle);
                tween.Play();
            }
        }

        private void PlayParticle()
        {
            particle.transform.position = new Vector3(transform.position.x, transform.position.y, -10);
            particle.gameObject.SetActive(true);
            particle.Play();
            physicsObject.Simulated = false;
            StartCoroutine(DisableParticle());
        }

        private IEnumerator DisableParticle()
        {
            yield return new WaitForSeconds(1f);
            particle.gameObject.SetActive(false);
        }

        /// <summary>
        /// isResetting is set first, so CalculateCollision starts no second copy and FixedUpdate
        /// stops checking collisions. After waiting for the estimate to drop and a further 1.5 s,
        /// the attempt is counted as failed.
        /// </summary>
        private IEnumerator StartReset()
        {
            isResetting = true;
            yield return null;
            while (physicsObject.GetVelocityEstimate().y > endFreeze)
            {
                yield return null;
            }

            animState = 0;
            physicsObject.Simulated = false;
            yield return new WaitForSeconds(1.5f);

            ResetPlayer();
            isResetting = false;
        }

        private void CalculateCollision()
        {
            var col = Physics2D.OverlapCircle(transform.position, radius, layerMask);
            // Repeated overlap with the same collider is not a new hit; it only checks whether the
            // ball has settled below min_y with a low launch speed.
            if (col == lastCol && col != null)
            {
                if (col.transform.position.y < transform.position.y)
                {
                    touching_ground = true;
                }

                if (transform.position.y < min_y && physicsObject.GetVelocityMagnitude() < startFreeze)
                {
                    physicsObject.Simulated = false;
                    if (!isResetting)
                    {
                        StartCoroutine(StartReset());
                    }
                }

                return;
            }
            // Set before the null and Finish checks, so leaving a collider clears it, and
            // ResetPlayer(false) can read the Finish collider from it.
            lastCol = col;

            if (col == null)
                return;

            if (col.tag == "Finish")
            {
                ResetPlayer(false);
                return;
            }

            if (col.transform.position.y < transform.position.y)
            {
                touching_ground = true;
            }            

            lastCol = col;
            RaycastHit2D hit;
            // Aims at the collider's transform position plus its offset scaled by lossyScale, with
            // the offset's x sign flipped. It then casts up to 10 units toward that point to get a
            // surface normal.
            var world_offset = new Vector3(-col.offset.x, col.offset.y);
            var scale = col.transform.lossyScale;
            world_offset = new Vector3(world_offset.x * scale.x, world_offset.y * scale.y);
            Vector2 point_of_interest = (Vector2)(col.transform.position + world_offset);
            var dir = point_of_interest - (Vector2)transform.position;

            Debug.DrawLine(transform.position, transform.position + (Vector3)dir.normalized * 5, Color.blue, 10);

            hit = Physics2D.Raycast(transform.position, dir.normalized, 10f, layerMask);


            if (hit.collider == null)
            {
                Debug.LogError("Warning - found null collider at reflection.");
            }

            Vector2 vel = physicsObject.GetVelocityEstimate();

            var normal = hit.normal;
            Debug.DrawLine(transform.position, (Vector2)transform.position + hit.normal.normalized * 5f, Color.red, 10f);
            // A normal within 0.05 of vertical and pointing up is treated as a floor and sets
            // min_y.
            if (Mathf.Abs(hit.normal.x) <= 0.05f)
            {
                if (hit.normal.y > 0)
                {
                    min_y = col.transform.position.y + col.offset.y + col.bounds.size.y / 2 + circleCollider.radius * 95f;
                    Debug.Log("Found floor");
                }
            }

            // Example: motion (1,-1) striking a floor normal (0,1) reflects to about (0.71, 0.71).
            Vector2 refl = Vector2.Reflect(vel.normalized, normal.normalized);

            Debug.DrawLine(transform.position, (Vector2)transform.position + (refl.normalized * 3), Color.green, 10f);

            // Each bounce keeps hitVelocityScalar of the last launch speed, so 10 with a scalar of
            // 0.6 becomes 6. SetVelocity then starts a new arc from the current position.
            refl = refl.normalized * physicsObject.GetVelocityMagnitude() * hitVelocityScalar;

            physicsObject.SetVelocity(refl);

            source.clip = collisionClip;
            source.Play();
            transform.localScale = new Vector3(refl.x > 0 ? -initialXScale : initialXScale, initialXScale);
            animator.SetTrigger("bounce");
            // Running transform tweens are killed first, so punches from quick successive bounces
            // do not stack.
            transform.DOKill();
            transform.DOPunchScale(new Vector3(refl.x > 0 ? -0.1f : 0.1f, 0.1f), 0.6f, 5, 1f);

            pointsToDraw.Add(transform.position);

            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_Bounce, 1);
        }

        /// <summary>
        /// Shows bounce positions in the editor; the list is cleared on each launch.
        /// </summary>
        private void OnDrawGizmos()
        {
            if (pointsToDraw == null) { return; }
            foreach (var point in pointsToDraw)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(point, radius);
            }
        }
    }
}
