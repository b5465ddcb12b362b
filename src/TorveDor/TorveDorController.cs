/*
 * Runs a sling game session. It gathers every SlingLevel in the loaded scenes by difficulty, then
 * plays a set number of distinct random levels at each difficulty in turn, starting from Easy. A
 * level reports success or failure through OnLevelComplete: success adds to the score and moves
 * on, failure ends the game, and finishing the last Hard level wins. Perfect levels, meaning those
 * with no failed attempts, and the current streak of them are reported to QuestController, partly
 * as they happen and partly at game over.
 */
using Parse;
using Callarix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace TorveDor
{
    public class TorveDorController : GameController
    {
        [HideInInspector]
        [SerializeField]
        private List<SlingLevel> easyLevels;
        [SerializeField]
        [HideInInspector]
        List<SlingLevel> hardLevels;
        /// <summary>
        /// Levels started at the current difficulty, including the one in play.
        /// </summary>
        private int levelsAtCurrentDifficulty;
        /// <summary>
        /// Indices already drawn at this difficulty, so no level repeats within it.
        /// </summary>
        private List<int> levelsUsedAtDifficulty;
        [HideInInspector]
        [SerializeField]
        List<SlingLevel> mediumLevels;
        [HideInInspector]
        [SerializeField]
        private int num_easy_levels;
        [HideInInspector]
        [SerializeField]
        private int num_hard_levels;
        [SerializeField]
        [HideInInspector]
        private int num_medium_levels;

        /// <summary>
        /// How many levels to play at the current difficulty; availableLevels is the size of the
        /// list drawn from.
        /// </summary>
        private int max;
        private int availableLevels;
        private int perfectLevels;
        private int perfectInARow;

        private LevelDifficulty currentDifficulty;

        private Transform player;

        public int NumEasyLevels
        {
            get { return num_easy_levels; }
            set { num_easy_levels = value; }
        }

        public int NumMediumLevels
        {
            get { return num_medium_levels; }
            set { num_medium_levels = value; }
        }

        public int NumHardLevels
        {
            get { return num_hard_levels; }
            set { num_hard_levels = value; }
        }

        public SlingLevel CurrentLevel { get; private set; }

        protected override void Start()
        {
            base.Start();
            UpdateLevels();
            levelsAtCurrentDifficulty = 0;
            levelsUsedAtDifficulty = new List<int>();
            currentDifficulty = LevelDifficulty.Easy;
            player = GameObject.FindGameObjectWithTag("Player").transform;

            max = NumEasyLevels;
            availableLevels = easyLevels.Count;
            PickAndInitialiseLevel();
            perfectLevels = 0;
        }

        public void UpdateLevels()
        {
            if (easyLevels == null)
            {
                easyLevels = new List<SlingLevel>();
            }

            if (mediumLevels == null)
            {
                mediumLevels = new List<SlingLevel>();
            }

            if (hardLevels == null)
            {
                hardLevels = new List<SlingLevel>();
            }

            easyLevels.Clear();
            mediumLevels.Clear();
            hardLevels.Clear();

            // FindObjectsOfTypeAll also returns inactive objects and assets. Requiring a loaded
            // scene keeps only level objects in open scenes, inactive ones included.
            foreach (SlingLevel level in Resources.FindObjectsOfTypeAll(typeof(SlingLevel)))
            {
                if (level == null || !level.gameObject.scene.isLoaded)
                {
                    continue;
                }

                switch (level.Difficulty)
                {
                    case LevelDifficulty.Easy:
                        easyLevels.Add(level);
                        break;
                    case LevelDifficulty.Medium:
                        mediumLevels.Add(level);
                        break;
                    case LevelDifficulty.Hard:
                        hardLevels.Add(level);
                        break;
                }
            }

            // Keeps each count within its list so the draw loop can find an unused index: asking
            // for 5 easy levels when 3 exist gives 3.
            num_easy_levels = Mathf.Clamp(num_easy_levels, 0, easyLevels.Count);
            num_medium_levels = Mathf.Clamp(num_medium_levels, 0, mediumLevels.Count);
            num_hard_levels = Mathf.Clamp(num_hard_levels, 0, hardLevels.Count);
        }

        private void PickAndInitialiseLevel()
        {
            // Once the quota is reached, this moves to the next LevelDifficulty value and resets
            // the counters. An Easy quota of 0 skips Easy on the first pick.
            if (levelsAtCurrentDifficulty >= max)
            {
                currentDifficulty++;
                levelsAtCurrentDifficulty = 0;
                levelsUsedAtDifficulty.Clear();

                switch (currentDifficulty)
                {
                    case LevelDifficulty.Easy:
                        max = NumEasyLevels;
                        availableLevels = easyLevels.Count;
                        break;
                    case LevelDifficulty.Medium:
                        max = NumMediumLevels;
                        availableLevels = mediumLevels.Count;
                        break;
                    case LevelDifficulty.Hard:
                        max = NumHardLevels;
                        availableLevels = hardLevels.Count;
                        break;
                }
            }

            levelsAtCurrentDifficulty++;

            // Pick next level
            var level = -1;
            // Random.Range on ints excludes the upper bound, so indices run from 0 to
            // availableLevels - 1. Drawing repeats until an unused index comes up.
            while (level == -1 || levelsUsedAtDifficulty.Contains(level))
            {
                level = Random.Range(0, availableLevels);
            }
            levelsUsedAtDifficulty.Add(level);

            // The previous level object is deactivated before the next one is set up.
            if (CurrentLevel != null)
            {
                CurrentLevel.DeinitialiseLevel();
            }

            switch (currentDifficulty)
            {
                case LevelDifficulty.Easy:
                    CurrentLevel = easyLevels[level];
                    break;
                case LevelDifficulty.Medium:
                    CurrentLevel = mediumLevels[level];
                    break;
                case LevelDifficulty.Hard:
                    CurrentLevel = hardLevels[level];
                    break;
            }

            Debug.Log("Picked Level " + CurrentLevel);
            CurrentLevel.InitialiseLevel(player, this);
        }

        public void OnLevelComplete(bool success)
        {
            StartCoroutine(OnLevelCompleteIE(success));
        }

        private IEnumerator OnLevelCompleteIE(bool success)
        {
            yield return new WaitForSeconds(1f);

            if (success)
            {
                score += 1;

                // An AttemptsUsed of 0 means no failures, which counts as perfect. Any failure
                // resets the in-a-row quest and the streak.
                if (CurrentLevel.AttemptsUsed == 0)
                {
                    QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_CompleteLevelOneAttempt, 1);
                    perfectLevels++;
                    perfectInARow++;
                }
                else
                {
                    QuestController.Instance.ResetProgress(ObjectiveType.Sling_PerfectInARow);
                    perfectInARow = 0;
                }

                // levelsAtCurrentDifficulty equals max only after the last Hard level of the
                // quota.
                if (currentDifficulty == LevelDifficulty.Hard && levelsAtCurrentDifficulty == max)
                {
                    // YOU WIN!
                    QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_CompleteAllLevels, 1);
                    QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_CompleteLevels, 1);

                    OnGameOver();
                    yield break;
                }

                SlingUI.Instance.ShowTransition();
                yield return new WaitForSeconds(2f);

                // gameRunning is false while the next level is set up behind the transition panel,
                // so Player ignores input and skips collision checks until it is set back.
                gameRunning = false;
                PickAndInitialiseLevel();
                yield return new WaitForSeconds(2f);
                SlingUI.Instance.HideTranstition();
                gameRunning = true;

                // Completed-level progress is reported after the transition, or in the win branch
                // above for the last level.
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_CompleteLevels, 1);
            }
            else
            {
                OnGameOver();
            }
        }

        /// <summary>
        /// Reports the session's perfect-level total and the streak still running at game over.
        /// </summary>
        protected override void OnGameOver()
        {
            base.OnGameOver();
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_CompleteLevelOneAttemptSingle, perfectLevels);
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Sling_PerfectInARow, perfectInARow);
            Debug.Log("Game Over : " + gameRunning);
        }
    }
}
