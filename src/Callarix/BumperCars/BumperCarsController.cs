/*
 * Game controller for the bumper-car mode. At start, it wires scoring and end handlers to each car
 * by tag and sets the playing flag that every car checks before moving. A balloon lost by an AI
 * car adds points and that car's death counts down the AI total; a balloon lost by any other car
 * subtracts points, and its death ends the game. At game over, it reports the score, a no-loss
 * flag and the player's pops to the quest system.
 */
using UnityEngine;

namespace Callarix.BumperCars
{
    public class BumperCarsController : GameController
    {
        [HideInInspector] public bool playing;

        [Header("Bumper Car Vars")]
        public BumperCarsCarMovement[] cars;
        [SerializeField] private int pointsPerPop = 2;
        [SerializeField] private int pointsPerPlayerPop = -1;
        private int currentScore;
        private int aiCarsLeft;

        [Header("Audio")]
        public AudioClip balloonPop;

        /// <summary>
        /// Casts the shared GameController singleton; the cast gives null if the active controller
        /// is another type.
        /// </summary>
        public static BumperCarsController Instance
        {
            get { return Singleton<GameController>.Instance as BumperCarsController; }
        }

        private bool lostBalloon;
        private int balloonsPopped;
        public int BalloonsPoppedByPlayer { get { return balloonsPopped; } set { balloonsPopped = value; } }

        protected override void StartGame()
        {
            base.StartGame();

            // Listen for balloons popped for each car
            foreach (BumperCarsCarMovement car in cars)
            {
                // Cars not tagged Enemy are treated as the player.
                if (car.tag == "Enemy")
                {
                    // Points are added whenever an AI car loses a balloon, whoever caused it.
                    car.OnThisBalloonPopped += AddPoints;
                    car.OnDeath += CarsLeft;
                    aiCarsLeft++;
                }
                else
                {
                    car.OnThisBalloonPopped += MinusPoints;
                    car.OnDeath += OnGameOver;
                }
            }

            playing = true;
        }

        /// <summary>
        /// Running total shown through SetScore and mirrored into score, which OnGameOver reports.
        /// With defaults, three AI pops and one player loss give 2+2+2-1 = 5.
        /// </summary>
        private void AddPoints()
        {
            currentScore += pointsPerPop;
            SetScore(currentScore);
            score = currentScore;
        }

        private void MinusPoints()
        {
            currentScore += pointsPerPlayerPop;
            SetScore(currentScore);
            score = currentScore;

            lostBalloon = true;
        }

        /// <summary>
        /// The game ends when the count reaches zero; with three AI cars, the third death triggers
        /// it.
        /// </summary>
        private void CarsLeft()
        {
            // Remove ai car from amount left
            aiCarsLeft--;

            // If all ai cars are not alive, end game
            if (aiCarsLeft <= 0)
            {
                OnGameOver();
            }
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();

            playing = false;

            // Tell quests amount and player won
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BumperCars_ScorePointsSingle, score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BumperCars_ScorePointsCumulative, score);
            // The no-loss objective is credited only if the player never lost a balloon.
            if (!lostBalloon)
            {
                Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BumperCars_NoLosses, 1);
            }
            // balloonsPopped is raised by the player car on each enemy pop.
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.BumperCars_PopAll, balloonsPopped);
        }
    }
}
