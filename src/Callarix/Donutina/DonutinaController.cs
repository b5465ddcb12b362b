/*
 * Runs the donut-jumping minigame: a random character jumps in, donut sets roll from a spawn
 * point, and taps make the character jump over them. Spawning is a self-repeating loop: Update
 * starts SpawnDonut whenever the spawnDonut flag is set, and each non-tutorial set raises the flag
 * again after a pause. Scores arrive through delegates handed to each RollingDonut, and the
 * character calls StreakEnded when hit. A scripted tutorial chains coroutines and speech-bubble
 * callbacks, with lockTimer holding the clock and points until it ends. Debug sliders and toggles
 * retune timings and sequences at runtime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorvaRa;
using UnityEngine.UI;

namespace Callarix.Donutina
{
    //Donut = 0, Gap = 1
    public class DonutinaController : GameController
    {
        [Header("Sound Effects")]
        [SerializeField] AudioClip _pointSfx;

        /// <summary>
        /// Each inner array is one set read left to right, where 0 rolls a donut and 1 leaves a
        /// gap. InitGame and ToggleChanged both replace the whole table.
        /// </summary>
        [SerializeField] int[][] spawnSequences;
        [SerializeField] GameObject[] characterPrefabs;
        DonutinaCharacter character;
        [SerializeField] Transform characterSpawn;
        [SerializeField] Transform characterStartPos;

        [SerializeField] GameObject plusOnePrefab;
        [SerializeField] Transform plusOneSpawn;
        [SerializeField] Transform[] donutSpawnPoints;
        /// <summary>
        /// Selects which donutSpawnPoints entry each donut and coin starts from.
        /// </summary>
        int currentSpawnPoint = 0;
        /// <summary>
        /// Grows only while the game runs, and a coin may spawn once it passes 6 seconds.
        /// </summary>
        float timeSinceLastCoin = 0.0f;

        [SerializeField] GameObject[] rollingDonutPrefabs;
        [SerializeField] GameObject rollingCoinPrefab;

        [SerializeField] float stopSpawnTime = 2; // How many seconds before end of game to stop spawning

        /// <summary>
        /// All timings are in seconds. startDelay plus initialDelay passes before rolling begins.
        /// The other three are the pause after a set, after a donut, and for a gap.
        /// </summary>
        float startDelay = .5f;
        float initialDelay = .5f;
        float timeBetweenSets = .7f;
        float timeBetweenDonuts = .2f;
        float timeBetweenGaps = .55f;
        bool spawnDonut;
        /// <summary>
        /// Used by the tutorial tests: set to 1 before a set, raised by ScoredPoint on each clear,
        /// and zeroed by StreakEnded when the character is hit.
        /// </summary>
        int streak;
        int streakAttempts;
        bool pausedForTutorial;
        /// <summary>
        /// While true, UpdateTimeLeft is skipped and ScoredPoint counts the streak without awarding
        /// score. The tutorial holds it true until after the post-tutorial countdown.
        /// </summary>
        bool lockTimer;

        [SerializeField] Slider setSlider;
        [SerializeField] Slider donutSlider;
        [SerializeField] Slider gapSlider;
        [SerializeField] Text setSliderText;
        [SerializeField] Text donutSliderText;
        [SerializeField] Text gapSliderText;

        [SerializeField] Toggle singleToggle;
        [SerializeField] Toggle doubleSingleToggle;
        [SerializeField] Toggle doubleToggle;
        [SerializeField] Toggle doubleDoubleToggle;
        [SerializeField] Toggle tripleToggle;
        [SerializeField] Toggle tripleDoubleToggle;
        [SerializeField] Toggle quaripleToggle;
        [SerializeField] Toggle timeToggle;
        [SerializeField] Toggle testToggle;
        [SerializeField] GameObject testParent;

        /// <summary>
        /// Each random set index is compared against this and redrawn if it matches; 99 matches no
        /// index of the sequence table.
        /// </summary>
        int lastRandomSet = 99;
        /// <summary>
        /// Set by DonutHit; OnTimeUp grants the no-hit objective only while it is still false.
        /// </summary>
        bool hitDonut;

        protected override void InitGame()
        {
            base.InitGame();
            // Donut = 0, Gap = 1
            spawnSequences = new int[][] 
            {
                new int[]{ 0 },
                new int[]{ 0, 1, 0 },
                new int[]{ 0, 0 },
                new int[]{ 0, 0, 1, 0, 0 },
                new int[]{ 0, 0, 0 },
                new int[]{ 0, 0, 1, 0, 0, 1, 0, 0 },
                new int[]{ 0, 0, 0, 0 }
            };

            // The character is picked at random from characterPrefabs and spawned at
            // characterSpawn. It is then handed this controller so it can report streak ends.
            GameObject characterObject = Instantiate(characterPrefabs[UnityEngine.Random.Range(0, characterPrefabs.Length)], characterSpawn.position, characterSpawn.rotation);
            character = characterObject.GetComponent<DonutinaCharacter>();
            character.gameController = this;

            StartCoroutine(JumpIn());
        }

        protected override void StartGame()
        {
            Debug.Log("Start game");
            hitDonut = false;
            base.StartGame();
            // Rolling starts after startDelay + initialDelay (0.5 + 0.5 = 1 second by default),
            // and spawning begins at that point.
            StartCoroutine(StartRolling(startDelay + initialDelay));
        }

        protected override void FinishedTutorial()
        {
            if (playMusic == MusicPlayTime.AfterCountdown)
                PlayBackgroundMusic(0.2f);

            StartCoroutine(ChangeCharacterIn(0.5f));
            StartTutorialGame();
        }

        private void StartTutorialGame()
        {
            // The clock is frozen for the tutorial, and StartRolling is told not to raise
            // spawnDonut, so only the tutorial stages spawn sets.
            lockTimer = true;
            // The tutorial uses a 3-second gap between sets; FirstSpawnAfterTutorial puts it back
            // to 0.7.
            timeBetweenSets = 3;
            character.PauseForTutorial(false);
            StartCoroutine(StartRolling(startDelay + initialDelay, false));
            StartCoroutine(TutorialStageOne());
        }

        private void OnDestroy()
        {
        }

        IEnumerator JumpIn()
        {
            // Freeing X and making the body kinematic lets iTween slide the character in. The 0.35
            // s wait matches the tween time before X is locked again and physics resume.
            character.DisablePositionLockX();
            character.PauseForTutorial(true);
            var args = new Hashtable();
            args["position"] = characterStartPos.position;
            args["time"] = .35f;
            args["easetype"] = "linear";
            iTween.MoveTo(character.gameObject, args);
            yield return new WaitForSeconds(.35f);
            character.EnablePositionLockX();
            character.UnPauseForTutorial();
        }

        IEnumerator JumpOut()
        {
            // Spins the character 390 degrees over 0.5 s, then drops all constraints and walks it
            // 7 units along negative X over 3 s.
            iTween.RotateTo(character.gameObject, new Vector3(0, 390, 0), .5f);
            yield return new WaitForSeconds(.5f);
            character.DisablePositionLockComplete();
            character.PauseForTutorial(true);
            character.StartWalkAnim();
            var args = new Hashtable();
            args["position"] = character.transform.position - new Vector3(7, 0, 0);
            args["time"] = 3f;
            args["easetype"] = "linear";
            iTween.MoveTo(character.gameObject, args);
        }

        protected override void Update()
        {
            base.Update();

            // Nothing below runs until StartRolling sets gameRunning. Touches, spawning and the
            // clock are also ignored after CompleteGameAfterDelay clears it.
            if (gameRunning == false) return;

            timeSinceLastCoin += Time.deltaTime;

            // The flag is cleared before the coroutine starts, so one raise starts exactly one
            // set.
            if (spawnDonut)
            {
                spawnDonut = false;
                StartCoroutine(SpawnDonut());
            }

            CheckForTouch();

            if (lockTimer == false)
                UpdateTimeLeft();
        }

        /// <summary>
        /// Rolls one set. Tutorial callers pass a fixed set with tutorial true, so no next set is
        /// scheduled. Otherwise a random table entry is used and the next set is queued through
        /// spawnDonut.
        /// </summary>
        IEnumerator SpawnDonut(bool tutorial = false, int[] predeterminedSet = null)
        {
            bool shouldSpawnCoin = false;
            // Allows at most one coin per set, and only outside the tutorial. More than 6 seconds
            // must have passed since the last coin, coins must be allowed, and HasGameBeenPlayed
            // must be true for this game.
            if (IsInTutorial() == false && timeSinceLastCoin > 6 && CoinSpawnAllowed && PlayerController.Instance.HasGameBeenPlayed(game))
            {
                shouldSpawnCoin = true;
            }

            int[] moveSet;
            if (predeterminedSet == null)
            {
                int index = UnityEngine.Random.Range(0, spawnSequences.Length);
                while (index == lastRandomSet)
                {
                    index = UnityEngine.Random.Range(0, spawnSequences.Length);
                }
                moveSet = spawnSequences[index];
            }
            else
            {
                moveSet = predeterminedSet;
            }

            // The coin goes to one random slot, and if that slot is a gap no coin appears in this
            // set. For {0, 1, 0}, slot 1 is the gap, so only a draw of 0 or 2 yields a coin.
            int randomCoinPos = UnityEngine.Random.Range(0, moveSet.Length);
            for (int i = 0; i < moveSet.Length; i++)
            {
                // Stops mid-set once the game stops or fewer than stopSpawnTime seconds remain.
                if (gameRunning == false) break;
                if (timeLeft < stopSpawnTime) break;

                if (moveSet[i] == 0 && i == randomCoinPos && shouldSpawnCoin == true)
                {
                    coinsSpawned += 1;
                    timeSinceLastCoin = 0;
                    // The same coin object is reused each time: it is activated and moved to the
                    // spawn point rather than instantiated. It gets both delegates, so a collect
                    // scores and a hit marks the round as having hit a donut.
                    GameObject coin = rollingCoinPrefab;
                    coin.SetActive(true);
                    coin.transform.position = donutSpawnPoints[currentSpawnPoint].position;
                    coin.transform.rotation = donutSpawnPoints[currentSpawnPoint].rotation;
                    coin.tag = "Coin";
                    coin.GetComponent<RollingDonut>().SetPointDelegate(CollectedCoin);
                    coin.GetComponent<RollingDonut>().SetHitDelegate(DonutHit);
                    shouldSpawnCoin = false;
                    yield return new  WaitForSeconds(timeBetweenDonuts);
                }
                else if (moveSet[i] == 0)
                {
                    // A random donut model is instantiated at the spawn point and reports each
                    // clear to ScoredPoint.
                    GameObject donut = Instantiate(rollingDonutPrefabs[UnityEngine.Random.Range(0, rollingDonutPrefabs.Length)], donutSpawnPoints[currentSpawnPoint].position, donutSpawnPoints[currentSpawnPoint].rotation);  
                    donut.GetComponent<RollingDonut>().SetPointDelegate(ScoredPoint);
                    donut.tag = "RollingDonut";
                    yield return new WaitForSeconds(timeBetweenDonuts);
                }
                else
                {
                    // Gaps wait longer than donuts by default, jittered by up to 0.05 s either
                    // way.
                    yield return new WaitForSeconds(timeBetweenGaps + UnityEngine.Random.Range(-.05f, .05f));
                }
            }

            if (tutorial == true) yield break;

            // Raising the flag hands control back to Update, which starts the next set on a later
            // frame if the game is still running.
            yield return new WaitForSeconds(timeBetweenSets + UnityEngine.Random.Range(-.05f,.05f));
            spawnDonut = true;
        }

        protected override void OnTimeUp()
        {
            if (!hitDonut)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Donutina_NoHitDonut, Scenes.Donutina, 1);
            }
            StartCoroutine(CompleteGameAfterDelay());
        }

        IEnumerator CompleteGameAfterDelay()
        {
            // Clearing gameRunning stops spawning, input and the clock. The controller waits 2
            // real seconds, then until no RollingDonut (coin included) is left active, before
            // calling OnGameOver. It waits 2 more seconds before the exit.
            gameRunning = false;
            yield return new WaitForSecondsRealtime(2);
            while (FindObjectsOfType<RollingDonut>().Length > 0)
            {
                yield return new WaitForEndOfFrame();
            }
            OnGameOver();   
            yield return new WaitForSecondsRealtime(2);
            StartCoroutine(JumpOut());
        }

        void SetNextSpawnPoint()
        {
            // Wraps to the first spawn point after the last one.
            if (currentSpawnPoint == donutSpawnPoints.Length - 1)
            {
                currentSpawnPoint = 0;
            }
            else
            {
                currentSpawnPoint++;
            }
        }

        void CheckForTouch()
        {
            // Only the first touch counts, and only its Began phase does anything, making the
            // character jump.
            var touches = InputHelper.GetTouches ();
			if (touches.Count == 0)
				return;

			var firstTouch = touches [0];
			GetTouchPhase (firstTouch);
        }

        public void DonutHit()
        {
            hitDonut = true;
        }

        /// <summary>
        /// Stage one waits 3 s the first time or 1 s on a retry, then rolls a single donut and
        /// shows the hand hint above the character. Everything then freezes until the tap-to-jump
        /// bubble is dismissed.
        /// </summary>
        IEnumerator TutorialStageOne(bool firstTime = true)
        {
            character.PauseForTutorial(false);
            if (firstTime)
            {
                yield return new WaitForSeconds(3);
            }
            else
            {
                yield return new WaitForSeconds(1);
            }
            StartCoroutine(SpawnDonut(true, new int[]{ 0 }));
            yield return new WaitForSeconds(.5f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.Scale(1f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.ClickFingerFast(characterSpawn.transform.position + new Vector3(0, 1.5f, 0));
            yield return new WaitForSeconds(.5f);
            PauseForTutorialStage();
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("Donutina/TapToJump",TutorialCharacter, TutorialStageOneComplete);
        }

        /// <summary>
        /// Dismissing the bubble performs the jump for the player, then blocks further jumps until
        /// landing so no double jump can happen.
        /// </summary>
        void TutorialStageOneComplete()
        {
            UnPauseForTutorialStage();
            character.Jump();
            character.TutorialLockDoubleJump();
            TutorialTestOneIntroComplete();
        }

        void TutorialTestOneIntroComplete()
        {
            StartCoroutine(TutorialStageOneTestingPhase());
            character.UnPauseForTutorial();
        }

        /// <summary>
        /// Two single-donut sets must be cleared in a row. streak starts at 1 and ScoredPoint
        /// raises it to 2 on a clear. A hit sets it to 0, which restarts stage one with the shorter
        /// wait.
        /// </summary>
        IEnumerator TutorialStageOneTestingPhase()
        {
            yield return new WaitForSeconds(2f);

            int requiredValidationJumps = 2;

            for (int i = 0; i < requiredValidationJumps; i++)
            {
                streak = 1;
                StartCoroutine(SpawnDonut(true, new int[]{ 0 }));
                while (streak < 2 && streak != 0 )
                {
                    yield return new WaitForEndOfFrame();
                }

                if (streak == 0)
                {
                    StartCoroutine(TutorialStageOne(false));
                    yield break;
                }

            }

            StartCoroutine(TutorialStageOneCongratulations());

            yield break;
        }

        IEnumerator TutorialStageOneCongratulations()
        {
            // Taps are blocked while physics keeps running, so the character can still land during
            // the message.
            character.PauseForTutorial(false);
            yield return new WaitForSeconds(1);
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("Donutina/DoubleTapToTryJump", tutorialCharacter, TutorialStageOneCongratualtionsComplete);
        }

        void TutorialStageOneCongratualtionsComplete()
        {
            StartCoroutine(TutorialStageTwo());
        }

        /// <summary>
        /// Stage two repeats the stage one prompt with a three-donut set.
        /// </summary>
        IEnumerator TutorialStageTwo()
        {
            character.PauseForTutorial(false);
            yield return new WaitForSeconds(1);
            StartCoroutine(SpawnDonut(true, new int[]{ 0, 0, 0 }));
            yield return new WaitForSeconds(.5f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.Scale(1f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.ClickFingerFast(characterSpawn.transform.position + new Vector3(0, 1.5f, 0));
            yield return new WaitForSeconds(.5f);
            PauseForTutorialStage();
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("Donutina/TapToJump", tutorialCharacter, TutorialStageTwoComplete);
        }

        void TutorialStageTwoComplete()
        {
            UnPauseForTutorialStage();
            character.Jump();
            character.TutorialLockDoubleJump();
            StartCoroutine(TutorialStageThree());
        }

        /// <summary>
        /// Half a second after the assisted jump, jumpCount is set to 1 so the next Jump takes the
        /// double-jump branch. The scene and animation then freeze for the double-tap prompt.
        /// </summary>
        IEnumerator TutorialStageThree()
        {
            yield return new WaitForSeconds(0.5f);

            character.TutorialUnLockDoubleJump();
            PauseForTutorialStage();
            character.PauseAnimation();
            yield return new WaitForSeconds(.1f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.Scale(1f);
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.ClickFingerFast(characterSpawn.transform.position + new Vector3(0, 1.5f, 0));
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("Donutina/DoubleTapToJump",tutorialCharacter, TutorialStageThreeComplete);
        }

        void TutorialStageThreeComplete()
        {
            UnPauseForTutorialStage();
            character.UnPauseAnimation();
            character.Jump();
            character.TutorialLockDoubleJump();
            TutorialTestTwoIntroComplete();
        }

        void TutorialTestTwoIntroComplete()
        {
            StartCoroutine(TutorialStageThreeTestingPhase());
            character.UnPauseForTutorial();
        }

        /// <summary>
        /// Two triple sets must be cleared; streak starts at 1 and reaches 4 after three clears. A
        /// hit returns to stage two.
        /// </summary>
        IEnumerator TutorialStageThreeTestingPhase()
        {
            yield return new WaitForSeconds(1.5f);

            int requiredValidationJumps = 2;

            for (int i = 0; i < requiredValidationJumps; i++)
            {
                streak = 1;
                StartCoroutine(SpawnDonut(true, new int[]{ 0, 0, 0 }));
                while (streak < 4 && streak != 0 )
                {
                    yield return new WaitForEndOfFrame();
                }

                if (streak == 0)
                {
                    StartCoroutine(TutorialStageTwo());
                    yield break;
                }

            }

            StartCoroutine(TutorialStageThreeCongratulations());

            yield break;
        }

        IEnumerator TutorialStageThreeCongratulations()
        {
            character.PauseForTutorial(false);
            yield return new WaitForSeconds(1.5f);
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("Donutina/LetsPlay", tutorialCharacter, TutorialStageThreeCongratualtionsComplete);
        }

        void TutorialStageThreeCongratualtionsComplete()
        {
            StartCoroutine(FirstSpawnAfterTutorial());
        }

        /// <summary>
        /// Normal set spacing is restored while the countdown runs. After 4.5 s the character and
        /// the clock are released.
        /// </summary>
        IEnumerator FirstSpawnAfterTutorial()
        {
            StartCoroutine(Countdown());
            timeBetweenSets = 0.7f;
            yield return new WaitForSeconds(4.5f);
            character.UnPauseForTutorial();
            pausedForTutorial = false;
            lockTimer = false;
        }

        /// <summary>
        /// Freezes the character as kinematic along with every RollingDonut in the scene;
        /// UnPauseForTutorialStage undoes both.
        /// </summary>
        void PauseForTutorialStage()
        {
            pausedForTutorial = true;
            character.PauseForTutorial(true);
            foreach (var donut in FindObjectsOfType<RollingDonut>())
            {
                donut.PauseForTutorial();
            }
        }

        void UnPauseForTutorialStage()
        {
            pausedForTutorial = false;
            character.UnPauseForTutorial();
            foreach (var donut in FindObjectsOfType<RollingDonut>())
            {
                donut.UnPauseForTutorial();
            }
        }

        /// <summary>
        /// Passing false starts the game loop without automatic sets. The parameter shadows the
        /// field, hence this.spawnDonut.
        /// </summary>
        IEnumerator StartRolling(float delay, bool spawnDonut = true)
        {
            yield return new WaitForSeconds(delay);
            gameRunning = true;
            this.spawnDonut = spawnDonut;
        }

        public void ScoredPoint()
        {
            // If character cannot score, do nothing
            if (character.canScorePoint == false) return;
            // if character scores, increase streak
            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Donutina_JumpDonut, Scenes.Donutina, 1);
            streak++;
            // if timer is locked, do not award points but still increase streak
            if (lockTimer == true) return;
            // if timer is unlocked, award points and play appropriate effects
            SpawnPlusOne();
            score++;
            TorvaRa.MKAudioManager.Play(_pointSfx);
            SetScore(score);
        }

        void SpawnPlusOne()
        {
            Instantiate(plusOnePrefab, plusOneSpawn.position, plusOneSpawn.localRotation);
        }

        /// <summary>
        /// Coins add to score and to the coin total, but skip the canScorePoint and lockTimer
        /// checks and the +1 effect.
        /// </summary>
        public void CollectedCoin()
        {
            score++;
            IncreaseCoins(1);
            SetScore(score);
        }

        void GetTouchPhase (Touch touch)
		{
			switch(touch.phase)
			{
			case TouchPhase.Began:
				TouchBegan (touch);
				break;
			case TouchPhase.Moved:
				TouchMoved (touch);
				break;
			case TouchPhase.Ended:
				TouchEnded (touch);
				break;
			}
		}

		void TouchBegan(Touch touch)
		{
            character.Jump();
		}

		void TouchMoved(Touch touch)
		{
			
		}

		void TouchEnded(Touch touch)
		{
			
		}

        /// <summary>
        /// The character calls this on every hit, which also makes a running tutorial test fail.
        /// </summary>
        public void StreakEnded()
        {
            streak = 0;
        }

        public void SliderChanged()
        {
            Debug.Log("SLIDERS CHANGED");
            // The debug sliders overwrite the three timing fields directly, and the labels show
            // each value to two decimals.
            timeBetweenSets = setSlider.value;
            setSliderText.text = "Time between sets = " + setSlider.value.ToString("F2");
            timeBetweenDonuts = donutSlider.value;
            donutSliderText.text = "Time between donuts = " + donutSlider.value.ToString("F2");
            timeBetweenGaps = gapSlider.value;
            gapSliderText.text = "Time between gaps = " + gapSlider.value.ToString("F2");
        }

        public void ToggleChanged()
        {
            Debug.Log("TOGGLES CHANGED");
            // Two passes run over the same toggles: the first counts enabled sets to size the
            // array, the second fills it in the same order. Both passes must test the same
            // toggles. Sets keep their table order, so single and triple on gives {{0}, {0,0,0}}.
            int total = 0;
            if (singleToggle.isOn) total += 1;
            if (doubleSingleToggle.isOn) total += 1;
            if (doubleToggle.isOn) total += 1;
            if (doubleDoubleToggle.isOn) total += 1;
            if (tripleToggle.isOn) total += 1;
            if (tripleDoubleToggle.isOn) total += 1;
            if (quaripleToggle.isOn) total += 1;
            spawnSequences = new int[total][];
            total = 0;
            if (singleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0 };
                total++;
            }
            if (doubleSingleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 1, 0 };
                total++;
            }
            if (doubleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 0 };
                total++;
            }
            if (doubleDoubleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 0, 1, 0, 0 };
                total++;
            }
            if (tripleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 0, 0 };
                total++;
            }
            if (tripleDoubleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 0, 1, 0, 0, 1, 0, 0 };
                total++;
            }
            if (quaripleToggle.isOn)
            {
                spawnSequences[total] = new int[] { 0, 0, 0, 0 };
                total++;
            }
            // Each call with the time toggle on adds another 1000 seconds to the clock.
            if (timeToggle.isOn)
            {
                timeLeft += 1000;
            }
        }

        public void TestUITogglePressed()
        {
            // Shows or hides the test panel to match the toggle.
            if (testToggle.isOn)
            {
                testParent.SetActive(true);
            }
            else
            {
                testParent.SetActive(false);
            }
        }
    }
}
