/*
 * Runs one round of the surfing game on top of GameController. InitGame lays out the opening
 * waves and holds them still through the countdown; StartGame lets the board steer and the waves
 * roll. Each wave a segment finishes counts as survived and scores, and may reveal a coin. The
 * round has no timer: it ends when a moving obstacle hits the board (SurfObstacle calls EndGame),
 * which stops the waves, reports the score quests and shows the end screen after the crash.
 */
using System.Collections;
using TorvaRa;
using UnityEngine;

namespace Callarix.Surfing
{
    public class SurfGameController : GameController
    {
        [SerializeField] private SurfboardController surfboard;
        [SerializeField] private SurfRandomObjectSpawner spawner;

        /// <summary>
        /// Segments placed one under another at the start of a round.
        /// </summary>
        [SerializeField] private int startingSegments = 2;
        [SerializeField] private int scorePerWave = 1;

        /// <summary>
        /// Seconds between the crash and the end screen, so the crash animation can play.
        /// </summary>
        [SerializeField] private float gameOverDelay = 1.5f;

        /// <summary>
        /// Casts the shared GameController singleton, so it yields null whenever that singleton is
        /// a different controller type.
        /// </summary>
        public static new SurfGameController Instance
        {
            get { return Singleton<GameController>.Instance as SurfGameController; }
        }

        /// <summary>
        /// The spawner must have run its Start (filling its pool) before this, so it sits before
        /// the controller in the scene. Its Update moves the first active segment every frame, so
        /// the opening segments are laid out here, and the spawner is switched off until StartGame.
        /// </summary>
        protected override void InitGame()
        {
            base.InitGame();

            if (surfboard != null)
                surfboard.EnableMovement = false;

            if (spawner == null)
                spawner = SurfRandomObjectSpawner.Instance;
            if (spawner != null)
            {
                spawner.SpawnStartingSegments(startingSegments);
                spawner.Running = false;
                spawner.enabled = false;
            }
        }

        protected override void StartGame()
        {
            base.StartGame();

            if (surfboard != null)
                surfboard.EnableMovement = true;

            if (spawner != null)
            {
                spawner.enabled = true;
                spawner.Running = true;
            }
        }

        /// <summary>
        /// Called by a segment when it is cleaned up. Waves that finish after the crash do not
        /// count.
        /// </summary>
        public void SurvivedWave()
        {
            if (!gameRunning)
                return;

            score += scorePerWave;
            SetScore(score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Surfing_SurviveWaves, 1);

            // Random.Range with ints gives 0 to 99, so coinSpawnChance acts as a percentage. The
            // coin object pays itself out once shown.
            if (coinPrefab != null && Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed)
            {
                coinPrefab.SetActive(true);
                coinsSpawned++;
                Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Surfing_RevealCoins, 1);
            }
        }

        /// <summary>
        /// Called by an obstacle that hits the board. Only the first crash of a running round
        /// counts.
        /// </summary>
        public void EndGame()
        {
            if (!gameRunning)
                return;

            StopGame();
            StartCoroutine(GameOverAfter(gameOverDelay));
        }

        public override void StopGame()
        {
            base.StopGame();

            if (surfboard != null)
                surfboard.EnableMovement = false;

            if (spawner != null)
            {
                spawner.Running = false;
                spawner.StopMovement();
                // The spawner scrolls its segments in Update, so switching it off holds them.
                spawner.enabled = false;
            }

            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Surfing_ScorePointsSingle, score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Surfing_ScorePointsCumulative, score);
        }

        private IEnumerator GameOverAfter(float delay)
        {
            yield return new WaitForSeconds(delay);
            OnGameOver();
        }
    }
}
