/*
 * Keeps score for the trolley round on top of GameController and passes player clicks to
 * TrolleyStackGameplayManager. FoodClicked records each pick in a shared list and asks the manager
 * to compare it with the AI's sequence. A correct pick adds points and may attach a bonus coin,
 * and the food is thrown either way. A failed sequence makes the manager call StopGame, whose
 * OnGameOver files quest progress and clears the manager's playing flag.
 */
namespace Callarix.TrolleyStack
{
    using TorvaRa;
    using System.Collections.Generic;
    using UnityEngine;

    public class TrolleyStackController : GameController
    {
        /// <summary>
        /// Null when the registered GameController is not a TrolleyStackController, because of the
        /// as cast.
        /// </summary>
        public static TrolleyStackController Instance
        {
            get
            {
                return Singleton<GameController>.Instance as TrolleyStackController;
            }
        }

        /// <summary>
        /// Static, and cleared by the manager's ResetCurrentFoodCollection for each new sequence.
        /// Its indexes line up with the AI's list for the comparison.
        /// </summary>
        public static List<Food> currentPlayerCollection = new List<Food>();
               
        int currentScore = 0;

        protected override void StartGame()
        {
            base.StartGame();
            TrolleyStackGameplayManager.Instance.StartGame();
        }

        public bool FoodClicked(Food foodPressed)
        {
            bool answer = false;
            // While the AI is picking, the click is not recorded and true is returned, so the
            // button shows the correct mark.
            if (!TrolleyStackGameplayManager.AIChoosing)
            {
                currentPlayerCollection.Add(foodPressed);

                answer = TrolleyStackGameplayManager.Instance.CompareCollections();
                if (answer)
                {
                    // Each correct food adds pointPerCorrectFood, so 2 points a food gives 6 after
                    // three correct picks. score is set as well because OnGameOver reads it.
                    currentScore += TrolleyStackGameplayManager.Instance.pointPerCorrectFood;
                    SetScore(currentScore);
                    this.score = currentScore;

                    TrolleyStackGameplayManager.Instance.SpawnFoodObject(true, foodPressed.FoodPrefab, new Vector3(0, 0, 0), true, 0.75f);

                    // Random.Range(0, 100) yields 0 to 99, so coinSpawnChance acts as a percent: a
                    // value of 25 passes on 25 of the 100 values.
                    if (coinsSpawned < coinsToSpawn && UnityEngine.Random.Range(0, 100) < coinSpawnChance)
                    {
                        coinPrefab.transform.SetParent(foodPressed.transform);
                        coinPrefab.transform.localPosition = UnityEngine.Vector3.zero;
                        coinPrefab.transform.localEulerAngles = UnityEngine.Vector3.zero;
                        coinPrefab.SetActive(true);
                        coinsSpawned++;

                        Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.Common_BonusCoin, 1); 
                    }

                }
                else
                {
                    TrolleyStackGameplayManager.Instance.SpawnFoodObject(true, foodPressed.FoodPrefab, new Vector3(0, 0, 0), false, 0.75f);
                }
            }
            else
            {
                answer = true;
            }
            return answer;
        }

        protected override void InitGame()
        {
            Register();
            base.InitGame();
        }

        protected override void Update()
        {
            base.Update();

            // Pause(true) clears gameRunning, so the timer stands still while the AI is choosing.
            if (!gameRunning) return;

            UpdateTimeLeft();
        }

        public override void StopGame()
        {
            base.StopGame();
            OnGameOver();
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();

            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrolleyStack_SequencesSingle, Scenes.TrolleyStack, TrolleyStackGameplayManager.Instance.completedCollections);
            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrolleyStack_SequencesCumulative, Scenes.TrolleyStack, TrolleyStackGameplayManager.Instance.completedCollections);

            // Four or more completed sequences in one game advance the combined objective, and
            // fewer reset it.
            if (TrolleyStackGameplayManager.Instance.completedCollections >= 4)
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrolleyStack_SequencesCombined, Scenes.TrolleyStack, 1);
            else
                Singleton<QuestController>.Instance.ResetProgress(ObjectiveType.TrolleyStack_SequencesCombined);


            if (Singleton<StoreSettingsController>.Instance.GetCoinsForScoreInGame(Singleton<MasterController>.Instance.currentGame, score) >= 10)
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.TrolleyStack_PerfectRoundsCumulative, Scenes.TrolleyStack, 1);
            else
                Singleton<QuestController>.Instance.ResetProgress(ObjectiveType.TrolleyStack_PerfectRoundsCumulative);
            
            // Clearing playing keeps the manager's round coroutines from starting or continuing
            // another sequence.
            TrolleyStackGameplayManager.Instance.playing = false;

        }
        
        public void Pause(bool pause)
        {
            gameRunning = !pause;
        }

    }
}
