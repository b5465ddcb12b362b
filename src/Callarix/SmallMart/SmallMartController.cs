/*
 * Runs the Small Mart round. InitGame builds a pool of characters plus one coin and places the
 * first character while flinging is off. StartGame enables every Fling and resets the coin and
 * streak counters. Each ObralioFlung throws the current character and, while the round runs, takes
 * the next one from the pool. Characters that land in the bag raise the score and streak and get
 * flagged disposeMe, and Update returns flagged ones to the pool. Time-up drops held objects,
 * waits up to two seconds for Shopkin objects to clear, ends the game and reports the best streak.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorvaRa;
using UnityEngine;
using UnityEngine.Rendering;
using TorvaRa;

namespace Callarix.SmallMart
{
    /// <summary>
    /// Main Controller for Small Mart game scene
    /// </summary>
    public class SmallMartController : GameController
    {
        /// <summary>
        /// The as-cast gives null when GameController.Instance is not a SmallMartController.
        /// </summary>
        public static SmallMartController Instance { get { return GameController.Instance as SmallMartController; } }
        [Header("GAME OBJECTS")]
        [SerializeField]
        private ShopkinBag _obralioBag;
        [SerializeField]
        private Transform _conveyorTread;
        [SerializeField]
        private TutorialHand _tutorialHand;
        [SerializeField]
        private Fling[] _flingers;
        [SerializeField]
        private GameObject _obralioCoinPrefab;

        /// <summary>
        /// A fixed number of instances, made once in CreateObralioPool. If every instance is out at
        /// once, GetObralio returns null.
        /// </summary>
        [Header("GAME DATA")] public int obralioPoolCount;

        /// <summary>
        /// Copied into Physics.gravity in InitGame, so it applies to every physics body in the
        /// scene.
        /// </summary>
        public Vector3 gravity;

        [Header("OBRALIO DATA")] public ShopkinData obralioData;

        [Header("OBRALIO EFFECTS")] public ObralioEffects obralioEffects;
        private List<Shopkin> obralioList;
        /// <summary>
        /// Thrown characters wait here until disposeMe is set, and Update then returns them to the
        /// pool.
        /// </summary>
        private List<Shopkin> obralioReleasedList = new List<Shopkin>();
        private Shopkin currentObralio;
        /// <summary>
        /// A single coin instance reused for every coin spawn. It is never added to obralioList.
        /// </summary>
        private Shopkin obralioCoin;
        private Vector3 startClickPosition;
        private Vector3 currentClickPosition;

        private bool isTutorial;

        /// <summary>
        /// Every throw zeroes both timers, and only tutorialTime accumulates. Their difference is
        /// therefore the idle time since the last throw.
        /// </summary>
        private float lastClickTime;
        private float tutorialTime;

        [Header("SCREEN FLASH")]
        [SerializeField]
        private ParticleSystem[] _greenParticles;
        [SerializeField]
        private ParticleSystem[] _redParticles;
        [SerializeField]
        private Renderer _greenScreen;
        [SerializeField]
        private Renderer _redScreen;
        [SerializeField]
        private Material _greenScreenNormalMat;
        [SerializeField]
        private Material _redScreenNormalMat;
        [SerializeField]
        private Material _greenScreenFlashMat;
        [SerializeField]
        private Material _redScreenFlashMat;
        /// <summary>
        /// Keeps FlashRed from being started again every frame once time runs low.
        /// </summary>
        private bool flashingRed;       
        
        #region SFX
        [Header("SFX")]
        [SerializeField]
        private AudioClip _audioSuccess;
        #endregion

        /// <summary>
        /// Counts spawns since the last coin. GetObralio needs it to be at least 4 before another
        /// coin is possible.
        /// </summary>
        private int spawnsSinceLastCoin;

        /// <summary>
        /// streak counts scoring bag landings. lastScore is the score seen at the previous spawn,
        /// which CreateNewObralio uses to tell whether the streak continues.
        /// </summary>
        private int streak;
        private int lastScore;
        private int bestStreak;

        protected override void InitGame()
        {
            base.InitGame();
            // Syncs rendering to every screen refresh.
            QualitySettings.vSyncCount = 1;
            Physics.gravity = gravity;
            // Fixes the visible width at 230 world units, since orthographicSize is half the view
            // height. For example, 1080x1920 gives 230/1080*1920/2 ≈ 204.4.
            Camera.main.orthographicSize = ((230f / Screen.width) * Screen.height) / 2;
            lastClickTime = 0;
            isTutorial = false;
            tutorialTime = 0;

            // Registers OnComplete so the hand's completion resets the idle timers and leaves
            // tutorial mode.
            _tutorialHand.AnimationCompleted(OnComplete);
            _tutorialHand.Scale(TutorialProperties.SCALE);

            SetScore(score);

            SetFill(1f);

            _obralioBag.Init();

            CreateObralioPool(obralioPoolCount);

            // The first character is placed during init, before StartGame, while the flingers
            // still cannot drag.
            CreateNewObralio();

            foreach (var fling in _flingers)
            {
                fling.allowFling = false;
            }
        }

        protected override void StartGame()
        {
            base.StartGame();
            coinsSpawned = 0;
            spawnsSinceLastCoin = 0;
            coinsToSpawn = GetCoinsToSpawn();

            foreach (var fling in _flingers)
            {
                fling.allowFling = true;
            }

            streak = 0;
            bestStreak = 0;
            lastScore = 0;
        }

        protected override void OnTimeUp()
        {
            // Cleared first so ObralioFlung, triggered by the drops below, does not spawn a new
            // character.
            gameRunning = false;

            // Each flinger drops its object without calling ObralioFlung and is then disabled, so
            // nothing can be grabbed afterwards.
            foreach (Fling fling in FindObjectsOfType<Fling>())
            {
                fling.DropObralio();
                fling.gameObject.SetActive(false);
            }
            MKAudioManager.StopSounds();
            MKAudioManager.Play(timeUpSound, false);
            StartCoroutine(OnTimeUpRoutine());            
        }

        private IEnumerator OnTimeUpRoutine()
        {
            // After a short real-time pause, a character still standing at TargetPosition is told
            // to jump off.
            yield return new WaitForSecondsRealtime(.25f);

            if (currentObralio != null && currentObralio.transform.position == ObralioProperties.TargetPosition)
            {
                currentObralio.JumpOff();
            }
            float waitTime = 0;
            // Polls every 0.1 s of real time until no Shopkin is found or about 2 s have passed,
            // which is roughly 20 polls at most.
            while(waitTime < 2 && FindObjectOfType<Shopkin>()!=null)
            {
                yield return new WaitForSecondsRealtime(.1f);
                waitTime += .1f;
            }
            OnGameOver();

            _obralioBag.DeInit();
        }

        public void ObralioFlung()
        {
            // Assumes currentObralio is set; it is null if the pool ran empty.
            currentObralio.IsThrown = true;
            // Any throw counts as activity and restarts the idle timer.
            lastClickTime = tutorialTime = 0;
            if (isTutorial)
            {
                SetTutorialMode(false);
                _tutorialHand.Hide(null, "OnHideComplete");
            }
            currentObralio.StartThrow();
            // Queued so Update can return it to the pool once disposeMe is set.
            obralioReleasedList.Add(currentObralio);
            if (gameRunning)
            {
                CreateNewObralio();
            }
        }

        /// <summary>
        /// Computes sinh(val) as (e^val - e^-val) / 2. For example, sinh(2.5) ≈ 6.05.
        /// </summary>
        private static float HyperbolicSin(float val)
        {
            float expVal = Mathf.Pow(Mathf.Exp(1), (val));
            float inverseVal = Mathf.Pow(Mathf.Exp(1), (-val));
            return (expVal - inverseVal) / 2;
        }

        /// <summary>
        /// Maps 0..1 to roughly -0.007..0.997, and the slope is flattest around 0.5. Traced values:
        /// 0 gives about -0.007, 0.5 about 0.495 and 1 about 0.997.
        /// </summary>
        private static float WeighTowardsMiddle(float val)
        {
            return ((
                HyperbolicSin((val - .5f) * 5) +
                HyperbolicSin(-(val - .5f)) +
                (HyperbolicSin(2.5f) + Mathf.Sin(-2.5f))) / (HyperbolicSin(2.5f) * 1.82f));
        }

        /// <summary>
        /// Accepts only motion that is both rightward and upward. A zero in either component fails.
        /// </summary>
        private bool IsThrowDirectionValid(Vector2 velocity)
        {
            return (velocity.x > 0 && velocity.y > 0);
        }


        /// <summary>
        /// Enabling starts the hand demo. Disabling only clears the flag, and callers such as
        /// ObralioFlung hide the hand themselves.
        /// </summary>
        private void SetTutorialMode(bool enabled)
        {
            isTutorial = enabled;
            if (enabled)
            {
                _tutorialHand.DragHandBetweenPoints(TutorialProperties.HandPosition, TutorialProperties.EndHandPosition, TutorialProperties.MOVE_DURATION);
            }
            else
            {

            }
        }

        private void OnComplete()
        {
            TutorialHintCheck();
            SetTutorialMode(false);
        }

        private void TutorialHintCheck()
        {
            lastClickTime = tutorialTime = 0;
        }

        /// <summary>
        /// Emits one particle from each red system.
        /// </summary>
        public void PulseRed()
        {
            foreach(ParticleSystem red in _redParticles)
            {
                red.Emit(1);
            }            
        }
        public void PulseGreen()
        {
            foreach (ParticleSystem green in _greenParticles)
            {
                green.Emit(1);
            }
        }

        /// <summary>
        /// Swaps the renderer's second material slot to the flash material for 0.3 s, then back.
        /// The renderer needs at least two materials. Renderer.materials returns a copied array, so
        /// the array is assigned back each time.
        /// </summary>
        IEnumerator FlashGreen()
        {
            PulseGreen();
            Material[] mats = _greenScreen.materials;
            mats[1] = _greenScreenFlashMat;
            _greenScreen.materials = mats;
            yield return new WaitForSeconds(.3f);
            mats[1] = _greenScreenNormalMat;
            _greenScreen.materials = mats;
        }
        /// <summary>
        /// Waits 1 s, then runs five cycles of a 0.3 s flash followed by 0.7 s of normal material.
        /// The whole effect takes about 6 s.
        /// </summary>
        IEnumerator FlashRed()
        {
            Material[] mats = _redScreen.materials;
            yield return new WaitForSeconds(1f);
            for (int i = 0; i < 5; i++)
            {
                PulseRed();
                mats[1] = _redScreenFlashMat;
                _redScreen.materials = mats;
                yield return new WaitForSeconds(.3f);
                mats[1] = _redScreenNormalMat;
                _redScreen.materials = mats;
                yield return new WaitForSeconds(.7f);
            }            
        }

        protected override void Update()
        {
            base.Update();
            UpdateTimeLeft();

            // Starts the red countdown flash once fewer than 5 s remain, as long as IsPulsing is
            // false and it has not already started.
            if (IsGameRunning && timeLeft < 5 && !IsPulsing() && !flashingRed)
            {
                StartCoroutine(FlashRed());
                flashingRed = true;
            }

            if (gameRunning)
            {
                if (!isTutorial)
                {
                    // Idle time counts only while no hint is shown. Because throws zero both
                    // timers, the hint starts 5 s after the last throw.
                    tutorialTime += Time.deltaTime;
                }

                if (tutorialTime - lastClickTime >= TutorialProperties.INACTIVITY_DURATION && !isTutorial)
                {
                    SetTutorialMode(true);
                }
            }

            if (obralioReleasedList != null && obralioReleasedList.Count > 0)
            {
                for (int i = 0; i < obralioReleasedList.Count; i++)
                {
                    // Flagged entries leave the released queue and go back to the pool.
                    if (obralioReleasedList[i].disposeMe)
                    {
                        Shopkin obralio = obralioReleasedList[i];
                        obralioReleasedList.RemoveAt(i);
                        if (obralio != null)
                        {
                            ReturnObralioToPool(obralio);
                        }
                    }
                }
            }
        }

        protected override void OnGameOver()
        {
            if (isTutorial)
            {
                // The hand is hidden and reset, and its completion callback is cleared so
                // OnComplete no longer runs.
                _tutorialHand.Hide(gameObject, "OnHideComplete");
                _tutorialHand.Reset(gameObject);
                _tutorialHand.AnimationCompleted(null);
            }

            // Reports the best streak, with a streak still running at time-up folded in.
            if (streak > bestStreak) bestStreak = streak;
            QuestController.Instance.AddProgress(ObjectiveType.SmallMart_BagShopkinInARow, Scenes.SmallMart, bestStreak);

            base.OnGameOver();
        }

        public void OnJumpOff(Shopkin obralio)
        {
            ReturnObralioToPool(obralio);
        }

        private void CreateNewObralio()
        {
            // If the score has not changed since the previous spawn, the streak ends and is saved
            // into bestStreak first. For example, with lastScore 5 and score still 5, streak is
            // saved and set to 0. Otherwise lastScore catches up.
            if (score == lastScore)
            {
                if (streak > bestStreak)
                {
                    bestStreak = streak;
                }

                streak = 0;
            }
            else
            {
                lastScore = score;
            }

            currentObralio = GetObralio();

            if (currentObralio != null)
            {
                // Placed at the configured source position before Initialize receives the same
                // move data.
                currentObralio.transform.position = obralioData.shopkinInitMove.sourcePos;
                currentObralio.Initialize(obralioData.shopkinInitMove);
                currentObralio.belt = _conveyorTread;
            }
        }

        private void CreateObralioPool(int size)
        {
            obralioList = new List<Shopkin>();

            for (int i = 0; i < size; i++)
            {
                // Each pool slot gets a randomly chosen prefab. Indexes are appended to the names,
                // so duplicates can be told apart.
                Transform obralioPrefab = obralioData.prefabs[UnityEngine.Random.Range(0, obralioData.prefabs.Count)];
                Shopkin obralio = GameObject.Instantiate(obralioPrefab,
                    ObralioProperties.InitialPosition,
                    obralioPrefab.rotation).GetComponent<Shopkin>();
                obralio.name += i + string.Empty;
                obralioList.Add(obralio);
            }
            obralioCoin = GameObject.Instantiate(_obralioCoinPrefab, ObralioProperties.InitialPosition, _obralioCoinPrefab.transform.rotation).GetComponent<Shopkin>();
        }

        private Shopkin GetObralio()
        {
            if (obralioList.Count > 0)
            {
                Shopkin obralio = obralioList[0];
                // The coin is picked when a roll of 0..99 is below coinSpawnChance (25 means 25%),
                // CoinSpawnAllowed is true, the coin is inactive and the counter is at least 4.
                // The counter is reset to 0 and then incremented to 1, so three regular spawns
                // must pass before the next coin check can succeed. Only regular characters are
                // removed from the list.
                if (UnityEngine.Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed && ! obralioCoin.gameObject.activeSelf && spawnsSinceLastCoin >= 4)
                {
                    coinsSpawned++;
                    spawnsSinceLastCoin = 0;
                    obralio = obralioCoin;
                }
                else
                {
                    obralioList.RemoveAt(0);
                }
                spawnsSinceLastCoin++;
                return obralio;
            }

            // With an empty pool this returns null, and currentObralio stays null.
            return null;
        }

        private void ReturnObralioToPool(Shopkin obralio)
        {
            if (obralio == null)
            {
                return;
            }

            // The coin never joins the list. The Contains check keeps a character that comes back
            // twice, for example through OnJumpOff and the disposeMe path, from being listed
            // twice.
            if (obralio != obralioCoin && !obralioList.Contains(obralio))
            {
                obralioList.Add(obralio);                
            }
            obralio.Dispose();            
        }

        public void OnLootLandOnbag(Shopkin obralio)
        {
            score++;

            streak++;

            MKAudioManager.Play(_audioSuccess);

            StartCoroutine(FlashGreen());
            
            SetScore(score);
            QuestController.Instance.AddProgress(ObjectiveType.SmallMart_BagShopkin, Scenes.SmallMart);
            if (obralioEffects.visualEffect != null)
            {
                ParticleSystem particleVisualEffects = obralioEffects.visualEffect.GetComponent<ParticleSystem>();
                if (particleVisualEffects != null)
                {
                    particleVisualEffects.Play();
                }
            }

            // When the game is not running, the character goes back to the pool immediately
            // instead of waiting for the disposeMe path.
            obralio.disposeMe = true;
            if (!IsGameRunning)
            {
                ReturnObralioToPool(obralio);
            }
        }
    }
}
