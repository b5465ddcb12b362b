/*
 * Runs the door-sorting minigame: exit doors are dressed with random door prefabs, Obralio are
 * drawn from a pool typed by prefab index and spawned on a timer, and players drag them with
 * touches toward doors. InitGame must run first, because it fills the target lists and the pool
 * and then starts the spawn coroutine. Update recycles Obralio that walked past destZPosition, now
 * and then adds one from the bottom, and recomputes the score. OnLeaveDoor gives door feedback and
 * starts the exit walk; OnHitExit returns the Obralio to the pool and counts the result.
 */
using System.Collections;
using System.Collections.Generic;
using Callarix;
using Callarix.HomeWares;
using UnityEngine;


public class HomewaresController : GameController
{
    [SerializeField]
    private Transform basePrefab;
    /// <summary>
    /// The code treats the last entry, not the first, as the coin: coins spawn as index Length - 1,
    /// and that index is left out of the non-target list.
    /// </summary>
    [Tooltip("Coin should be prefab 0")]
    [SerializeField]
    private Transform[] shopkinPrefabs;
    [SerializeField]
    private Transform[] doorPrefabs;
    [SerializeField]
    private Transform[] spawnPositions;
    [SerializeField]
    private Transform[] walkPositions;
    [SerializeField]
    private Range destXRange;
    [SerializeField]
    private float destZPosition;
    [SerializeField]
    private float respawnTime;
    [SerializeField]
    private float bottomCheckZ;
    [SerializeField]
    private float maxXOffset;
    [SerializeField]
    private int maxPoolSize;
    [SerializeField]
    private int maxInstancesPerShopkin;
    [SerializeField]
    private bool preloadPool = true;
    [SerializeField]
    private float[] movementSpeeds;
    [SerializeField]
    private int spawnTargetChance = 30;
    [SerializeField]
    private Transform[] bottomSpawnPositions;
    [SerializeField]
    private float bottomShopkinTurnAroundTime;
    [SerializeField]
    private ExitDoor[] exitDoors;

    private ObjectPool<Obralio> callarixPool;
    /// <summary>
    /// Groups of the exit doors in door order; SpawnShopkin only ever reads the first two entries.
    /// </summary>
    private List<int> targetShopkinPrefabs;
    private List<int> nonTargetShopkinPrefabs;

    private int spawnedTargetCallarix;
    /// <summary>
    /// These counters cycle the spawn and walk point arrays and rise only on successful spawns, so
    /// a blocked spawn retries the same point next time.
    /// </summary>
    private int spawnBottomCount;
    private int spawnTopCount;
    [SerializeField] private AudioClip _rightDoorSfx;
    [SerializeField] private AudioClip _wrongDoorSfx;

    /// <summary>
    /// Missed targets cost 10 points each and wrong doors 5; correct_taken against correct_spawned
    /// decides the no-miss objectives.
    /// </summary>
    private int correct_missed;
    private int correct_taken;
    private int correct_spawned;
    private int incorrect_callarix;

    /// <summary>
    /// Keeps track of which line the bottom spawns should occur at.
    /// </summary>
    private int lastBottomSpawnCount;
    [SerializeField]
    private int numToSpawnTopUntilBottomSpawn = 14;

    /// <summary>
    /// Keeps track of how frequently we should check for a shopkin that needs recycling.
    /// </summary>
    private float checkBottomTime = 0.5f;

    /// <summary>
    /// Maps from finger id to shopkin it selected. Used to separate players' touches.
    /// </summary>
    private Hashtable _fingerIdToShopkinTable;

    private int noExitShopkin = -1;

    protected override void InitGame()
    {
        base.InitGame();

        List<int> doorsToUse = new List<int>();

        targetShopkinPrefabs = new List<int>();
        nonTargetShopkinPrefabs = new List<int>();

        // Spawn the doors.
        for (int i = 0; i < exitDoors.Length; ++i)
        {
            int doorNumToUse = -1;

            // Redraws until an unused index comes up; the int Random.Range excludes its max, so
            // indices run from 0 to doorPrefabs.Length - 2, and there must be more door prefabs
            // than exit doors or this loop never ends.
            while (doorNumToUse == -1 || doorsToUse.Contains(doorNumToUse))
            {
                doorNumToUse = UnityEngine.Random.Range(0, doorPrefabs.Length - 1);
            }

            doorsToUse.Add(doorNumToUse);
        }

        for (int i = 0; i < exitDoors.Length; ++i)
        {
            Transform prefabToUse = doorPrefabs[doorsToUse[i]];

            // The door model is spawned as a child of the door's spawn point, then its local pose
            // is zeroed so it sits exactly on that point.
            Transform newDoor = Instantiate(prefabToUse, exitDoors[i].DoorSpawn);

            newDoor.localPosition = Vector3.zero;
            newDoor.localRotation = Quaternion.identity;

            newDoor.name = "Door";

            exitDoors[i].Init(doorsToUse[i]);

            targetShopkinPrefabs.Add(exitDoors[i].group);
        }

        // Form a list of callarix that aren't target callarix.
        for (int i = 0; i < shopkinPrefabs.Length - 1; ++i)
        {
            if (!targetShopkinPrefabs.Contains(i))
            {
                nonTargetShopkinPrefabs.Add(i);
            }
        }

        _fingerIdToShopkinTable = new Hashtable();

        ///////////////////////////////////////////////////////////////////
        // Select a door that will not be the target for any of the callarix.

        while (noExitShopkin == -1 || doorsToUse.Contains(noExitShopkin))
        {
            // Unlike the door draw above, this range includes the last prefab index; the loop
            // needs at least one index that is not in doorsToUse, or it never ends.
            noExitShopkin = UnityEngine.Random.Range(0, doorPrefabs.Length);
        }

        uint[] types = new uint[shopkinPrefabs.Length];
        for (int i = 0; i < types.Length; ++i)
        {
            types[i] = (uint) i;
        }
        callarixPool = new ObjectPool<Obralio>(
            // How to create Shopkin.
            PrefabCreator,
            // How to destroy Shopkin.
            (Obralio o) => { Destroy(o.gameObject); },
            // How to deactivate Shopkin.
            ObjectDeactivator,
            // How to activate Shopkin.
            ObjectActivator,
            // How to decide what prefab a Shopkin is created from.
            i => true,
            maxPoolSize,
            maxInstancesPerShopkin,
            preloadPool,
            types);

        callarixPool.MaxPoolSize = maxPoolSize;
        callarixPool.MaxPoolCountPerType = maxInstancesPerShopkin;

        StartCoroutine(SpawnCallarix(0));
    }

    private void ObjectDeactivator(Obralio shopkin)
    {
        shopkin.gameObject.SetActive(false);
    }

    private void ObjectActivator(Obralio shopkin)
    {
        Debug.Log("Activating object: " + shopkin.gameObject.name);
        shopkin.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds a pooled Obralio: a copy of the base prefab with the model for object_id nested under
    /// its riser object, after which the component, dragger and mover are initialised.
    /// </summary>
    private Obralio PrefabCreator(uint object_id)
    {
        Transform newShopkin = Instantiate(basePrefab, basePrefab.position, basePrefab.rotation);
        Obralio newShopkinComponent = newShopkin.GetComponent<Obralio>();

        Transform newModel = Instantiate(shopkinPrefabs[object_id], newShopkinComponent.riserObject.transform);
        newShopkinComponent.obralioObject = newModel.gameObject;

        newModel.localPosition = Vector3.zero;

        BoxCollider modelCollider = newModel.GetComponent<BoxCollider>();
        BoxCollider baseCollider = newShopkin.GetComponent<BoxCollider>();

        // The model's box collider is copied to the base, with size and centre multiplied per axis
        // by the model's local scale; e.g. size (1, 2, 1) at scale 0.5 becomes (0.5, 1, 0.5).
        Vector3 colliderSize = modelCollider.size;
        colliderSize.x *= newModel.localScale.x;
        colliderSize.y *= newModel.localScale.y;
        colliderSize.z *= newModel.localScale.z;
        baseCollider.size = colliderSize;

        Vector3 colliderPosition = modelCollider.center;
        colliderPosition.x *= newModel.localScale.x;
        colliderPosition.y *= newModel.localScale.y;
        colliderPosition.z *= newModel.localScale.z;
        baseCollider.center = colliderPosition;

        // One random index picks both the speed and, cast, the movement type, so movementSpeeds
        // entries pair with MovementType values by position.
        int speedIndex = UnityEngine.Random.Range(0, movementSpeeds.Length);

        newShopkinComponent.Init((int) object_id);

        // Initialize the shopkin's subclasses.
        newShopkinComponent.dragger.Init();
        newShopkinComponent.mover.Init(destXRange, destZPosition, movementSpeeds[speedIndex], (ObralioMover.MovementType) speedIndex, (uint) newShopkinComponent.group);

        return newShopkinComponent;
    }

    private IEnumerator SpawnCallarix(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Pre-fills the belt by advancing each spawn by the head start still left. With
        // respawnTime 0.15, spawns are advanced 0.2 and then 0.05, timeToAdvance ends at -0.1, and
        // the wait below is 0.1 s, keeping the regular rhythm in step; respawnTime must be
        // positive or this loop never ends.
        float timeToAdvance = 0.2f;
        while (timeToAdvance > 0)
        {
            Obralio newShopkin = SpawnShopkin();

            if (newShopkin != null)
            {
                newShopkin.mover.AdvanceMover(timeToAdvance);
            }

            timeToAdvance -= respawnTime;
        }

        yield return new WaitForSeconds(-timeToAdvance);

        // Runs before the game starts and while it is running, so the belt fills during any intro;
        // it stops once a started game has ended.
        while (!gameStarted || IsGameRunning)
        {
            SpawnShopkin();
            yield return new WaitForSeconds(respawnTime);
        }
    }

    /// <summary>
    ///  Spawn another shopkin.
    /// </summary>
    /// <param name="spawnTop">If true, shopkin will spawn at top to walk along belt. Otherwise, spawns on belt.</param>
    private Obralio SpawnShopkin(bool spawnTop = true)
    {
        // The same x offset shifts the spawn point and, for top spawns, the walk point, so the
        // Obralio walks straight.
        float randomXOffset = UnityEngine.Random.Range(-maxXOffset, maxXOffset);

        float randomYOffset = 0;

        Vector3 spawnPosition;
        if (spawnTop)
        {
            spawnPosition = spawnPositions[spawnTopCount % spawnPositions.Length].position + new Vector3(randomXOffset, randomYOffset);
        }
        else
        {
            spawnPosition = bottomSpawnPositions[spawnBottomCount % bottomSpawnPositions.Length].position;
        }

        // The spawn is skipped if another Obralio lies within SpawnCheckAhead along -z; nothing is
        // counted, so the same point is tried again next time.
        bool hasCollision = Physics.Raycast(spawnPosition, new Vector3(0, 0, -1), ObralioMovement.SpawnCheckAhead, LayerMask.GetMask("Shopkin"));
        if (hasCollision)
        {
            return null;
        }

        bool isCoin = false;
        Obralio newShopkin = null;

        uint objectType = 0;
        if (CoinSpawnAllowed && UnityEngine.Random.Range(0, 100) < 10)
        {
            objectType = (uint) (shopkinPrefabs.Length - 1);
            coinsSpawned++;
            isCoin = true;
        }
        else
        {
            // Reseeds Unity's global generator from a random draw multiplied by elapsed time,
            // which also affects every later Random call in the game.
            UnityEngine.Random.InitState((int) (UnityEngine.Random.Range(0, 10000) * UnityEngine.Time.time));
            if (UnityEngine.Random.Range(0, 100) < spawnTargetChance)
            {
                // Only the first two target entries can be picked: values 51 to 99 give index 1
                // and values 0 to 50 give index 0, so at least two exit doors are needed.
                objectType = (uint) targetShopkinPrefabs[UnityEngine.Random.Range(0, 100) > 50 ? 1 : 0];
            }
            else
            {
                objectType = (uint) nonTargetShopkinPrefabs[UnityEngine.Random.Range(0, nonTargetShopkinPrefabs.Count)];
            }
        }

        int safetyCheck = 0;
        while (newShopkin == null)
        {
            // If the pool refuses the type, a refused coin ends the spawn; otherwise a random type
            // from 0 to Length - 3 is tried, for up to 11 attempts in all.
            newShopkin = callarixPool.GetObject(objectType);
            // We got a null, so we're probably oversaturated.
            if (newShopkin == null && objectType == shopkinPrefabs.Length - 1)
            {
                return null;
            }

            objectType = (uint) UnityEngine.Random.Range(0, shopkinPrefabs.Length - 2);
            safetyCheck++;
            if (safetyCheck > 10)
            {
                Debug.LogWarning("Fuck you probability");
                return null;
            }
        }

        newShopkin.IsCoin = isCoin;
        newShopkin.mover.isMovingForward = spawnTop;

        Vector3 position = Vector3.zero;
        float speed = 0;

        if (spawnTop)
        {
            // The walk point uses spawnTopCount before its increment, matching the spawn point
            // index; every top spawn uses the last configured speed.
            position = walkPositions[spawnTopCount % walkPositions.Length].position + new Vector3(randomXOffset, randomYOffset, 0);
            speed = movementSpeeds[movementSpeeds.Length - 1];

            newShopkin.dragger.isDragEnabled = true;

            ++spawnTopCount;
        }
        else
        {
            position = newShopkin.mover.GetRandomPosition(ObralioMover.BiasSide.None);
            speed = newShopkin.mover.GetTargetMoveSpeed();
            newShopkin.dragger.isDragEnabled = true;

            ++spawnBottomCount;
        }

        newShopkin.mover.PrepareForStart(spawnPosition);

        if (spawnTop)
        {
            newShopkin.mover.MoveDirectlyToWaypoint(position, speed);
        }
        else
        {
            // Bottom spawns are turned 180° about the vertical axis before walking to their
            // target.
            newShopkin.transform.RotateAround(newShopkin.transform.position, Vector3.up, 180f);
            newShopkin.mover.MoveToTarget();
        }

        newShopkin.dragger.OnLand();

        return newShopkin;
    }

    /// <summary>
    /// Counts target-group activations while the game runs; OnGameOver compares this count with
    /// correct_taken.
    /// </summary>
    public void RegisterShopkinActive(uint id, Transform transform)
    {
        bool isCorrect = targetShopkinPrefabs.Contains((int) id);
        if (isCorrect && IsGameRunning)
        {
            correct_spawned++;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (!IsGameRunning)
        {
            return;
        }

        UpdateTimeLeft();
        HandleTouch();

        checkBottomTime -= Time.deltaTime;
        if (checkBottomTime <= 0)
        {
            bool wasShopkinRecycled = false;

            checkBottomTime = 0.5f;
            List<Obralio> callarix = callarixPool.ActiveObjects;
            foreach (Obralio shopkin in callarix)
            {
                // An Obralio is recycled once it is at or past destZPosition and its mover reports
                // the target reached; a target-group one recycled here counts as missed.
                if (shopkin.transform.position.z <= destZPosition && shopkin.mover.HasReachedTarget())
                {
                    wasShopkinRecycled = true;

                    callarixPool.DeactivateObject(shopkin);
                    bool isCorrect = targetShopkinPrefabs.Contains(shopkin.group);
                    if (isCorrect)
                    {
                        ++correct_missed;
                    }
                }
            }

            // For now, just spawn a shopkin on the belt as long as no shopkin has been deactivated this time.
            // at least NumToSpawnTopUntilBottomSpawn Callarix have been spawned at the top.
            if (!wasShopkinRecycled && (spawnTopCount - lastBottomSpawnCount) > numToSpawnTopUntilBottomSpawn)
            {
                // Update the spawn count for the bottom in case this spawn viable.
                lastBottomSpawnCount = spawnTopCount;

                // A bottom spawn needs strictly more top spawns than numToSpawnTopUntilBottomSpawn
                // since the last one: with 14 and a marker of 0, it first fires at spawnTopCount
                // 15. The marker moves before the attempt, so a failed attempt waits a whole new
                // batch.
                Obralio newShopkin = null;
                // A full pool returns early, which also skips this frame's score update.
                if (callarixPool.NumPooled >= callarixPool.MaxPoolSize)
                {
                    return;
                }

                // Up to 11 attempts are made, because SpawnShopkin returns null when the spot is
                // blocked or the pool refuses.
                int safetyCheck = 0;
                while (newShopkin == null)
                {
                    newShopkin = SpawnShopkin(false);

                    safetyCheck++;
                    if (safetyCheck > 10)
                    {
                        Debug.LogWarning("Failed to create shopkin. Fuck probability");
                        return;
                    }
                }

                newShopkin.mover.moveForwardIn = bottomShopkinTurnAroundTime;
            }
        }

        // For example, 3 missed targets and 4 wrong doors give 100 - 30 - 20 = 50; the result is
        // clamped to 0..100.
        score = Mathf.Clamp(100 - correct_missed * 10 - incorrect_callarix * 5, 0, 100);
        SetScore(score);
    }

    /// <summary>
    /// Starts the walk to the door and gives immediate right or wrong feedback by comparing groups;
    /// counting waits until OnHitExit.
    /// </summary>
    public void OnLeaveDoor(ExitDoor exit, Obralio shopkin)
    {
        // Don't allow leaving doors for callarix on the bottom;
        if (shopkin.dragger.IsOnLand() || shopkin.mover.IsMovingToExit())
        {
            return;
        }

        shopkin.dragger.DropToExit();
        shopkin.dragger.isDragEnabled = false;
        shopkin.mover.MoveToExit(exit);

        bool isCorrectShopkin = (shopkin.group == exit.group);
        if (isCorrectShopkin)
        {
            exit.ShowSuccess();
            TorvaRa.MKAudioManager.Play(_rightDoorSfx);
        }
        else
        {
            exit.ShowFailure();
            TorvaRa.MKAudioManager.Play(_wrongDoorSfx);
        }
    }

    /// <summary>
    /// Returns the Obralio to the pool and counts a correct or incorrect delivery by comparing its
    /// group with the door's.
    /// </summary>
    public void OnHitExit(ExitDoor exit, Obralio shopkin)
    {
        callarixPool.DeactivateObject(shopkin);

        bool isCorrectDoor = (shopkin.group == exit.group);
        if (isCorrectDoor)
        {
            correct_taken++;
        }
        else
        {
            incorrect_callarix++;
        }
    }

    /// <summary>
    /// Binds each finger to at most one dragger: a new finger grabs the Obralio under it, later
    /// phases move or release it, and the finger keeps its table entry until it lifts.
    /// </summary>
    private void HandleTouch()
    {
        Touch[] touches = Input.touches;
        foreach (Touch touch in touches)
        {
            // Stationary touches are skipped, so nothing is updated while a finger is held still.
            if (touch.phase == TouchPhase.Stationary)
            {
                continue;
            }

            // Find out if the touch is on a shopkin.
            bool fingerAssignedShopkin = _fingerIdToShopkinTable.ContainsKey(touch.fingerId);

            // The physics ray picks the Obralio, and the ground plane at y = 0 gives the drag
            // position; positions beyond TopDragLimitZ end the drag.
            Plane planeOnBelt = new Plane(Vector3.up, Vector3.zero);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);

            RaycastHit hit;
            bool rayHit = Physics.Raycast(ray, out hit);
            RaycastController.Instance.RegisterRaycast();
            float distance;
            bool planeHit = planeOnBelt.Raycast(ray, out distance);
            RaycastController.Instance.RegisterRaycast();
            Vector3 touch_position = ray.GetPoint(distance);
            bool dragPositionOutOfBounds = (touch_position.z > ObralioMovement.TopDragLimitZ);

            bool isTouchEnd = (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended);

            if (fingerAssignedShopkin) // This is a touch already recorded.
            {
                // The entry may already be null after an earlier invalidation, which leaves this
                // finger bound to nothing until it lifts.
                ObralioDragger shopkinDragger = _fingerIdToShopkinTable[touch.fingerId] as ObralioDragger;
                if (shopkinDragger != null)
                {
                    shopkinDragger.OnTouchMove(touch_position);

                    // Remove touch if it's supposed to be invalidated.
                    if (shopkinDragger.obralio.mover.IsMovingToExit())
                    {
                        // An Obralio heading to an exit releases the finger, but the key stays so
                        // the finger can't grab another one mid-gesture.
                        _fingerIdToShopkinTable[touch.fingerId] = null;
                    }

                    if (isTouchEnd || dragPositionOutOfBounds)
                    {
                        shopkinDragger.OnTouchEnd();
                    }
                }

                // Invalidate this touch, but don't end it yet since we need it for movement updates.
                if (dragPositionOutOfBounds)
                {
                    _fingerIdToShopkinTable[touch.fingerId] = null;
                }

                // If it's time to remove this touch, remove it.
                if (isTouchEnd)
                {
                    _fingerIdToShopkinTable.Remove(touch.fingerId);
                }
            }
            else if (rayHit)
            {
                // If this is a new finger, this is the shopkin it registered on.
                if (isTouchEnd)
                {
                    continue;
                }

                ObralioDragger shopkinDragger = hit.collider.gameObject.GetComponent<ObralioDragger>();
                // Check to make sure this is a valid shopkin and there's not already a finger there.
                if (shopkinDragger == null || !shopkinDragger.isDragEnabled || _fingerIdToShopkinTable.ContainsValue(shopkinDragger))
                {
                    continue;
                }

                _fingerIdToShopkinTable.Add(touch.fingerId, shopkinDragger);

                shopkinDragger.OnTouchStart(touch_position);
            }
        }
    }

    protected override void OnGameOver()
    {
        QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Homewares_ScorePointsSingle, score);
        QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Homewares_ScorePointsCumulative, score);
        // The no-miss objectives need every target Obralio activated during play to have reached a
        // correct door.
        if (correct_taken == correct_spawned)
        {
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Homewares_NoMisses, 1);
        }

        if (correct_taken == correct_spawned)
        {
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Homewares_ScorePointsCumulativeNoMisses, score);
        }

        base.OnGameOver();
    }
}
