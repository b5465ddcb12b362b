/*
 * Runs the memory sequence of the trolley round. An AI picks a run of distinct foods, and each one
 * is shown as a button and thrown onto a dish. The same buttons are then reordered, and the player
 * must click them in the AI's order. ChooseFoodCollectionIE drives one round, pausing the
 * controller's timer and raising aiCurrentlyChosing until the player may act. Each click reaches
 * CompareCollections through the controller. A full match starts CompletedCollectionIE, which
 * lengthens the next sequence and loops back, and a mismatch starts FailedCollectionIE, which ends
 * the game.
 */
namespace Callarix.TrolleyStack
{
    using DG.Tweening;
    using TorvaRa;
    using System.Collections.Generic;
    using UnityEngine;

    public class TrolleyStackGameplayManager : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake. AIChoosing and the controller read it, so this object must have awoken
        /// before they are used.
        /// </summary>
        public static TrolleyStackGameplayManager Instance;

        public delegate void NormalEvent();
        public event NormalEvent OnFoodSpawn;
        public event NormalEvent OnCorrectCollection;
        public event NormalEvent OnIncorrectCollection;
        public event NormalEvent OnCollectionFinished;
        public event NormalEvent OnWaitingChange;

        /// <summary>
        /// Static. It holds the UI Food components the AI picked, in pick order.
        /// </summary>
        public static List<Food> currentAiCollection = new List<Food>();

        /// <summary>
        /// Position in the AI sequence that the next player click is checked against.
        /// CompareCollections advances it and ResetCurrentFoodCollection sets it back to 0.
        /// </summary>
        [SerializeField]
        public int currentFoodCollectionIndex;

        [SerializeField]
        private Transform foodSpawnTransform;
        [SerializeField]
        private Vector3 foodSpawnScale;
        [SerializeField]
        private float foodThrowForce = 2;
        [SerializeField]
        private Transform foodSpawnDirection;
        [SerializeField]
        [Header("Chosing Dish Vars")]
        [Tooltip("The time between the AI chosing foods")]
        private float timeBetweenChoices = 1;
        [Tooltip("The time the ai dish waits before zooming off")]
        [SerializeField]
        private float collectionWaitTime = 1;
        [SerializeField]
        [Tooltip("The delay after animating the AI dish out")]
        private float playerCollectionWaitTime = 0.5f;

        [Tooltip("The distance between the previous food and the next on the dish")]
        [SerializeField]
        [Header("Dish Vars")]
        private float distanceBetweenChoices = 5;
        [Tooltip("The amount of choices the AI will chose")]
        [SerializeField]
        private int hotdogChoicesCount = 3;
        [Tooltip("The amount of choices the AI will chose")]
        [SerializeField]
        private int tacoChoicesCount = 4;
        [Tooltip("The amount of choices the AI will chose")]
        [SerializeField]
        private int burgerChoicesCount = 5;

        [SerializeField]
        private TrolleyStackObralio obralio;
        [HideInInspector]
        public bool playing;
        /// <summary>
        /// True from the start of ChooseFoodCollectionIE until the player may click. The controller
        /// reads it through AIChoosing.
        /// </summary>
        private bool aiCurrentlyChosing;
        /// <summary>
        /// Set on the first mismatch so later clicks are not compared. Only StartGame clears it.
        /// </summary>
        private bool collectionFailed;

        [SerializeField]
        private AudioClip wrongInputSound;
        [SerializeField]
        private AudioClip rummagingSound;
        [SerializeField]
        private AudioClip throwSound;

        [SerializeField]
        [Header("Choices")]
        private Animator choicesAnimator;
        [SerializeField]
        private GameObject[] UIFoodTypes;
        [Header("Completed and failed Vars")]
        [SerializeField]
        private float timeBetweenCompletition = 2;
        [SerializeField]
        private float timeBetweenFailure = 2;
        public int pointPerCorrectFood = 2;
        [Header("Particles")]
        public Poolable completetionParticle;
        public Poolable failureParticle;

        /// <summary>
        /// Pooled food objects thrown during the current sequence; the list is cleared on reset.
        /// </summary>
        private List<Poolable> foodPrefabs = new List<Poolable>();
        /// <summary>
        /// Length of the next AI sequence. It starts at 3, and CompletedCollectionIE raises it by
        /// one up to 5.
        /// </summary>
        private int choicesCount = 3;
        public int completedCollections = 0;

        public static bool AIChoosing
        {
            get { return Instance.aiCurrentlyChosing; }
        }

        private void Awake()
        {
            Instance = this;
            playing = true;
        }

        public void StartGame()
        {
            collectionFailed = false;
            StartCoroutine(ChooseFoodCollectionIE());
        }

        System.Collections.IEnumerator ChooseFoodCollectionIE()
        {
            if (!playing) yield break;

            // The timer stops and clicks count as AI-time until the end of this routine.
            TrolleyStackController.Instance.Pause(true);
            aiCurrentlyChosing = true;
            if (OnWaitingChange != null) OnWaitingChange();

            ResetCurrentFoodCollection();

            obralio.PlayCollectFood();
            yield return new WaitForSeconds(1);

            MKAudioManager.Play(rummagingSound);

            yield return new WaitForSeconds(2);
            choicesAnimator.gameObject.SetActive(true);
            choicesAnimator.SetBool("active", true);
            // One pick happens every timeBetweenChoices seconds. If the game ends mid-sequence,
            // the routine leaves at once.
            for (int i = 0; i < choicesCount; i++)
            {
                yield return new WaitForSeconds(timeBetweenChoices);
                if (playing)
                {
                    RandomlyChooseFood();
                }
                else
                {
                    yield break;
                }
            }

            yield return new WaitForSeconds(timeBetweenChoices);
            choicesAnimator.SetBool("active", false);
            yield return new WaitForSeconds(collectionWaitTime); 
            choicesAnimator.SetBool("active", true);

            // ResetCurrentFoodCollection hid every UI food, so only the foods the AI picked come
            // back, now clickable.
            for (int i = 0; i < UIFoodTypes.Length; i++)
            {
                foreach (Food f in currentAiCollection)
                {
                    if (UIFoodTypes[i].GetComponent<Food>().FoodType == f.FoodType)
                    {
                        UIFoodTypes[i].SetActive(true);
                        UIFoodTypes[i].GetComponent<Food>().Interactable(true);
                    }
                }
            }

            // Each picked button gets a random sibling index from 0 to childCount minus 1, so the
            // on-screen order no longer follows the pick order.
            foreach (Food f in currentAiCollection)
            {
                f.transform.SetSiblingIndex(Random.Range(0, f.transform.parent.childCount));
            }

            yield return new WaitForSeconds(playerCollectionWaitTime);
            TrolleyStackController.Instance.Pause(false);
            aiCurrentlyChosing = false;
            if (OnWaitingChange != null) OnWaitingChange();
        }

        /// <summary>
        /// Clears both sequences, the thrown-object list and the index, and hides every UI food. It
        /// runs at the start of each round and after each sequence ends.
        /// </summary>
        public void ResetCurrentFoodCollection()
        {
            currentAiCollection.Clear();
            TrolleyStackController.currentPlayerCollection.Clear();
            foodPrefabs.Clear();
            currentFoodCollectionIndex = 0;
            foreach (GameObject food in UIFoodTypes)
            {
                food.SetActive(false);
            }
        }

        private void RandomlyChooseFood()
        {
            bool notReplaySame = false;
            int choice = 0;

            // Draws enum indices until one is not yet in the sequence, so every pick is distinct.
            // If the enum had 5 names and 3 were taken, each draw would find a free one 2 times in
            // 5. Once every name is taken, the loop is skipped and choice stays 0. The int cast
            // comparison needs the FoodTypes values to run from 0 in step with their names.
            if (currentAiCollection.Count < System.Enum.GetNames(typeof(FoodTypes)).Length)
            {
                while (!notReplaySame)
                {
                    choice = Random.Range(0, System.Enum.GetNames(typeof(FoodTypes)).Length);

                    bool repeated = false;

                    foreach (Food food in currentAiCollection)
                    {
                        if ((int)food.FoodType == choice)
                        {
                            repeated = true;
                            break;
                        }
                    }

                    if (!repeated)
                    {
                        notReplaySame = true;
                        break;
                    }
                }
            }

            Food newFood = null;
            // Finds the UI button for the drawn type, shows it unclickable, moves it to the last
            // sibling slot and pulses its scale.
            foreach (GameObject food in UIFoodTypes)
            {
                Food foodType = food.GetComponent<Food>();
                if ((int)foodType.FoodType == choice)
                {
                    newFood = foodType;
                    foodType.gameObject.SetActive(true);
                    foodType.Interactable(false);
                    foodType.transform.SetSiblingIndex(foodType.transform.parent.childCount);
                    foodType.transform.DOPunchScale(foodType.transform.localScale * 1.1f, 0.5f, 5, 1);
                    break;
                }
            }
            currentAiCollection.Add(newFood);

            // The y offset is the sequence length, so the first food spawns 1 unit above the base
            // point, the second 2 units, and so on.
            SpawnFoodObject(false, newFood.FoodPrefab, new Vector3(0, (float)currentAiCollection.Count, 0), true, 0.75f);
        }

        public void SpawnFoodObject(bool playerPlate, Poolable foodPrefab, Vector3 position, bool correctFood = true, float delayInSeconds = 0.75f)
        {
            obralio.PlayThrow();
            StartCoroutine(SpawnFoodObjectIE(playerPlate, foodPrefab, position, correctFood, delayInSeconds));
        }

        System.Collections.IEnumerator SpawnFoodObjectIE(bool playerPlate, Poolable foodPrefab, Vector3 position, bool correctFood = true, float delayInSeconds = 0)
        {
            yield return new WaitForSeconds(delayInSeconds);

            MKAudioManager.Play(throwSound);

            // The spawn point is the direction transform's position, shifted 0.6 along negative
            // world x, plus the caller's offset.
            Vector3 spawnOffset = new Vector3(-0.6f, 0, 0);
            var foodObj = ObjectPool.LoadPrefab(foodPrefab, foodSpawnDirection.position+ spawnOffset + position );
            foodObj.transform.localScale = foodSpawnScale;

            var foodRigidbody = foodObj.GetComponent<Rigidbody>();

            // A wrong food gets 85% of the impulse, so a force of 2 becomes 1.7.
            if (correctFood)
                foodRigidbody.AddForce(foodSpawnDirection.forward * foodThrowForce, ForceMode.Impulse);
            else
                foodRigidbody.AddForce(foodSpawnDirection.forward * (foodThrowForce * 0.85f), ForceMode.Impulse);
            
            foodRigidbody.AddTorque(Vector3.forward, ForceMode.Impulse);
            foodPrefabs.Add(foodObj);

            if (OnFoodSpawn != null) OnFoodSpawn();
        }



        /// <summary>
        /// Checks the player's latest pick, which FoodClicked appended just before, against the
        /// AI's food at the same index. After a failure, or once the whole sequence has matched, it
        /// returns false and changes nothing. A wrong pick starts the failure routine. A right pick
        /// advances the index, and the last right pick starts the completion routine.
        /// </summary>
        public bool CompareCollections()
        {
            if (collectionFailed || currentFoodCollectionIndex >= currentAiCollection.Count)
                return false;

            if (currentAiCollection[currentFoodCollectionIndex].FoodType != TrolleyStackController.currentPlayerCollection[currentFoodCollectionIndex].FoodType)
            {
                collectionFailed = true;
                StartCoroutine(FailedCollectionIE());
                return false;
            }
            else
            {
                currentFoodCollectionIndex++;

                if (currentFoodCollectionIndex >= currentAiCollection.Count)
                {
                    StartCoroutine(CompletedCollectionIE());
                }
                
                return true;
            }
        }

        System.Collections.IEnumerator CompletedCollectionIE()
        {
            if(OnCorrectCollection != null) OnCorrectCollection();
            completedCollections++;
            choicesAnimator.SetBool("active", false);
            
            // Sequence length grows 3, 4, 5 and then stays at 5.
            if(choicesCount < 5)
                choicesCount++;

            yield return new WaitForSeconds(timeBetweenCompletition);
            ResetCurrentFoodCollection();

            if (OnCollectionFinished != null) OnCollectionFinished();
            if (currentFoodCollectionIndex >= 3)
            {
                TrolleyStackController.Instance.StopGame();
            }
 
            // The next round starts only if the game did not end during the wait.
            if(playing)
                StartCoroutine(ChooseFoodCollectionIE());
        }

        /// <summary>
        /// A wrong click ends the whole game after timeBetweenFailure seconds, and the sequence is
        /// not retried.
        /// </summary>
        System.Collections.IEnumerator FailedCollectionIE()
        {
            if (OnIncorrectCollection != null) OnIncorrectCollection();

            MKAudioManager.Play(wrongInputSound);
            choicesAnimator.SetBool("active", false);
            yield return new WaitForSeconds(timeBetweenFailure);

            ResetCurrentFoodCollection();
            if (OnCollectionFinished != null) OnCollectionFinished();
            TrolleyStackController.Instance.StopGame();
        }

        void SpawnParticle(Poolable particle, Transform parent)
        {
            ObjectPool.LoadPrefab(particle, parent);
        }


    }
}
