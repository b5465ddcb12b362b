/*
 * Holds one level's difficulty, attempt count and start point, and tracks the attempts left while
 * the level is active. InitialiseLevel shows the level, refills the attempts and sends the player
 * to the start. FailedLevel spends an attempt and either restarts or reports failure to the
 * controller, while FinishedLevel reports success.
 */
using UnityEngine;

namespace TorveDor
{
    public class SlingLevel : MonoBehaviour
    {
        [SerializeField]
        private LevelDifficulty difficulty;

        [SerializeField]
        [Range(0, 5)]
        private int attempts;

        [SerializeField]
        private Transform startPosition;

        public bool IsExpanded { get; set; }

        public LevelDifficulty Difficulty
        {
            get { return difficulty; }
            set { difficulty = value; }
        }

        public int Attempts
        {
            get { return attempts; }
            set { attempts = value; }
        }

        /// <summary>
        /// Example: 3 attempts with one failure leaves 2, so 1 is used. A value of 0 marks a level
        /// cleared on the first try.
        /// </summary>
        public int AttemptsUsed { get { return attempts - remaining_attempts; } }

        public Transform StartPosition
        {
            get { return startPosition; }
            set { startPosition = value; }
        }

        private int remaining_attempts;
        private TorveDorController controller;
        private Transform player;

        public void InitialiseLevel(Transform player, TorveDorController controller)
        {
            gameObject.SetActive(true);
            remaining_attempts = attempts;
            SlingUI.Instance.ShotsLeft = remaining_attempts;
            this.player = player;
            this.controller = controller;
            ResetLevel();
        }

        public void DeinitialiseLevel()
        {
            gameObject.SetActive(false);
        }

        private void ResetLevel()
        {
            Debug.Log("Moving Player to start position");
            player.GetComponent<Player>().LevelStart(startPosition.position);
        }

        public void FinishedLevel()
        {
            controller.OnLevelComplete(true);
        }

        public void FailedLevel()
        {
            remaining_attempts--;
            SlingUI.Instance.ShotsLeft = remaining_attempts;

            // With attempts set to 1 or 0, the first failure ends the run through the controller.
            if (remaining_attempts <= 0)
            {
                controller.OnLevelComplete(false);
                return;
            }
            ResetLevel();
        }
    }
}
