/*
 * Runs one round of the jet minigame on top of GameController. InitGame sets the jet's physics,
 * builds a chain of three recycled cloud borders and lays out a fixed row of random level
 * segments. While the round runs, Update pushes the jet right at a constant speed and FixedUpdate
 * adds upward impulses while the player holds. Tickets call RegisterCollision, which updates
 * score, coins, quests and a floating score label; any other collision type counts as a cloud hit.
 * Countdown flies the jet in from its take-off point. OnTimeUp grants the end-of-round quests,
 * then lands the jet before handing over to the base time-up handling. hasHitCloud and the gold
 * ticket counters are shared between these paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using TorvaRa;
using System;

namespace Callarix.JetGame
{
    public class JetGameController : GameController
    {
        /// <summary>
        /// Returns null if the registered GameController singleton is not a JetGameController,
        /// because of the as cast.
        /// </summary>
        public static JetGameController Instance
        {
            get { return Singleton<GameController>.Instance as JetGameController; }
        }

        [Header("Jet Game Required Assets")]
        [SerializeField] private Transform jetCharacter;
        [SerializeField] private Animator animator;
        [SerializeField] private Camera gameCamera;
        [SerializeField] private Transform standardCollisionEffect;

        [Header("Jet Game Settings")]
        [SerializeField] private bool enableTweaking;
        private Rigidbody2D jetRigidbody2D;
        /// <summary>
        /// Size of the upward impulse added on every physics step while input is held.
        /// </summary>
        [SerializeField] private float jetForce = 1;
        [SerializeField] private float jetLinearDrag = 3;
        /// <summary>
        /// Horizontal velocity forced onto the jet every frame while the round runs.
        /// </summary>
        [SerializeField] private float speed = 1;
        [SerializeField] private Transform jetTakeOffPosition;
        [SerializeField] private Transform jetInFlightPosition;
        [SerializeField] private Transform jetLandingPosition;
        [SerializeField] private float landingSpeed = 10;
        [SerializeField] private float takeOffSpeed = 10;

        [Header("Level Settings")]
        [SerializeField] private List<UnityEngine.Object> levelSegmentPrefabs;
        [SerializeField] private Transform segmentContainer;
        [SerializeField] private int numberOfSegmentsToLoad = 10;
        [SerializeField] private float segmentSpacing = 1.5f;
        /// <summary>
        /// X position of the first level segment; every later segment is placed to its right.
        /// </summary>
        private float segmentStartDistance = 15.48f;
        private List<Transform> levelSegments = new List<Transform>();

        [Header("Environment Settings")]
        [SerializeField] private Transform borderPrefab;
        [SerializeField] private Transform borderContainer;
        /// <summary>
        /// Borders are laid out from x = -15 in steps of 20.48, so the three start at -15, 5.48 and
        /// 25.96. A border is recycled once the jet is more than 24 units past its position.
        /// </summary>
        float borderSpawnOffset = -15;
        float borderWidth = 20.48f;
        float borderDespawnDistance = 24;
        private int cloudBorderCount = 3;
        /// <summary>
        /// Ordered left to right: index 0 is the next border to recycle and the last entry is the
        /// rightmost.
        /// </summary>
        private List<Transform> borderObjects;
        private Transform oldestBorder;

        [SerializeField] public ParticleSystem cloudParticle;
        [SerializeField] private GameObject giftCoin;

        [Header("Reward Settings")]
        [SerializeField] private int scoreCloud = -1;
        [SerializeField] private int scoreTicketRed = 1;
        [SerializeField] private int scoreTicketGold = 5;
        [SerializeField] private int CoinChanceOneIn = 1;

        [Header("Audio Settings")]
        [SerializeField] private AudioClip cloudCollision;
        [SerializeField] private AudioClip ticketCollision;

        private bool hasHitCloud = false;
        /// <summary>
        /// Counted from the Ticket components of loaded segments and compared with
        /// goldTicketsCollected in OnTimeUp for the all-golden-tickets quest.
        /// </summary>
        private int goldTicketsSpawned = 0;
        private int goldTicketsCollected = 0;

        protected override void InitGame()
        {
            Register();
            base.InitGame();
            // Must be fetched before InitialiseJetRigidbody2D and Update, which use it without a
            // null check.
            jetRigidbody2D = jetCharacter.GetComponent<Rigidbody2D>();
            InitialiseJetRigidbody2D();
            // LoadBorders creates the list that BorderUpdate reads every frame.
            LoadBorders();
            LoadLevelSegments();
        }

        protected override void StartGame()
        {
            base.StartGame();
            // Resets the per-round flags that RegisterCollision and OnTimeUp read. goldTicketsSpawned
            // is kept: InitGame counted it when laying out the segments.
            hasHitCloud = false;
            goldTicketsCollected = 0;
        }

        private void InitialiseJetRigidbody2D()
        {
            jetRigidbody2D.drag = jetLinearDrag;
        }

        protected override void Update()
        {
            base.Update();

            // Outside a running round, gravity is off and horizontal motion is cancelled while
            // vertical velocity is kept, so the jet hangs in place during countdown and landing.
            if (!IsGameRunning)
            {
                jetRigidbody2D.gravityScale = 0;
                jetRigidbody2D.velocity = new Vector2(0, jetRigidbody2D.velocity.y);
            }
            else
            {
                jetRigidbody2D.gravityScale = 1;

                // Horizontal velocity is overwritten each frame, so forward speed returns to speed
                // every frame regardless of collisions or drag.
                jetRigidbody2D.velocity = new Vector2(speed, jetRigidbody2D.velocity.y);

                // Zero vertical velocity counts as going up, so the climb animation shows while
                // the jet flies level.
                if (jetRigidbody2D.velocity.y >= 0)
                {
                    animator.SetBool("goingDown", false);
                    animator.SetBool("goingUp", true);
                }
                else
                {
                    animator.SetBool("goingUp", false);
                    animator.SetBool("goingDown", true);
                }
            }

            if (enableTweaking)
            {
                InitialiseJetRigidbody2D();
            }

            BorderUpdate();
            UpdateTimeLeft();
        }

        private void FixedUpdate()
        {
            if (!IsGameRunning)
                return;

            // The impulse is applied on every physics step while the left mouse button (which
            // Unity also reports for touches by default) or Space is held. Lift therefore builds
            // with hold time and is held back by the linear drag.
            if (Input.GetMouseButton(0) || Input.GetKey(KeyCode.Space))
            {
                jetRigidbody2D.AddForce(new Vector2(0, jetForce), ForceMode2D.Impulse);
            }
        }

        private void LoadBorders()
        {
            // Rebuilds the list from scratch; AddBorder places each new border relative to the
            // previous one.
            borderObjects = new List<Transform>();

            for (int i = 0; i < cloudBorderCount; i++)
            {
                AddBorder(Instantiate(borderPrefab, borderContainer));
            }
        }
        private void BorderUpdate()
        {
            if (borderObjects.Count > 0)
                oldestBorder = borderObjects[0];
            else
                return;

            // Example: the border at -15 is recycled once the jet passes x = 9, and it moves to
            // 25.96 + 20.48 = 46.44. Only one border is recycled per frame, and none while the
            // round is stopped.
            if (jetCharacter.position.x > oldestBorder.position.x + borderDespawnDistance)
            {
                if (!IsGameRunning)
                    return;
                oldestBorder.gameObject.SetActive(false);
                // Removed before AddBorder, so the rightmost remaining border, not this one,
                // becomes the anchor for its new position.
                borderObjects.Remove(oldestBorder);
                AddBorder(oldestBorder);
            }
        }
        /// <summary>
        /// Appending after placement keeps the list ordered left to right, which BorderUpdate
        /// relies on to treat index 0 as the leftmost border.
        /// </summary>
        private void AddBorder(Transform border)
        {
            //we want to reposition the border the the last border in the list in order and move right to its right

            if (borderObjects.Count > 0)
            {
                Transform lastBorder = borderObjects[borderObjects.Count - 1];
                border.position = lastBorder.position + new Vector3(borderWidth, 0, 0);
            }
            else
            {
                border.position = new Vector3(borderSpawnOffset, 0, 0);
            }

            border.gameObject.SetActive(true);
            borderObjects.Add(border);
        }

        private void LoadLevelSegments()
        {
            for (int i = 0; i < numberOfSegmentsToLoad; i++)
            {
                Transform newSegment = GetRandomSegment();

                if (levelSegments.Count > 0)
                {
                    Transform lastSegment = levelSegments[levelSegments.Count - 1];
                    // Each gap is the previous segment's Tile width times segmentSpacing. For
                    // example, a width of 4 with spacing 1.5 puts the next segment 6 units to the
                    // right.
                    float segmentWidth = lastSegment.GetComponent<Tile>().GetWidth() != 0 ? lastSegment.GetComponent<Tile>().GetWidth() : 0;
                    segmentWidth *= segmentSpacing;

                    newSegment.position = lastSegment.position + new Vector3(segmentWidth, 0, 0);
                }
                else
                {
                    newSegment.position = new Vector3(segmentStartDistance, 0, 0);
                }

                // Gold tickets are counted as each segment is placed, including tickets that
                // GetRandomSegment added as children.
                var tickets = newSegment.GetComponentsInChildren<Ticket>();
                foreach (var ticket in tickets)
                {
                    if (ticket.CollisionType() == Obstacle.JetCollisionType.TicketGold)
                        goldTicketsSpawned += 1;
                }


                levelSegments.Add(newSegment);
            }
        }

        private void UpdateSegments()
        {
        }

        /// <summary>
        /// Returns null when levelSegmentPrefabs is empty.
        /// </summary>
        private Transform GetRandomSegment()
        {
            Transform instantiatedSegment = null;

            if (levelSegmentPrefabs.Count > 0)
            {
                // The int overload of Random.Range excludes the max, so every prefab index from 0
                // to Count - 1 can be chosen.
                int prefabIndex = UnityEngine.Random.Range(0, levelSegmentPrefabs.Count);
                GameObject seg = levelSegmentPrefabs[prefabIndex] as GameObject;
                GameObject obj = Instantiate(seg, segmentContainer);
                instantiatedSegment = obj.transform;

                CustomTile levelSeg = instantiatedSegment.GetComponent<CustomTile>();
                // The size and child layout come from the prefab's CustomTile, found even among
                // inactive children, and are copied onto the new instance.
                CustomTile seg1 = seg.GetComponentInChildren<CustomTile>(true);
                levelSeg.SetSize(seg1);

                if (seg1.children.Count > 0)
                {
                    for (int i = 0; i < seg1.children.Count; i++)
                    {
                        Transform t = null;
                        // Each recorded child is instantiated under the new segment at its stored
                        // local position, so the contents move with the segment wherever it is
                        // placed.
                        t = Instantiate(seg1.children[i].prefabParent, instantiatedSegment) as Transform;
                        t.localPosition = seg1.children[i].position;
                    }
                }
            }
            else
            {
                Debug.Log("no level segments to load");
            }

            return instantiatedSegment;
        }

        /// <summary>
        /// Called from Ticket.CollisionActions. TicketRed and TicketGold are rewards; every other
        /// collision type is handled as a cloud hit.
        /// </summary>
        public void RegisterCollision(Obstacle.JetCollisionType collisionType)
        {
            Transform prefab = null;
            int scoreChange = 0;

            if (collisionType == Obstacle.JetCollisionType.TicketGold ||
                 collisionType == Obstacle.JetCollisionType.TicketRed)
            {
                // Random.Range(0, 100) yields 0 to 99, so coinSpawnChance acts as a percentage: a
                // value of 25 spawns a coin on about one ticket in four. The coin's parent is
                // moved to the jet so the coin appears where the ticket was collected.
                if (CoinSpawnAllowed && UnityEngine.Random.Range(0, 100) < coinSpawnChance)
                {
                    giftCoin.transform.parent.position = jetCharacter.transform.position;
                    giftCoin.SetActive(true);
                    coinsSpawned++;
                }

                if (collisionType == Obstacle.JetCollisionType.TicketRed)
                {
                    QuestController.Instance.AddProgress(ObjectiveType.JetGame_Ticket, Scenes.JetGame, 1);
                }
                else
                {
                    QuestController.Instance.AddProgress(ObjectiveType.JetGame_GoldTicket, Scenes.JetGame, 1);
                    goldTicketsCollected += 1;
                }


                // The no-cloud score quest receives ticket points only until the first cloud hit
                // of the round.
                if (!hasHitCloud)
                {
                    QuestController.Instance.AddProgress(ObjectiveType.JetGame_ScoreNoHitCloud, Scenes.JetGame, (collisionType == Obstacle.JetCollisionType.TicketRed ? scoreTicketRed : scoreTicketGold));
                }
                animator.SetTrigger(collisionType == Obstacle.JetCollisionType.TicketRed ? "ticketCollect" : "goldTicketCollect");
                scoreChange = collisionType == Obstacle.JetCollisionType.TicketRed ? scoreTicketRed : scoreTicketGold;
                MKAudioManager.Play(ticketCollision);
            }
            else
            {
                // Once set, this stays true until StartGame, which blocks both no-cloud quests.
                hasHitCloud = true;
                animator.SetTrigger("crash");
                scoreChange = scoreCloud;
                MKAudioManager.Play(cloudCollision);
            }

            // AddScore clamps the total at zero, so a cloud hit at score 0 leaves the total at 0
            // while the label still shows -1.
            AddScore(scoreChange);
            SetScore(score);

            prefab = (standardCollisionEffect != null ? standardCollisionEffect : null);

            if (prefab != null)
            {
                // The label shows the change, not the total. With the default settings, a gold
                // ticket shows +5 in yellow, a red one +1 in green and a cloud -1 in red.
                CreateEffectInUI(prefab, jetCharacter.transform.position, (scoreChange > 0 ? "+" + scoreChange.ToString() : scoreChange.ToString()), scoreChange >= scoreTicketGold ? Color.yellow : (scoreChange > 0 ? Color.green : Color.red));
            }
        }

        private void AddScore(int scoreChange)
        {
            score += scoreChange;

            if (score < 0)
                score = 0;
        }

        /// <summary>
        /// Spawns the prefab into the in-game UI at the world point's screen position. It then
        /// moves the effect 210 local units up with a bouncing ease over one second and fades any
        /// Image on it, both on unscaled time.
        /// </summary>
        protected void CreateEffectInUI(Transform effectPrefab, Vector3 worldPos, string text, Color colour)
        {
            Transform e = Instantiate(effectPrefab);
            UI_InGameEffects.Instance.AddChild(e, gameCamera.WorldToScreenPoint(worldPos));
            var txtMesh = e.GetComponent<TextMeshProUGUI>();
            txtMesh.text = text;
            txtMesh.color = colour;

            Hashtable moveUp = new Hashtable();
            moveUp.Add("position", e.localPosition + new Vector3(0, 210, 0));
            moveUp.Add("islocal", true);
            moveUp.Add("time", 1);
            moveUp.Add("ignoretimescale", true);
            moveUp.Add("easetype", iTween.EaseType.easeOutBounce);
            iTween.MoveTo(e.gameObject, moveUp);

            Image img = e.GetComponent<Image>();
            if (img != null)
                img.CrossFadeAlpha(0, 1, true);

            // Destroyed after 1.1 seconds, just after the one-second tween and fade end.
            StartCoroutine(DestroyEffect(e.gameObject));
        }

        private IEnumerator DestroyEffect(GameObject effect)
        {
            yield return new WaitForSeconds(1.1f);
            Destroy(effect);
        }

        /// <summary>
        /// Disables camera following so the take-off path is not tracked, starts the take-off in
        /// parallel, and returns the base countdown enumerator unchanged for the caller to run.
        /// </summary>
        protected override IEnumerator Countdown()
        {
            gameCamera.GetComponent<FollowTarget>().enabled = false;
            StartCoroutine(TakeOff());
            return base.Countdown();
        }

        private IEnumerator TakeOff()
        {
            jetCharacter.transform.position = jetTakeOffPosition.position;
            // Stops early if the round starts before the jet reaches its flight position. Unscaled
            // time keeps the jet moving even when the time scale is zero. Camera following is
            // re-enabled either way.
            while (jetCharacter.transform.position != jetInFlightPosition.position && !IsGameRunning)
            {
                jetCharacter.transform.position = Vector3.MoveTowards(jetCharacter.transform.position, jetInFlightPosition.position, takeOffSpeed * Time.unscaledDeltaTime);
                yield return null;
            }
            gameCamera.GetComponent<FollowTarget>().enabled = true;
        }

        /// <summary>
        /// Stops the round first, so Update zeroes gravity and forward velocity and FixedUpdate
        /// ignores input, then glides the jet to the landing point with the camera detached. The
        /// base time-up handling runs only after the jet arrives. MoveTowards lands exactly on the
        /// target, so the loop ends.
        /// </summary>
        private IEnumerator Land()
        {
            gameRunning = false;
            gameCamera.GetComponent<FollowTarget>().enabled = false;

            while (jetCharacter.transform.position != jetLandingPosition.position)
            {
                yield return null;
                jetCharacter.transform.position = Vector3.MoveTowards(jetCharacter.transform.position, jetLandingPosition.position, landingSpeed * Time.unscaledDeltaTime);
            }
            base.OnTimeUp();
        }

        protected override void OnTimeUp()
        {
            // Both quest checks run before landing, so they use the counters as they stand when
            // time runs out.
            if (goldTicketsCollected == goldTicketsSpawned)
                QuestController.Instance.AddProgress(ObjectiveType.JetGame_AllGoldenTickets, Scenes.JetGame, 1);

            if (!hasHitCloud)
                QuestController.Instance.AddProgress(ObjectiveType.JetGame_NoHitCloud, Scenes.JetGame, 1);

            StartCoroutine(Land());
        }
    }
}
