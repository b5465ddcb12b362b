/*
 * Runs a five-round memory-and-rhythm game: a random Petkin character walks in, the buttons pulse
 * through a stored sequence, and the player repeats it by pressing them. One sequence of six
 * button indices and gap timings is built in the first round and reused, and each round shows
 * gamesWon + 2 steps, so a win lengthens the next round and a loss repeats the same length.
 * Presses come back through the RhythmButton callback into ButtonCompletedIE, which ends the round
 * through GameComplete. After five rounds OnGameOver sets score to the number of wins, and an idle
 * player gets a hand-guided replay from Update.
 */
using UnityEngine;
using System.Collections;
using System;
using Callarix.CupcakeShop;

namespace Callarix.PetkinsPark
{
    public class PetkinsParkController : GameController
    {
        [SerializeField]
        GameObject RhythmButtonPrefab;

        [SerializeField]
        Canvas gameCanvas;

        [SerializeField]
        RhythmButton[] buttons;

        [SerializeField]
        private string[] petkins;
        [SerializeField]
        private GameObject coinPrefab;
        [SerializeField]
        private Transform coinSpawn4x3;
        [SerializeField]
        private Transform coinSpawn16x9;

        [SerializeField] private float pulseTime;

        private Animator characterAnimator;

        [SerializeField] private int idleAnimCount;
        [SerializeField] private int[] numCelebrateAnimsForTier;
        [SerializeField] private int[] numDisappointAnimsForTier;
        [SerializeField] private float pulseGapTime;
        [SerializeField]
        AudioClip celebrateSound,disappointSound;

        [SerializeField]
        ParticleSystem correctParticle;

        [SerializeField]
        AudioClip correctSound;

        [SerializeField]
        PetkinsTutorialHand tutorialHand;

        [SerializeField]
        private Transform spawnPoint;
        [SerializeField]
        private Transform standingPoint;

        /// <summary>
        /// Button array indices to press, in order; six entries cover the longest round, gamesWon +
        /// 2 with at most four earlier wins.
        /// </summary>
        private int[] rhythmOrder = new int[6];
        /// <summary>
        /// Seconds to wait before each pulse after the first, each either 0.5 or 0.8.
        /// </summary>
        private float[] rhythmTiming = new float[6];
        /// <summary>
        /// Position of the next expected step in rhythmOrder for the current round; reset to 0 in
        /// GameComplete.
        /// </summary>
        private int buttonsPressed=0;
        /// <summary>
        /// Rounds finished so far, 0 to 5; it also indexes gameResults and spawnCoinForLevel, so it
        /// stays below 5 while a round runs.
        /// </summary>
        private int gamesPlayed=0;
        private int gamesWon=0;

        /// <summary>
        /// Win or loss per round, counted into score by OnGameOver.
        /// </summary>
        private bool[] gameResults = new bool[5];
        /// <summary>
        /// Rounds chosen by PrepareCoinSpawns to show a bonus coin before their first sequence.
        /// </summary>
        private bool[] spawnCoinForLevel = new bool[5];

        /// <summary>
        /// Seconds left before an idle player gets a replay; it counts down only while canRepeat is
        /// true.
        /// </summary>
        float repeatTimer = 0;
       bool canRepeat = false;

        protected override void InitGame()
        {
            base.InitGame();
           
            gameCanvas.worldCamera = Singleton<PanelManager>.Instance.UICamera;
            PrepareCoinSpawns();
            // characterAnimator is assigned before this coroutine's first yield, so it is already
            // set when InitGame returns.
            StartCoroutine(WalkIntoScene());
          
        }

        protected override void FinishedTutorial()
        {
            base.FinishedTutorial();
        }

        protected override void StartGame()
        {
            base.StartGame();
            StartCoroutine(RevealButtonsRoutine());
        }

        IEnumerator RevealButtonsRoutine()
        {
            // The sequence is built and the buttons revealed only in the first round; later rounds
            // reuse the same sequence, so a win only adds one step to what the player already
            // knows.
            if (gamesPlayed == 0)
            {
                FillOrderArray();
                // Cute lil animation to bring out the buttons at the start
                yield return StartCoroutine(RevealButtons());
                
            }
            StartCoroutine(RunOrderReveal());
        }

        IEnumerator WalkIntoScene()
        {
           
            int randomPetkin = UnityEngine.Random.Range(0, petkins.Length);
            // Loads the character prefab by name from Resources under PetkinAnimations, placed at
            // spawnPoint but facing as standingPoint does.
            GameObject petkinCharacter = (GameObject)Instantiate(Resources.Load("PetkinAnimations/" + petkins[randomPetkin]), spawnPoint.position, standingPoint.rotation);
            Hashtable args = new Hashtable();

            args["movetopath"] = false;
            args["position"] = standingPoint.position;
            args["islocal"] = false;
            args["delay"] = 0;
            args["time"] = 1.2f;
            args["easetype"] = "linear";

            // Linear walk to standingPoint over 1.2 seconds, matching the wait below, after which
            // the animator goes to Idle.
            iTween.MoveTo(petkinCharacter, args);
            characterAnimator = petkinCharacter.GetComponent<Animator>();
            characterAnimator.SetTrigger("WalkStart");
            yield return new WaitForSeconds(1.2f);
            characterAnimator.SetTrigger("Idle");
        }

        /// <summary>
        /// Starts the walk back to spawnPoint and returns its length so the caller can wait for it;
        /// it does not wait itself.
        /// </summary>
        float WalkOutOfScene()
        {
            float walkTime = 1.2f;
            Hashtable args = new Hashtable();

            args["movetopath"] = false;
            args["position"] = spawnPoint.position;
            args["islocal"] = false;
            args["delay"] = 0;
            args["time"] = walkTime;
            args["easetype"] = "linear";

            iTween.MoveTo(characterAnimator.gameObject, args);
            characterAnimator.SetTrigger("WalkStart");

            return walkTime;
        }

        #region Button Sequence
        public override float OnGameRestart()
        {
            // Returns 1.3 seconds, the 1.2-second walk plus a 0.1-second margin.
            float outroTime= WalkOutOfScene();
            return outroTime + 0.1f;
        }
        
        void PrepareCoinSpawns()
        {
            int coinsSpawned = 0;
          // No coins are planned when the player's total is within 3 of the blind bag unlock
          // threshold, or when this game has not been played before.
          if(PlayerController.Instance.TotalCoins >= MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold-3 || !PlayerController.Instance.HasGameBeenPlayed(game))
            {
                return;
            }
            // Picks random rounds and counts only those not yet flagged, so coinsToSpawn distinct
            // rounds of the five end up true; with coinsToSpawn 2 the result might be rounds 1 and
            // 4.
            while(coinsSpawned < coinsToSpawn) {
                int randomSpawnIndex = UnityEngine.Random.Range(0, spawnCoinForLevel.Length);
                if (!spawnCoinForLevel[randomSpawnIndex])
                {
                    spawnCoinForLevel[randomSpawnIndex] = true;
                    coinsSpawned++;
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            // Armed for 3 seconds at the end of RunOrderReveal and cleared by any press, so a
            // replay comes only when nothing was pressed after the sequence ended.
            if (canRepeat)
            {
                repeatTimer -= Time.deltaTime;
                if (repeatTimer < 0)
                {
                    canRepeat = false;
                    StartCoroutine(RunOrderReveal(true));
                }
            }
        }

        IEnumerator RevealButtons()
        {
            // Staggered by 0.15 seconds per button, the first included.
            for(int i = 0; i < buttons.Length; i++)
            {
                yield return new WaitForSeconds(0.15f);
                buttons[i].Reveal();
            }
        }

        IEnumerator HideButtons()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                yield return new WaitForSeconds(0.15f);
                buttons[i].Hide();
            }
        }

        void FillOrderArray()
        {
            for (int i = 0; i < rhythmOrder.Length; i++)
            {

                // Each entry is a random button index; only entry 1 is redrawn until it differs
                // from entry 0, so the first two steps use different buttons while later ones may
                // repeat.
                rhythmOrder[i] = UnityEngine.Random.Range(0, buttons.Length);
                if (i == 1) {
                    while (rhythmOrder[1] == rhythmOrder[0])
                    {
                        rhythmOrder[1] = UnityEngine.Random.Range(0, buttons.Length);
                    }
                }

                
            }

            for(int i = 0; i < rhythmTiming.Length; i++)
            {
                // Range with integer bounds excludes the max, so rand is 0 or 1.
                int rand = UnityEngine.Random.Range(0, 2);
                switch (rand)
                {
                    case 0:
                        rhythmTiming[i] = 0.5f;
                        break;
                    case 1:
                        rhythmTiming[i] = 0.8f;
                        break;
                }
            }
        }

        /// <summary>
        /// Plays the current round's sequence, then opens the buttons for input; with repeating
        /// true it skips the coin and walks the tutorial hand over each step.
        /// </summary>
        IEnumerator RunOrderReveal(bool repeating=false)
        {
           
            
        
       

           
            // Each button learns its own array index, the value rhythmOrder stores and the
            // callback reports back; input stays blocked while the sequence plays.
            for(int i = 0; i < buttons.Length; i++)
            {
                buttons[i].ResetCircle(i,pulseTime);
                buttons[i].buttonCallback = ButtonCompleted;
                buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
            // Coins appear only on the first showing of a flagged round, adding 4 seconds before
            // the usual 2-second pause.
            if (spawnCoinForLevel[gamesPlayed]  && !repeating)
            {
                SpawnCoin();
                yield return new WaitForSeconds(4);
            }

            yield return new WaitForSeconds(2);
            // Shows gamesWon + 2 steps; after one win that is three pulses, separated by
            // rhythmTiming[1] and rhythmTiming[2].
            for (int i = 0; i < gamesWon + 2; i++)
            {
                // On a replay the hand appears over the first button and presses it, and the first
                // pulse follows 1 second later.
                if (repeating && i == 0)
                {
                    tutorialHand.ShowHand(buttons[rhythmOrder[i]].transform.position);
                    yield return new WaitForSeconds(0.8f);
                    tutorialHand.PlayHandPress(buttons[rhythmOrder[i]].transform.position);
                    yield return new WaitForSeconds(0.2f);
                }
                if (i != 0)
                {
                    if (repeating)
                    {
                        // The hand moves for 0.3 seconds less than the gap and presses 0.1 seconds
                        // after arriving, so its press lands 0.2 seconds before the pulse; a 0.8
                        // gap moves for 0.5 and presses at 0.6.
                        tutorialHand.PlayHandPress(buttons[rhythmOrder[i]].transform.position, rhythmTiming[i]-0.3f,true);
                    }
                    yield return new WaitForSeconds(rhythmTiming[i]);
                }
                StartCoroutine(buttons[rhythmOrder[i]].PulseCircle());
                if (repeating && i == gamesWon +1)
                {
                    tutorialHand.HideHand();
                }
            }

            // Waits one full pulse so the last pulse finishes before input opens.
            yield return new WaitForSeconds(pulseTime);
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
            repeatTimer = 3;
            canRepeat = true;
        }

        void SpawnCoin()
        {
            #region 16x9 Check
            GameObject newCoin;
            // Screen aspect ratio: 1920x1080 (1.78) is above 1.35 and uses coinSpawn16x9, while
            // 1024x768 (1.33) uses coinSpawn4x3.
            float ratio = (Screen.width * 1.0f) / (Screen.height * 1.0f);
            if (ratio > 1.35f)
            {
                newCoin = Instantiate(coinPrefab, coinSpawn16x9.position, coinSpawn16x9.transform.rotation);
            }
            else
            {
                newCoin = Instantiate(coinPrefab, coinSpawn4x3.position, coinSpawn4x3.transform.rotation);
            }

            CupCakeBonusCoin coin = newCoin.GetComponentInChildren<CupCakeBonusCoin>();
            coin.Enable();
            coin.PlayRight();
            #endregion
        }

        void ButtonCompleted(int buttonIndex, AudioClip buttonSound)
        {
            // Any press cancels a pending replay.
            canRepeat = false;
            StartCoroutine(ButtonCompletedIE(buttonIndex, buttonSound));
        }

       IEnumerator ButtonCompletedIE(int buttonIndex, AudioClip buttonSound)
        {
            characterAnimator.SetInteger("RandomIdle", UnityEngine.Random.Range(0, idleAnimCount));
            // The tier follows wins so far, 1 to 5, and names triggers such as CelebrateTier1; the
            // per-tier count arrays are read at tier - 1.
            int animationTier = gamesWon + 1;
            string celebrateTrigger = "CelebrateTier" + animationTier.ToString();
            string disappointTrigger = "DisappointTier" + animationTier.ToString();
            if (rhythmOrder[buttonsPressed] == buttonIndex)
            {
                AudioController.Instance.PlayOneShotClip(buttonSound);
                buttonsPressed++;
                // The round is won once all gamesWon + 2 steps match; input is shut before the
                // celebration so further presses are not judged.
                if (buttonsPressed == gamesWon+2)
                {
                    for(int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
                    }
                    // From here the particles start at 0.5 seconds, the correct sound at 0.6, and
                    // the celebration at 1.5 with its sound 0.5 seconds later.
                    yield return new WaitForSeconds(0.5f);
                    correctParticle.Play();
                    StartCoroutine(PlaySoundAfterDelay(correctSound, 0.1f));
                    yield return new WaitForSeconds(1f);
                


                    int randomAnimation = UnityEngine.Random.Range(0, numCelebrateAnimsForTier[animationTier - 1]);
                    characterAnimator.SetInteger("RandomCelebrate", randomAnimation);
                    characterAnimator.SetTrigger(celebrateTrigger);
                    StartCoroutine(PlaySoundAfterDelay(celebrateSound, 0.5f));
                    StartCoroutine(GameComplete(true));
                   
                }
            }
            else
            {
                // A single wrong press ends the round as a loss at once.
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
                }
                AudioController.Instance.PlayOneShotClip(disappointSound);
                int randomAnimation = UnityEngine.Random.Range(0, numDisappointAnimsForTier[animationTier-1]);
                characterAnimator.SetInteger("RandomDisappoint", randomAnimation);
                characterAnimator.SetTrigger(disappointTrigger);
                StartCoroutine(GameComplete(false));
            }
        }

        IEnumerator PlaySoundAfterDelay(AudioClip clip, float delay)
        {
            yield return new WaitForSeconds(delay);
            AudioController.Instance.PlayOneShotClip(clip);
        }

       IEnumerator GameComplete(bool win)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
            // Counters are updated before any waiting, so gamesWon already includes this round
            // when the next sequence is shown.
            buttonsPressed = 0;
            gameResults[gamesPlayed] = win;
            if (win)
            {
                gamesWon++;
            }
            // This round's bag counter is marked before gamesPlayed moves on to the next round.
            PetkinsParkUI.Instance.SetGuessResult(gamesPlayed,win);
            gamesPlayed++;
            // After the fifth round the buttons are hidden one by one and the game ends; otherwise
            // the next round starts after 2 seconds.
            if (gamesPlayed == 5)
            {
                yield return new WaitForSeconds(1);
                yield return StartCoroutine(HideButtons());
                yield return new WaitForSeconds(2.5f);
                OnGameOver();
            }
            else {
                yield return new WaitForSeconds(2);
                StartCoroutine(RevealButtonsRoutine());
            }
        }

        protected override void OnGameOver()
        {
            // Score is the number of rounds won, 0 to 5, recomputed from gameResults before the
            // base class handles the end of the game.
            score = 0;
            foreach (bool result in gameResults)
            {
                if (result)
                {
                    score++;
                }
            }
            base.OnGameOver();
        }
        #endregion

    }
}
