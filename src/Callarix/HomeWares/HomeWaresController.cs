/*
 * Runs one round of a sorting game: it gives each exit door a random character type, fills a pool
 * of inactive characters, spawns them on timers, and lets touches drag them to doors, where a
 * matching type scores. Init must run before StartGame, because the pool's mix of types depends on
 * the types Init gives the exits. Characters move between two lists: getObralio takes them from
 * the front of _obralioList, SpawnObralio adds them to _obralioReleasedList, and Update returns
 * them to the pool once their mover reports its target reached. _isInitialised gates Update and
 * the spawn loop, and DeInit clears it before dropping, moving off and destroying every character.
 */
using System.Collections;
using UnityEngine;
using TorvaRa;

namespace Callarix.HomeWares
{
    public class HomeWaresController : GameController
    {

        [Header("Game Variables")]
        int time;

        /// <summary>
        /// Seconds between top spawn attempts in StartSpawning, and the step used to pre-fill the
        /// corridor at round start.
        /// </summary>
        [SerializeField]
        float respawnTime;
        /// <summary>
        /// Total walking time spread over the first burst of spawns, so the round opens with
        /// characters already along the path.
        /// </summary>
        [SerializeField]
        float advanceTime;
        /// <summary>
        /// Top spawn points, used in turn through spawnTopCount; walkToPositions supplies the first
        /// waypoint for each one.
        /// </summary>
        [SerializeField]
        Transform[] spawnPositions;
        [SerializeField]
        Transform[] walkToPositions;
        /// <summary>
        /// Bottom spawn points, used in turn through spawnBottomCount.
        /// </summary>
        [SerializeField]
        Transform[] spawnBottomPositions;
        /// <summary>
        /// Passed to every mover's Init; destZPosition is also the lower z bound of the
        /// blocked-path check in Update.
        /// </summary>
        [SerializeField]
        Range destXRange;
        [SerializeField]
        float destZPosition;
        /// <summary>
        /// Random x jitter for top spawns; the same offset is added to the waypoint so each
        /// character walks straight ahead.
        /// </summary>
        [SerializeField]
        float randomSpawnMaxXOffset;
        /// <summary>
        /// spawnCount rises on every attempt, including refused ones, while the top and bottom
        /// counters rise only on success, so a blocked spawn point is tried again next time.
        /// </summary>
        int spawnCount = 0;
        int spawnTopCount = 0;
        int spawnBottomCount = 0;
        /// <summary>
        /// Pool copies per exit type and for the no-exit type, so the pool holds (exits.Length + 1)
        /// * instancesPerObralio characters.
        /// </summary>
        [SerializeField]
        int instancesPerObralio;

        [SerializeField]
        [Header("Spawn Bottom")]
        float checkBottomInterval;

        /// <summary>
        /// Countdown to the next bottom-spawn check; Update lowers it each frame.
        /// </summary>
        float _timeTillCheckBottom;
        [SerializeField]
        float checkForSpawnBottomZ;
        /// <summary>
        /// While fewer characters than this are released, bottom spawns ignore a blocked path.
        /// </summary>
        [SerializeField]
        int minCallarixReleasedToSpawnBottom;
        /// <summary>
        /// Copied into each bottom-spawned mover's moveForwardIn.
        /// </summary>
        [SerializeField]
        float bottomCallarixTurnAroundIn;

        [SerializeField]
        [Header("Entities")]
        Transform basePrefab;
        /// <summary>
        /// Indexed by character type; doorPrefabs uses the same indices.
        /// </summary>
        [SerializeField]
        Transform[] obralioPrefabs;
        [SerializeField]
        ExitDoor[] exits;
        /// <summary>
        /// The shuffled type left over after each exit took one, so no door is built for it.
        /// </summary>
        int _noExitObralioType;
        [SerializeField]
        Transform[] doorPrefabs;
        /// <summary>
        /// Disabled in DeInit along with closing both sliding doors.
        /// </summary>
        [SerializeField]
        ObralioHitDoorOpener _doorOpener;
        [SerializeField]
        Animator _slidingDoorLeftAnimator;
        [SerializeField]
        Animator _slidingDoorRightAnimator;

        /// <summary>
        /// Raised only by OnHitExit when a character's group matches the exit it reached.
        /// </summary>
        int _score;

        float _currentTime;

        bool _canSpawnCoins;
        /// <summary>
        /// Spawns since the last coin. Once it reaches 10, the coin roll is forced (see
        /// SpawnObralio).
        /// </summary>
        int _coinSpawnSince;

        /// <summary>
        /// Inactive pool; getObralio takes from the front and ReturnObralioToPool appends, so
        /// characters cycle in order.
        /// </summary>
        System.Collections.Generic.List<Obralio> _obralioList;
        /// <summary>
        /// Active characters, whether walking, held or heading to an exit.
        /// </summary>
        System.Collections.Generic.List<Obralio> _obralioReleasedList;

        /// <summary>
        /// The single coin character, created apart from the pool and reused each time it is
        /// spawned.
        /// </summary>
        Obralio _obralioCoin;

        bool _isInitialised;
        bool _timerHasStarted = false;

        [SerializeField]
        [Header("Movement Speeds")]
        float slowMovementSpeed;
        [SerializeField]
        float mediumMovementSpeed;
        [SerializeField]
        float fastMovementSpeed;
        [SerializeField]
        float moveToStartSpeed;

        /// <summary>
        /// Maps finger id to the ObralioDragger it holds. A key with a null value keeps that finger
        /// claimed until it lifts, so it cannot grab another character mid-gesture.
        /// </summary>
        System.Collections.Hashtable _fingerIdToObralio;

        /// <summary>
        /// Bit mask from LayerMask.GetMask, limiting the spawn-ahead raycast to characters.
        /// </summary>
        int _obralioLayer;

        [Header("Sound Effects")]
        [SerializeField]
        AudioClip _wrongDoorSfx;
        [SerializeField]
        AudioClip _rightDoorSfx;

        bool _hasPlayedTimeRunningOutSfx = false;
        bool _hasPlayedTimeUpSfx = false;

        // Coin Spawning
        int _coinsSpawned = 0;
        /// <summary>
        /// Coin budget for the round from GetCoinsToSpawn; _coinsSpawned counts toward it.
        /// </summary>
        int _coinsToSpawn = 0;

        #region UNITY

        /// <summary>
        /// Sets the camera field of view from the screen shape, builds the round, and starts it now
        /// unless a tutorial is showing.
        /// </summary>
        void Start()
        {
            QualitySettings.vSyncCount = 1;
            // A ratio matches when it lies within 0.1 of a listed one; any other ratio keeps the
            // camera's current field of view.
            float epsilon = 0.1f;

            float aspectRatio = (float)Screen.width / (float)Screen.height;

            // The windows overlap, so the order of the checks decides: 1.55 is within 0.1 of both
            // 1.5 and 1.6 and gets the 3:2 value of 64.
            if (Mathf.Abs(aspectRatio - 1.7777778f) < epsilon)
            {
                // 16:9
                Camera.main.fieldOfView = 56f;

            }
            else if (Mathf.Abs(aspectRatio - 1.5f) < epsilon)
            {
                // 3:2
                Camera.main.fieldOfView = 64f;

            }
            else if (Mathf.Abs(aspectRatio - 1.3333334f) < epsilon)
            {
                // 4:3
                Camera.main.fieldOfView = 68;

            }
            else if (Mathf.Abs(aspectRatio - 1.6f) < epsilon)
            {
                // 16:10
                Camera.main.fieldOfView = 60f;
            }

            _obralioLayer = LayerMask.GetMask("Obralio");

            Init();

            // During a tutorial the round waits for FinishedTutorial.
            if (!IsInTutorial())
            {
                StartGame();
            }
        }

        /// <summary>
        /// Starts the round only after the base tutorial handling has run.
        /// </summary>
        protected override void FinishedTutorial()
        {
            base.FinishedTutorial();
            StartGame();
        }


        #endregion

        /// <summary>
        /// Resets round state, assigns a random character type to each exit door, and builds the
        /// pool. Requires more obralioPrefabs than exits, because the entry after the exits becomes
        /// the no-exit type. doorPrefabs must be indexed the same way as obralioPrefabs.
        /// </summary>
        public void Init()
        {
            _hasPlayedTimeRunningOutSfx = false;
            _hasPlayedTimeUpSfx = false;

            spawnCount = 0;
            spawnTopCount = 0;
            spawnBottomCount = 0;

            _currentTime = time;
            _timerHasStarted = false;
            _score = 0;

            _timeTillCheckBottom = checkBottomInterval;

            _fingerIdToObralio = new System.Collections.Hashtable();

            // The entries start as 0..n-1, since i % Length is i for every i below Length.
            int[] rooms = new int[obralioPrefabs.Length];

            for (int i = 0; i < rooms.Length; i++)
            {
                rooms[i] = i % obralioPrefabs.Length;
            }

            // Runs 2n random swaps; a swap may pick the same index twice and change nothing.
            for (int i = 0; i < rooms.Length * 2; i++)
            {
                int index1 = Random.Range(0, rooms.Length);
                int index2 = Random.Range(0, rooms.Length);
                int temp = rooms[index1];

                rooms[index1] = rooms[index2];
                rooms[index2] = temp;
            }

            // Each exit gets the door prefab of its assigned type, parented to the exit at zero
            // local position and rotation.
            for (int i = 0; i < exits.Length; i++)
            {
                int obralioType = rooms[i];
                Transform prefab = doorPrefabs[obralioType];
                Transform door = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
                door.name = "Door";
                door.SetParent(exits[i].transform);
                door.transform.localPosition = Vector3.zero;
                door.transform.localRotation = Quaternion.identity;
                exits[i].Init(rooms[i]);
            }

            // Reads the index just past the last exit. This is out of range unless
            // obralioPrefabs.Length > exits.Length.
            _noExitObralioType = rooms[exits.Length];

            // Comes last because CreateObralioPool reads each exit's group and the
            // _noExitObralioType set just above.
            CreateObralioPool(instancesPerObralio);
        }

        /// <summary>
        /// Schedules four steps from Timing.InitialDelay: the countdown and spawning at the delay,
        /// and the timer 3 s later; touch handling and bottom spawns wait for the timer.
        /// </summary>
        protected override void StartGame()
        {
            base.StartGame();
            StartCoroutine(TurnTutorialOnIn(TutorialProperties.TimeToWaitForTutorials + Timing.InitialDelay));
            StartCoroutine(StartGameIn(Timing.InitialDelay));
            StartCoroutine(StartSpawning(Timing.InitialDelay));
            StartCoroutine(StartTimerIn(Timing.InitialDelay + 3f));
        }

        /// <summary>
        /// Ends the round: stops spawning and Update at once, releases held characters, waits
        /// endDelay, sends everyone off screen, then destroys all characters.
        /// </summary>
        public IEnumerator DeInit(float endDelay)
        {
            _isInitialised = false;

            // Drop returns each character to physics and caps its throw speed before the forced
            // move.
            for (int i = 0; i < _obralioReleasedList.Count; i++)
            {
                _obralioReleasedList[i].dragger.Drop();
            }

            yield return new WaitForSeconds(endDelay);

            for (int i = 0; i < _obralioReleasedList.Count; i++)
            {
                Obralio obralio = _obralioReleasedList[i];
                Vector3 moveTo = Vector3.zero;

                // Three bands by z: at or past CorridorXCutoff the character moves further by
                // TopBottomMoveBy; at or below MoveToBottomCutoff it moves back by that amount;
                // between them its position is mapped into the hide area.
                if (obralio.transform.position.z >= EndGameMovement.CorridorXCutoff)
                {
                    moveTo = obralio.transform.position;
                    moveTo.z += EndGameMovement.TopBottomMoveBy;
                }
                else if (obralio.transform.position.z <= EndGameMovement.MoveToBottomCutoff)
                {
                    moveTo = obralio.transform.position;
                    moveTo.z -= EndGameMovement.TopBottomMoveBy;
                }
                else
                {
                    moveTo = obralio.transform.position;

                    // Linear map from shop to hide area: a character halfway across the shop in x,
                    // and a quarter of the way from MoveToBottomCutoff to CorridorXCutoff, lands
                    // at HideAreaStartX plus half the hide width and HideAreaStartZ plus a quarter
                    // of its depth.
                    float percentX = (obralio.transform.position.x - EndGameMovement.ShopHalfStartX) / (EndGameMovement.ShopHalfEndX - EndGameMovement.ShopHalfStartX);
                    float percentZ = (obralio.transform.position.z - EndGameMovement.MoveToBottomCutoff) / (EndGameMovement.CorridorXCutoff - EndGameMovement.MoveToBottomCutoff);

                    moveTo.x = (percentX * (EndGameMovement.HideAreaEndX - EndGameMovement.HideAreaStartX)) + EndGameMovement.HideAreaStartX;
                    moveTo.z = (percentZ * (EndGameMovement.HideAreaEndZ - EndGameMovement.HideAreaStartZ)) + EndGameMovement.HideAreaStartZ;
                }

                _obralioReleasedList[i].mover.ForceMoveToBottom(moveTo, EndGameMovement.Velocity);
            }

            _doorOpener.enabled = false;
            _slidingDoorLeftAnimator.SetTrigger("Close");
            _slidingDoorRightAnimator.SetTrigger("Close");

            // After this wait both lists are emptied and set to null, so Init has to run again
            // before another round.
            yield return new WaitForSeconds(EndGameMovement.ClearPoolIn);

            for (int i = _obralioList.Count - 1; i >= 0; i--)
            {
                Obralio obralio = _obralioList[i];
                _obralioList.RemoveAt(i);
                Destroy(obralio.gameObject);
            }

            _obralioList = null;

            for (int i = _obralioReleasedList.Count - 1; i >= 0; i--)
            {
                Obralio obralio = _obralioReleasedList[i];
                _obralioReleasedList.RemoveAt(i);
                Destroy(obralio.gameObject);
            }

            _obralioReleasedList = null;
        }

        private IEnumerator StartGameIn(float delay)
        {
            yield return new WaitForSeconds(delay);
            HomeWaresUI.Instance.ShowCountDown();
        }

        /// <summary>
        /// Opens coin spawning, enables Update, pre-fills the corridor, then keeps trying a top
        /// spawn every respawnTime until DeInit.
        /// </summary>
        private IEnumerator StartSpawning(float delay)
        {
            yield return new WaitForSeconds(delay);
            _canSpawnCoins = true;
            _coinsSpawned = 0;
            _coinsToSpawn = GetCoinsToSpawn();
            _isInitialised = true;

            int callarixToAdvance = Mathf.FloorToInt(advanceTime / respawnTime);
            // Each early spawn is advanced by the walking time left. With advanceTime 5 and
            // respawnTime 2, spawns are advanced by 5, 3 and 1 s, and timeToAdvance ends at -1.
            float timeToAdvance = advanceTime;
            while (timeToAdvance > 0)
            {
                Obralio obralio = SpawnObralio();

                if (obralio != null)
                {
                    obralio.mover.AdvanceMover(timeToAdvance);
                }

                timeToAdvance -= respawnTime;
            }

            // Waits off the overshoot (1 s in that example) so the first regular spawn keeps the
            // respawnTime spacing.
            yield return new WaitForSeconds(-1f * timeToAdvance);

            while (_isInitialised)
            {
                Obralio obralio = SpawnObralio();
                yield return new WaitForSeconds(respawnTime);
            }
        }

        /// <summary>
        /// Setting the flag lets Update handle touches and bottom spawns; the music then plays in a
        /// loop.
        /// </summary>
        private IEnumerator StartTimerIn(float time)
        {
            yield return new WaitForSeconds(time);
            _timerHasStarted = true;

            MKAudioManager.Play(backgroundMusic, true);
        }

        private IEnumerator TurnTutorialOnIn(float time)
        {
            yield return new WaitForSeconds(time);

            foreach (Obralio obralio in _obralioList)
            {
                if (obralio.dragger.HasBeenGrabbed())
                {
                    yield break;
                }
            }

            foreach (Obralio obralio in _obralioReleasedList)
            {
                if (obralio.dragger.HasBeenGrabbed())
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Activates one character at a top or bottom spawn point and sets it moving; it returns
        /// null when a top spot is blocked or the pool is empty, and then leaves the rotation
        /// counters unchanged.
        /// </summary>
        private Obralio SpawnObralio(bool spawnTop = true)
        {
            spawnCount++;
            float xOffset = Random.Range(-randomSpawnMaxXOffset, randomSpawnMaxXOffset);

            // Calculate Spawn Pos
            Vector3 spawnPos = Vector3.zero;

            if (spawnTop)
            {
                spawnPos = spawnPositions[spawnTopCount % (spawnPositions.Length)].position + new Vector3(xOffset, 0f, 0f);
            }
            else
            {
                spawnPos = spawnBottomPositions[spawnBottomCount % (spawnBottomPositions.Length)].position;
            }

            // Do not spawn if there are callarix ahead of us
            if (spawnTop)
            {
                // Counts the raycast with RaycastController before casting.
                RaycastController.Instance.RegisterRaycast();

                // Casts toward -z for SpawnCheckAhead against characters only; a hit means the
                // last one has not yet cleared the spawn point.
                if (Physics.Raycast(spawnPos, new Vector3(0f, 0f, -1f), ObralioMovement.SpawnCheckAhead, _obralioLayer))
                {
                    return null;
                }
            }

            // Counts every attempt that passes the block check, whether or not a coin comes out.
            _coinSpawnSince++;

            Obralio obralio = null;

            // Spawn Coin chance
            int random = Random.Range(0, 5);

            if (random == 0 || _coinSpawnSince >= 10)
            {
                // A coin is used only when none is out, coins are open, budget remains and
                // CoinSpawnAllowed holds; otherwise a regular character spawns, and
                // _coinSpawnSince keeps counting, so later attempts keep trying for a coin.
                if (!_obralioCoin.gameObject.activeSelf && _canSpawnCoins)
                {
                    if (_coinsSpawned < _coinsToSpawn && CoinSpawnAllowed)
                    {
                        _coinsSpawned++;
                        _coinSpawnSince = 0;
                        obralio = _obralioCoin;
                        obralio.gameObject.SetActive(true);
                    }
                    else
                    {
                        obralio = getObralio();
                    }
                }
                else
                {
                    obralio = getObralio();
                }
            }
            else
            {
                obralio = getObralio();
            }

            if (obralio == null)
            {
                Debug.LogWarning("Obralio Pool Limit Reached");
                return null;
            }

            // Top spawns walk forward; bottom spawns start walking the other way.
            obralio.mover.isMovingForward = spawnTop;
            Vector3 targetPos = Vector3.zero;
            float speed = 0f;

            // Top spawns walk to their waypoint at moveToStartSpeed with dragging off, while
            // bottom spawns head for a random target at their own speed and can be dragged at
            // once.
            if (spawnTop)
            {
                targetPos = walkToPositions[spawnTopCount % (spawnPositions.Length)].position + new Vector3(xOffset, 0f, 0f);
                speed = moveToStartSpeed;

                obralio.dragger.isDragEnabled = false;
                spawnTopCount++;
            }
            else
            {
                targetPos = obralio.mover.GetRandomPosition(ObralioMover.BiasSide.None);
                speed = obralio.mover.GetTargetMoveSpeed();

                obralio.dragger.isDragEnabled = true;
                spawnBottomCount++;
            }

            // PrepareForStart places the character before any movement command is given.
            obralio.mover.PrepareForStart(spawnPos);

            if (spawnTop)
            {
                obralio.mover.MoveDirectlyToWaypoint(targetPos, speed);
            }
            else
            {
                // Turns bottom spawns 180° about the vertical axis.
                obralio.transform.RotateAround(obralio.transform.position, Vector3.up, 180f);
                obralio.mover.MoveToTarget();
            }
            // Marks the dragger as grounded, so collisions treat this character as on land.
            obralio.dragger.OnLand();

            _obralioReleasedList.Add(obralio);

            return obralio;
        }

        /// <summary>
        /// Runs the base update, then, while a round is live, handles touches and timed bottom
        /// spawns once the timer starts, and pools any character that has arrived.
        /// </summary>
        protected override void Update()
        {
            base.Update();


            if (!_isInitialised)
            {
                return;
            }

            if (_timerHasStarted)
            {
                HandleTouch();

                // Adding the interval back, instead of resetting, keeps the average rate: with
                // interval 2 and an overshoot to -0.1, the next check comes 1.9 s later.
                _timeTillCheckBottom -= Time.deltaTime;
                if (_timeTillCheckBottom <= 0f)
                {
                    _timeTillCheckBottom += checkBottomInterval;

                    bool isPathBlocked = false;

                    // The path counts as blocked if any released character's z lies between
                    // destZPosition and checkForSpawnBottomZ inclusive; the loop stops at the
                    // first one found.
                    for (int i = 0; i < _obralioReleasedList.Count && !isPathBlocked; i++)
                    {
                        Vector3 pos = _obralioReleasedList[i].transform.position;
                        isPathBlocked |= pos.z <= checkForSpawnBottomZ && pos.z >= destZPosition;
                    }

                    // Bottom spawns go ahead if the path is clear, or regardless while fewer than
                    // minCallarixReleasedToSpawnBottom characters are out.
                    if (!isPathBlocked || minCallarixReleasedToSpawnBottom > _obralioReleasedList.Count)
                    {
                        Obralio obralio = SpawnObralio(false);
                        if (obralio != null)
                        {
                            obralio.mover.moveForwardIn = bottomCallarixTurnAroundIn;
                        }
                    }
                }
            }

            // Arrived characters are deactivated; regular ones go back to the end of the pool, and
            // the coin is only deactivated.
            if (_obralioReleasedList != null && _obralioReleasedList.Count > 0)
            {
                for (int i = 0; i < _obralioReleasedList.Count; i++)
                {
                    if (_obralioReleasedList[i].mover.HasReachedTarget())
                    {
                        Obralio obralio = _obralioReleasedList[i];
                        _obralioReleasedList.RemoveAt(i);
                        ReturnObralioToPool(obralio);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each finger to at most one dragger; a finger first claims a character on a
        /// non-release touch that hits its dragger collider, and keeps the claim until lifted.
        /// </summary>
        private void HandleTouch()
        {
            foreach (Touch touch in Input.touches)
            {
                // A finger held still sends no update, so the held character stays at its last
                // clamped target.
                if (touch.phase == TouchPhase.Stationary)
                {
                    continue;
                }

                var isCurrentTouch = _fingerIdToObralio.ContainsKey(touch.fingerId);

                // The drag point is where the touch ray meets the ground plane y = 0; the collider
                // raycast is used only to pick up a new character.
                var plane = new Plane(Vector3.up, Vector3.zero);
                var touchRay = Camera.main.ScreenPointToRay(touch.position);
                var touchPos = Vector3.zero;

                RaycastHit hit;
                var didHit = Physics.Raycast(touchRay, out hit);
                RaycastController.Instance.RegisterRaycast();

                bool hitPlane = false;
                float enterDistance = 0f;

                hitPlane = plane.Raycast(touchRay, out enterDistance);

                RaycastController.Instance.RegisterRaycast();
                touchPos = touchRay.GetPoint(enterDistance);

                // Dragging past TopDragLimitZ ends the drag, and the finger stays claimed with a
                // null value until it lifts.
                var isAtTopLimit = touchPos.z > ObralioMovement.TopDragLimitZ;
                var isReleasingTouch = (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);

                if (isCurrentTouch)
                {
                    var draggable = _fingerIdToObralio[touch.fingerId] as ObralioDragger;
                    if (draggable != null)
                    {
                        draggable.OnTouchMove(touchPos);

                        // Once the character is heading to an exit, the finger keeps its key but
                        // holds nothing; OnTouchEnd is then ignored by the dragger.
                        if (draggable.obralio.mover.IsMovingToExit())
                        {
                            _fingerIdToObralio[touch.fingerId] = null;
                        }

                        if (isReleasingTouch || isAtTopLimit)
                        {
                            draggable.OnTouchEnd();
                        }
                    }

                    if (isAtTopLimit)
                    {
                        _fingerIdToObralio[touch.fingerId] = null;
                    }

                    if (isReleasingTouch)
                    {
                        _fingerIdToObralio.Remove(touch.fingerId);
                    }
                }
                else if (didHit && !isReleasingTouch)
                {
                    var newDraggable = hit.collider.gameObject.GetComponent<ObralioDragger>();

                    // Skips hits without a dragger, characters not yet draggable, and characters
                    // another finger already holds.
                    if (newDraggable == null || !newDraggable.isDragEnabled || _fingerIdToObralio.ContainsValue(newDraggable))
                    {
                        continue;
                    }

                    _fingerIdToObralio.Add(touch.fingerId, newDraggable);
                    newDraggable.OnTouchStart(touchPos);
                }
            }
        }

        /// <summary>
        /// Builds a palette of instancesPerPrefab entries per exit group plus the same number of
        /// the no-exit type: 3 exits and 4 per type give 16 entries, 4 of them no-exit. The palette
        /// is shuffled so the spawn order is random, then one character is created per entry.
        /// </summary>
        private void CreateObralioPool(int instancesPerPrefab)
        {
            _obralioList = new System.Collections.Generic.List<Obralio>();
            _obralioReleasedList = new System.Collections.Generic.List<Obralio>();

            float[] moveSpeeds = new float[]
            {
                slowMovementSpeed,
                mediumMovementSpeed,
                fastMovementSpeed
            };

            int paletteEntries = (exits.Length + 1) * instancesPerPrefab;
            int[] obralioTypes = new int[paletteEntries];

            for (int i = 0; i < exits.Length; i++)
            {
                for (int j = 0; j < instancesPerPrefab; j++)
                {
                    obralioTypes[i * instancesPerPrefab + j] = exits[i].group;
                }
            }

            for (int j = 0; j < instancesPerPrefab; j++)
            {
                obralioTypes[exits.Length * instancesPerPrefab + j] = _noExitObralioType;
            }

            // Shuffle palette
            for (int i = 0; i < obralioTypes.Length * 2; i++)
            {
                int index1 = Random.Range(0, obralioTypes.Length);
                int index2 = Random.Range(0, obralioTypes.Length);

                int temp = obralioTypes[index1];
                obralioTypes[index1] = obralioTypes[index2];
                obralioTypes[index2] = temp;
            }

            for (int i = 0; i < paletteEntries; i++)
            {
                int obralioType = obralioTypes[i];
                Transform prefab = obralioPrefabs[obralioType];
                Obralio obralio = CreateObralio(prefab, obralioType, moveSpeeds);
                _obralioList.Add(obralio);
            }

            // The coin gets group -1 and only the slow speed, so its random speed index is always
            // 0.
            _obralioCoin = CreateObralio(coinPrefab.transform, -1, new float[] { moveSpeeds[0] });
            _obralioCoin.IsCoin = true;
        }

        /// <summary>
        /// Combines the shared base prefab, which holds the Obralio component, with a visual prefab
        /// placed under riserObject at its local origin, and sizes the base collider to the visual.
        /// </summary>
        private Obralio CreateObralio(Transform prefab, int group, float[] movementSpeeds)
        {
            var basePrefabInstance = Instantiate<Transform>(basePrefab, basePrefab.position, basePrefab.rotation);
            basePrefabInstance.name = "Obralio_" + prefab.name;
            var visualInstance = Instantiate<Transform>(prefab, prefab.position, prefab.rotation);
            Obralio obralio = basePrefabInstance.gameObject.GetComponent<Obralio>();
            visualInstance.transform.parent = obralio.riserObject.transform;
            obralio.obralioObject = visualInstance.gameObject;
            visualInstance.position = Vector3.zero;
            visualInstance.localPosition = Vector3.zero;

            var visualCollider = visualInstance.gameObject.GetComponent<BoxCollider>();
            var obralioCollider = basePrefabInstance.gameObject.GetComponent<BoxCollider>();

            // Copies the visual's box scaled per axis by its own localScale: size (1, 2, 1) at
            // scale 0.5 becomes (0.5, 1, 0.5); the center is scaled the same way.
            Vector3 size = visualCollider.size;
            size.x *= visualInstance.localScale.x;
            size.y *= visualInstance.localScale.y;
            size.z *= visualInstance.localScale.z;
            obralioCollider.size = size;

            Vector3 center = visualCollider.center;
            center.x *= visualInstance.localScale.x;
            center.y *= visualInstance.localScale.y;
            center.z *= visualInstance.localScale.z;
            obralioCollider.center = center;

            // obralioObject is set above because Init reads its Animator, and dragger.Init then
            // reads obralioObject and riserObject.
            obralio.Init(group);
            obralio.dragger.Init();

            // The speed index is cast to ObralioMover.MovementType. That enum must list its values
            // in slow, medium, fast order to match moveSpeeds.
            int movementType = Random.Range(0, movementSpeeds.Length);
            // The coin's group of -1 becomes uint.MaxValue under C#'s default unchecked
            // conversion.
            obralio.mover.Init(destXRange, destZPosition, movementSpeeds[movementType], (ObralioMover.MovementType)movementType, (uint)obralio.group);

            // Characters stay inactive until getObralio or the coin branch of SpawnObralio
            // activates them.
            obralio.gameObject.SetActive(false);
            return obralio;
        }

        /// <summary>
        /// Returns the front of the pool, now active, or null when the pool is empty; SpawnObralio
        /// logs the pool limit in that case.
        /// </summary>
        private Obralio getObralio()
        {
            if (_obralioList.Count > 0)
            {
                Obralio obralio = _obralioList[0];
                _obralioList.RemoveAt(0);
                obralio.gameObject.SetActive(true);
                return obralio;
            }

            return null;
        }

        private void ReturnObralioToPool(Obralio obralio)
        {
            obralio.gameObject.SetActive(false);
            if (!obralio.IsCoin)
            {
                _obralioList.Add(obralio);
            }
        }

        /// <summary>
        /// Acts only on a character that is held and not yet heading to an exit: it commits the
        /// character to this exit, turns off dragging and plays the right or wrong sound. Scoring
        /// waits for OnHitExit.
        /// </summary>
        public void OnLeaveDoor(ExitDoor exit, Obralio obralio)
        {
            if (!obralio.dragger.IsOnLand() && !obralio.mover.IsMovingToExit())
            {
                obralio.dragger.DropToExit();
                obralio.dragger.isDragEnabled = false;
                obralio.mover.MoveToExit(exit);

                if (obralio.group == exit.group)
                {
                    exit.ShowSuccess();
                    MKAudioManager.Play(_rightDoorSfx, false);
                }
                else
                {
                    exit.ShowFailure();
                    MKAudioManager.Play(_wrongDoorSfx, false);
                }
            }
        }

        /// <summary>
        /// Scores a match; the UI score is refreshed on every hit, matched or not.
        /// </summary>
        public void OnHitExit(ExitDoor exit, Obralio obralio)
        {

            // Update Score
            if (obralio.group == exit.group)
            {
                _score++;
            }

            HomeWaresUI.Instance.ScoreAndTimer.SetScore(_score);
        }

    }
}
