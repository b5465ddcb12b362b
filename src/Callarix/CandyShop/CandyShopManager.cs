/*
 * Runs a candy-catching round. It picks a random renderer character, then sets up the camera, the
 * bag's movement bounds, physics and a shuffled pool of candies. After a start delay it spawns
 * candies on a timer that steps through respawnTimes. Each frame Update counts down the time and
 * stops spawning shortly before the end. It also returns candies flagged for disposal to the pool
 * and shows a tutorial hand when the bag has been idle. Candies landing in the score region add
 * points, give a coin, or lock the bag. At time up it waits until the released candies are gone,
 * then destroys the pool and ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Callarix.CandyShop
{
    public class CandyShopManager : GameController
    {
        [Header("Game Variables")]
        private float spawnXLeft;
        private float spawnXRight;
        /// <summary>
        /// Number of equal-width columns across the spawn range, one of which is picked for each
        /// candy.
        /// </summary>
        [SerializeField] private int spawnSpots;
        /// <summary>
        /// Number of the most recent columns that may not be picked again. It must be less than
        /// spawnSpots, or the picking loops can never find a free column.
        /// </summary>
        [SerializeField] private int lastSpawnsNotReuse;
        /// <summary>
        /// Sliding window of recently used columns, oldest at index 0; its size stays at
        /// lastSpawnsNotReuse.
        /// </summary>
        private List<int> lastSpawnSpots;
        [SerializeField] private int pooledEntitiesPerType;
        [SerializeField] private float chanceOfBadCandy;
        [SerializeField] private float chanceOfCoinDrop;
        [SerializeField] private float maximumCoinDrop;
        /// <summary>
        /// The single coin candy. It is kept outside candyList and candyReleasedList and is reused
        /// by turning it on and off.
        /// </summary>
        private Candy coinCandy;

        [SerializeField] private float physicsStep;

        private float _respawnTime;
        /// <summary>
        /// Seconds between spawns, indexed by _respawnTimeIdx; spawnsUntilSpeedChange is read with
        /// the same index, so it needs at least as many entries.
        /// </summary>
        [SerializeField] private float[] respawnTimes;
        [SerializeField] private int[] spawnsUntilSpeedChange;
        [SerializeField] private int startRespawnSpeedIdx;
        private int _respawnTimeIdx;
        private int _spawnsTillTimeChange;
        private bool isCandySpawning;
        private float _timeAfterEnd;
        private float _timeUnmoved;

        /// <summary>
        /// Drag values spread round-robin over the pooled candies, so the candies fall at a mix of
        /// speeds.
        /// </summary>
        [SerializeField] private float[] linearDragGroups;
        [SerializeField] private Transform spawnPosition;
        [SerializeField] private float angularVelocityRange;
        [SerializeField] private Transform[] possiblePrefabs;
        [SerializeField] private Transform badCandyPrefab;
        [SerializeField] private GameObject coinCandyPrefab;
        [SerializeField] private Bag _bag;
        [SerializeField] public TutorialHand _tutorialHand;
        private bool _isTutorial;

        private bool hasDroppingStarted;
        /// <summary>
        /// Candies ready to spawn; they are taken from the front and returned to the back.
        /// </summary>
        private List<Candy> candyList;
        /// <summary>
        /// Spawned candies still in play, not counting the coin; time up waits for this list to
        /// empty.
        /// </summary>
        private List<Candy> candyReleasedList;
        private CandyShopUI.CandyGroup _currentCandyRequest;
        [SerializeField] private AnimationClip _lockClip;
        [Header("Sound Effects")]
        [SerializeField] private AudioClip _collectCandySfx;
        [SerializeField] private AudioClip _collectCoinSfx;
        private bool _hasStarted;
        /// <summary>
        /// Spawns since the last coin; it guarantees a coin after 20 spawns when coins are allowed.
        /// </summary>
        private int _sinceLastCoin;

        protected override void Initialize()
        {
            // The int Range excludes its upper bound, so charId is 0..12 and each value maps to
            // one of the 13 characters below.
            int charId = UnityEngine.Random.Range(0, 13);
            if (charId == 0)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.Bubbles;
            }
            else if (charId == 1)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.CandyApple;
            }
            else if (charId == 2)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.CandyKisses;
            }
            else if (charId == 3)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.CheekyChocolate;
            }
            else if (charId == 4)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.FairyCrumbs;
            }
            else if (charId == 5)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.IceCreamDream;
            }
            else if (charId == 6)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.LeQuorice;
            }
            else if (charId == 7)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.LolliPoppins;
            }
            else if (charId == 8)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.MaccaRon;
            }
            else if (charId == 9)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.MinnieMintie;
            }
            else if (charId == 10)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.PoppyCorn;
            }
            else if (charId == 11)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.SodaPops;
            }
            else if (charId == 12)
            {
                inGameCharacter = ShopkinRendererController.RendererCharacter.SuzieSundae;
            }

            // The character is assigned first, so it is already set during the base call.
            base.Initialize();
        }

        protected override void InitGame()
        {
            base.InitGame();
            QualitySettings.vSyncCount = 1;
            // Setup the movers and UI
            UnityEngine.Camera.main.orthographicSize = 200f / Screen.width * Screen.height / 2f;
            roundTime = MasterController.Instance.SettingsManager.GetGameSettings(Scenes.CandyShop).RoundTime;
            // The left bound is moved by Spacing.UIRight, so the range is not symmetric. The spawn
            // columns below use the same range.
            _bag.mover.maxLeftX = -1 * (Spacing.MovementSpan) + Spacing.UIRight;
            _bag.mover.maxRightX = (Spacing.MovementSpan);
            spawnXLeft = _bag.mover.maxLeftX;
            spawnXRight = _bag.mover.maxRightX;

            lastSpawnSpots = new List<int>();

            _tutorialHand.Scale(TutorialProperties.Scale);
            hasDroppingStarted = false;
            isCandySpawning = false;
            _timeAfterEnd = 0f;
            CandyShopUI.Instance.enabled = true;
            Time.fixedDeltaTime = physicsStep;
            // Gravity is much weaker than the default, so candies drift down slowly; physicsStep
            // sets the fixed timestep.
            Physics.gravity = new Vector3(0f, -1.8f, 0f);
            timeLeft = roundTime;
            score = 0;

            // create a list of spots we don't want to choose twice
            lastSpawnSpots.Clear();
            // Fills the window with distinct random columns, so even the first spawns avoid some
            // columns.
            for (int i = 0; i < lastSpawnsNotReuse; i++)
            {
                int spawnSpotForList = UnityEngine.Random.Range(0, spawnSpots);
                while (lastSpawnSpots.Contains(spawnSpotForList))
                {
                    spawnSpotForList = UnityEngine.Random.Range(0, spawnSpots);
                }
                lastSpawnSpots.Add(spawnSpotForList);
            }

            // The random group is then replaced by UpdateCandyRequest, which rerolls until the
            // group differs.
            _currentCandyRequest = GetRandomGroup();
            UpdateCandyRequest();
            SetScore(score);
            // Creates coinCandy as well, which Update reads every frame.
            CreateCandyPool();

            SetFill(1f);
            // Spawning starts at the configured speed step, not necessarily at the first.
            _respawnTimeIdx = startRespawnSpeedIdx;
            _respawnTime = respawnTimes[_respawnTimeIdx];
            _spawnsTillTimeChange = spawnsUntilSpeedChange[_respawnTimeIdx];
        }

        protected override void StartGame()
        {
            base.StartGame();
            StartCoroutine(ShowStartUIIn(Timing.InitialDelay));
            // The drop delay includes InitialDelay, so spawning begins StartDelay seconds after
            // the countdown appears.
            StartDrop(Timing.StartDelay + Timing.InitialDelay);
        }

        private IEnumerator ShowStartUIIn(float delay)
        {
            yield return new WaitForSeconds(delay);
            CandyShopUI.Instance.ShowCountDown();
            CandyShopUI.Instance.ShowRequestedCandy();
        }

        public void DeInit()
        {
            ClearCandyPool();
        }

        private void SetTutorialMode(bool enabled)
        {
            _isTutorial = enabled;
            if (enabled)
            {
                _tutorialHand.DragHandBetweenPoints(_bag.mover.transform.position + new Vector3(0, 0.5f, 0),
                    _bag.mover.transform.position + new Vector3(1.1f, 0.5f, 0f),
                    TutorialProperties.AnimationTime);
            }
            else
            {
                _tutorialHand.Reset(gameObject, string.Empty);
            }
        }


        /// <summary>
        /// Spawns one candy, waits, then counts one spawn toward the next speed step. When the
        /// counter reaches zero it moves to the next step, wrapping to index 0 after the last. For
        /// example, with times {2, 1} and counts {3, 5} starting at 0, three spawns come 2 s apart,
        /// then five come 1 s apart, then it repeats. The loop checks isCandySpawning only after
        /// each wait, and Update sets that flag each frame.
        /// </summary>
        private IEnumerator DropRate()
        {
            while (isCandySpawning)
            {
                CreateNewCandy();
                yield return new WaitForSeconds(_respawnTime);
                _spawnsTillTimeChange--;
                if (_spawnsTillTimeChange == 0)
                {
                    _respawnTimeIdx = (_respawnTimeIdx + 1) % respawnTimes.Length;
                    _respawnTime = respawnTimes[_respawnTimeIdx];
                    _spawnsTillTimeChange = spawnsUntilSpeedChange[_respawnTimeIdx];
                }
            }
        }

        protected override void Update()
        {
            base.Update();

            // update timer stuff
            if (hasDroppingStarted)
            {
                UpdateTimeLeft();
            }
            // Spawning stops Spawn.StopSpawingTimeBeforeEnd seconds before the end, so late
            // candies can still land before time up.
            isCandySpawning = (gameRunning == true && timeLeft > Spawn.StopSpawingTimeBeforeEnd);

            // Actually dispose of released candies that must be disposed
            if (candyReleasedList != null && candyReleasedList.Count > 0)
            {
                // Candies flagged with disposeMe by the boundary handlers leave the released list
                // and go back to the end of the pool.
                for (int i = 0; i < candyReleasedList.Count; i++)
                {
                    if (candyReleasedList[i].disposeMe)
                    {
                        Candy candyToBeReturned = candyReleasedList[i];
                        candyReleasedList.RemoveAt(i);
                        ReturnCandyToPool(candyToBeReturned);
                    }
                }
            }
            if (coinCandy.disposeMe)
            {
                coinCandy.gameObject.SetActive(false);
                ReturnCandyToPool(coinCandy);
            }
            // Idle timer: MovedBucket resets it. After TimeTillShowCursor seconds without movement
            // the tutorial hand is shown and the timer starts again.
            if (gameRunning == true && isCandySpawning)
            {
                _timeUnmoved += Time.deltaTime;
                if (_timeUnmoved > TutorialProperties.TimeTillShowCursor)
                {
                    SetTutorialMode(true);
                    _timeUnmoved = 0f;
                }
            }
        }

        protected override void OnTimeUp()
        {
            StartCoroutine(OnTimeUpRoutine());
        }

        protected IEnumerator OnTimeUpRoutine()
        {
            // Checks once per frame until every released candy has been disposed.
            while (candyReleasedList.Count > 0)
            {
                yield return 0;
            }
            yield return new WaitForSeconds(Spawn.TimeAfterEnd);
            DeInit();
            OnGameOver();
        }

        private void UpdateCandyRequest()
        {
            var originalCandyGroup = _currentCandyRequest;
            // Rerolls until the group differs from the current one. With fewer than two prefabs
            // this loop cannot end.
            while (_currentCandyRequest == originalCandyGroup)
            {
                _currentCandyRequest = GetRandomGroup();
            }
            CandyShopUI.Instance.ChangeCandyRequest(_currentCandyRequest);
        }

        private CandyShopUI.CandyGroup GetRandomGroup()
        {
            // The enum value is drawn from 0 to possiblePrefabs.Length - 1, so groups follow
            // prefab order.
            return (CandyShopUI.CandyGroup)UnityEngine.Random.Range(0, possiblePrefabs.Length);
        }

        private void CreateNewCandy()
        {
            // Passed to Initialize below, so its first argument is true for bad candies as well as
            // for candies of the requested group.
            bool shouldBeBadCandy = true;

            // Make sure timeLeft is positive
            if (timeLeft <= 0)
            {
                return;
            }

            Candy candy = null;
            _sinceLastCoin++;
            // The coin spawns when it is not already active and either a 1-in-35 roll hits or 20
            // or more spawns have passed. Coins must also be allowed, and the player must have
            // played this game before. Otherwise a pooled candy is used.
            if (!coinCandy.gameObject.activeSelf &&
                (UnityEngine.Random.Range(0, 35) == 1 || _sinceLastCoin >= 20) &&
                CoinSpawnAllowed && PlayerController.Instance.HasGameBeenPlayed(game))
            {
                ++coinsSpawned;
                _sinceLastCoin = 0;
                candy = coinCandy;
                coinCandy.gameObject.SetActive(true);
            }
            else
            {
                candy = getCandy();
            }

            // An empty pool only logs a warning; no candy spawns this tick.
            if (candy == null)
            {
                Debug.LogWarning("Reached Maximum Spawn Count");
                return;
            }

            // The coin is left out of the released list, so time up does not wait for it.
            if (candy != coinCandy)
            {
                candyReleasedList.Add(candy);
            }

            // create a random spawn location
            int spawnSpotForSpawn = UnityEngine.Random.Range(0, spawnSpots);
            // Picks a column outside the window, adds it, then drops the oldest entry, so the
            // window size stays fixed.
            while (lastSpawnSpots.Contains(spawnSpotForSpawn))
            {
                spawnSpotForSpawn = UnityEngine.Random.Range(0, spawnSpots);
            }
            lastSpawnSpots.Add(spawnSpotForSpawn);
            lastSpawnSpots.RemoveAt(0);

            // compute the X position of the actual spawn
            float spotWidth = 1f / spawnSpots * (spawnXRight - spawnXLeft);
            float positionX = spawnSpotForSpawn * spotWidth + spawnXLeft;
            positionX += spotWidth / 2f;

            // compute the spawn vector based on spawn offset
            Vector3 spawnVector = new Vector3(positionX + UnityEngine.Random.Range(-Spawn.spawnMaxXOffset, Spawn.spawnMaxXOffset), spawnPosition.position.y, spawnPosition.position.z);
            // Raises the spawn point in steps until no collider lies within half a column width,
            // so candies that would overlap stack upward.
            while (Physics.CheckSphere(spawnVector, spotWidth / 2f))
            {
                spawnVector.y += Spawn.PreventOverlapHeight;
            }

            // compute the angular velocity
            Vector3 angularVelocity = new Vector3(0f, 0f, UnityEngine.Random.value * angularVelocityRange);

            // Initialize
            candy.Initialize(
                (candy.group == _currentCandyRequest || candy.isBadCandy == shouldBeBadCandy),
                spawnVector,
                angularVelocity);

            // The scored flag is cleared because pooled candies are reused.
            candy.hasBeenScored = false;

            MeshRenderer candyMeshRenderer = candy.GetComponent<MeshRenderer>();
            // The mesh is shown again because OnCandyLandOnBoundary hid it.
            if (candyMeshRenderer != null)
            {
                candyMeshRenderer.enabled = true;
            }
        }

        private void CreateCandyPool()
        {
            // Sizes the drag array. For example, 4 prefabs x 10 = 40; with a bad chance of 0.25
            // this adds 10 to give 50, and a coin chance of 0.1 adds 5 to give 55. Only 40
            // regular, 10 bad and 1 coin slots are used. The coin's drag takes the slot after the
            // bad candies, so the coin term must add at least one entry.
            int totalItemsToCreate = possiblePrefabs.Length * pooledEntitiesPerType;
            totalItemsToCreate += (Mathf.RoundToInt(totalItemsToCreate * chanceOfBadCandy));
            totalItemsToCreate += (Mathf.RoundToInt(totalItemsToCreate * chanceOfCoinDrop));
            float[] linearDrags = new float[totalItemsToCreate];
            for (int i = 0; i < linearDrags.Length; i++)
            {
                // Round-robin fill, so each drag group appears about equally often; the random
                // swaps below then mix the order.
                linearDrags[i] = linearDragGroups[i % linearDragGroups.Length];
            }

            // jumble list
            for (int i = 0; i < linearDrags.Length * 2; i++)
            {
                int index1 = UnityEngine.Random.Range(0, linearDrags.Length);
                int index2 = UnityEngine.Random.Range(0, linearDrags.Length);
                float oldDrag = linearDrags[index1];
                linearDrags[index1] = linearDrags[index2];
                linearDrags[index2] = oldDrag;
            }

            int dragIndex = 0;
            candyList = new List<Candy>();
            for (int prefabIndex = 0; prefabIndex < possiblePrefabs.Length; prefabIndex++)
            {
                for (int pooledEntitiesIndex = 0; pooledEntitiesIndex < pooledEntitiesPerType; pooledEntitiesIndex++)
                {
                    Candy candy = Instantiate(possiblePrefabs[prefabIndex], new Vector3(0, 0, 0), possiblePrefabs[prefabIndex].rotation).GetComponent<Candy>();
                    candy.GetComponent<Rigidbody>().drag = linearDrags[dragIndex];
                    dragIndex++;
                    candyList.Add(candy);
                    candy.gameObject.SetActive(false);
                }
            }

            int total =  candyList.Count;
            // Uses the same count as the bad term above, round(chanceOfBadCandy x regular count),
            // so the drag slots line up.
            int amountOfVomitFishToCreate = (Mathf.RoundToInt(chanceOfBadCandy * total));
            for (int pooledEntitiesIndex = 0; pooledEntitiesIndex < amountOfVomitFishToCreate; pooledEntitiesIndex++)
            {
                Candy candy = Instantiate(badCandyPrefab, new Vector3(0, 0, 0), badCandyPrefab.rotation).GetComponent<Candy>();
                candy.GetComponent<Rigidbody>().drag = linearDrags[dragIndex];
                dragIndex++;
                candyList.Add(candy);
                candy.gameObject.SetActive(false);
            }

            int amountOfCoinCandyToCreate = 1;
            coinCandy = Instantiate(coinCandyPrefab, Vector3.zero, coinCandyPrefab.transform.rotation).GetComponent<Candy>();
            coinCandy.GetComponent<Rigidbody>().drag = linearDrags[dragIndex];
            dragIndex++;
            coinCandy.gameObject.SetActive(false);

            // jumble list
            Candy tempCandy = null;
            // Random swaps, twice the list length, mix the candy types so spawn order is not
            // grouped by prefab.
            for (int outerStep = 0; outerStep < candyList.Count * 2; outerStep++)
            {
                int innerStep1 = UnityEngine.Random.Range(0, candyList.Count);
                int innerStep2 = UnityEngine.Random.Range(0, candyList.Count);
                tempCandy = candyList[innerStep1];
                candyList[innerStep1] = candyList[innerStep2];
                candyList[innerStep2] = tempCandy;
            }

            candyReleasedList = new List<Candy>();
        }

        /// <summary>
        /// Returns null when every pooled candy is in play; CreateNewCandy treats that as the spawn
        /// limit.
        /// </summary>
        private Candy getCandy()
        {
            if (candyList.Count > 0)
            {
                Candy candy = candyList[0];
                candyList.RemoveAt(0);
                candy.gameObject.SetActive(true);
                return candy;
            }
            return null;
        }
        /// <summary>
        /// The coin never enters candyList; it only goes inactive. disposeMe stays set after
        /// return.
        /// </summary>
        private void ReturnCandyToPool(Candy candy)
        {
            if (candy != coinCandy)
            {
                candyList.Add(candy);
            }
            candy.disposeMe = true;
            candy.gameObject.SetActive(false);
        }

        /// <summary>
        /// Destroys both pooled and released candies; the coin candy is not destroyed here.
        /// </summary>
        private void ClearCandyPool()
        {
            for (int i = candyList.Count - 1; i >= 0; i--)
            {
                Candy candy = candyList[i];
                candyList.RemoveAt(i);
                Destroy(candy.gameObject);
            }
            candyList.Clear();

            for (int i = candyReleasedList.Count - 1; i >= 0; i--)
            {
                Candy candy = candyReleasedList[i];
                candyReleasedList.RemoveAt(i);
                Destroy(candy.gameObject);
            }
            candyReleasedList.Clear();
        }

        /// <summary>
        /// Scoring rules. A candy that was already scored, is a vomit fish, or has
        /// allowPointCollision off is ignored. A bad candy locks the bag and scores nothing. A coin
        /// adds 1 point and 1 coin even while the bag is locked. Other candies score only while the
        /// bag is unlocked: 3 for the requested group, 1 for any other.
        /// </summary>
        public void OnCandyLandInScoreRegoin(Candy candy)
        {
            if (candy.hasBeenScored == true || candy.isVomitFish == true)
            {
                return;
            }
            if (candy.allowPointCollision == false)
            {
                Debug.Log("Don't count collision");
                return;
            }

            // Set before any branch, so a candy counts at most once per spawn.
            candy.hasBeenScored = true;

            if (candy.isBadCandy == true)
            {
                _bag.LockBag();
            }
            else if (candy.isCoinCandy == true)
            {
                _bag.EmitParticles();

                score++;
				PlayerController.Instance.SetPreviousProgress();
                PlayerController.Instance.IncreaseTotalCoins(1);

                MasterUIController.Instance.ShowBlindBagInGame(string.Empty);

                AudioController.Instance.PlayOneShotClip(_collectCoinSfx);
                SetScore(score);
            }
            else if (_bag.IsLocked() == false)
            {

                if (candy.group == _currentCandyRequest)
                {
                    score += 3;
                    _bag.EmitParticles();
                    CandyShopUI.Instance.ShowPlusOne();
                    ShopkinRendererController.Instance.PlayShortCelebration();
                    AudioController.Instance.PlayOneShotClip(_collectCandySfx);
                }
                else
                {
                    score++;
                }
                SetScore(score);
            }
        }

        /// <summary>
        /// A bad candy hitting the bag's boundary becomes a trigger and is disposed 1 second later;
        /// any other candy is disposed at once.
        /// </summary>
        public void OnCandyLandOnBoundaryBag(Candy candy)
        {
            if (candy.isBadCandy == true)
            {
                StartCoroutine(DisposeCandyIn(1f, candy));
            }
            else
            {
                OnCandyLandOnBoundary(candy);
            }
        }

        public IEnumerator DisposeCandyIn(float time, Candy candy)
        {
            candy.GetComponent<Collider>().isTrigger = true;
            yield return new WaitForSeconds(time);
            OnCandyLandOnBoundary(candy);
        }


        /// <summary>
        /// Only flags the candy and hides its mesh; Update moves it back to the pool on the next
        /// frame.
        /// </summary>
        public void OnCandyLandOnBoundary(Candy candy)
        {
            candy.disposeMe = true;
            if (candy.GetComponent<MeshRenderer>())
            {
                candy.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();
            CandyShopUI.Instance.enabled = false;
            DeInit();
            _bag.mover.ReturnToCenter();
        }

        /// <summary>
        /// Resets the idle timer behind the tutorial hand; ignored while the game is not running.
        /// </summary>
        public void MovedBucket()
        {
            if(gameRunning == false)
            {
                return;
            }
            _timeUnmoved = 0f;
        }

        /// <summary>
        /// hasDroppingStarted is set only after the delay, in StartDropCo; isCandySpawning is set
        /// here and then recomputed by Update each frame.
        /// </summary>
        public void StartDrop(float time = 0f)
        {
            if (hasDroppingStarted)
            {
                return;
            }

            isCandySpawning = true;
            StartCoroutine(StartDropCo(time));
        }

        /// <summary>
        /// After the delay it starts the spawn loop and switches the UI from the request to the
        /// tray. It plays the celebration, starts music after MusicPlayDelay, and hides the
        /// countdown one second later.
        /// </summary>
        private IEnumerator StartDropCo(float time)
        {
            yield return new WaitForSeconds(time);
            hasDroppingStarted = true;
            StartCoroutine(DropRate() );

            CandyShopUI.Instance.ShowTrayAndSpeechBubble();
            CandyShopUI.Instance.HideRequestedCandy();
            ShopkinRendererController.Instance.PlayCelebration();
            yield return new WaitForSeconds(Timing.MusicPlayDelay);
            PlayBackgroundMusic();
            yield return new WaitForSeconds(1f);
            CandyShopUI.Instance.HideCountDown();
        }
    }
    
}
