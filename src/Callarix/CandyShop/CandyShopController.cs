/*
 * Runs the candy-catching round: it picks a requested candy group, spawns falling candy from
 * pools, and scores what reaches the bag. Initialize picks the on-screen character. InitGame picks
 * the target candy and sets up the camera, UI and gravity. Countdown shows the request for three
 * seconds and then calls StartGame. While the round runs, Update spawns one candy every
 * candyRespawnTime seconds until the last Spawn.StopSpawingTimeBeforeEnd seconds. CollectCandy
 * scores candies that are in the bag and locks the bag on a fish. The spawned and collected counts
 * of target candy feed the no-miss quest at time up.
 */
using TorvaRa;
using Callarix.ChefClub;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Callarix.CandyShop
{
    public class CandyShopController : GameController
    {

        [SerializeField]
        private ShopkinRendererController.RendererCharacter[] inGameCharacters;
        [SerializeField]
        private CandyBag candyBag;

        [SerializeField]
        private TutorialHand tutorialHand;

        [SerializeField, Header("Candy Spawning")]
        protected List<Candy> candyPool;
        [SerializeField]
        protected List<Candy> coinPool;
        [SerializeField]
        protected Vector2 candySpawnRangeX;
        [SerializeField]
        protected float candySpawnHeight;
        [SerializeField]
        protected Vector2 candySpawnSpeedRange;
        [SerializeField]
        protected float candyRespawnTime;
        [SerializeField]
        protected float candyMaxSpin;
        private int targetCandiesSpawned;
        private int targetCandiesCollected;

        [SerializeField, Header("Sound Effects")]
        private AudioClip collectCandySfx;

        private CandyShopUI.CandyGroup targetCandy;
        private float candySpawnTimeLeft;

        public static CandyShopController Instance => Singleton<GameController>.Instance as CandyShopController;

        protected override void Initialize()
        {
            base.Initialize();
            // Random.Range with ints excludes the upper bound, so any index of the array can be
            // chosen.
            inGameCharacter = inGameCharacters[UnityEngine.Random.Range(0, inGameCharacters.Length)];
        }

        protected override void InitGame()
        {
            // The upper bound 4 is exclusive, so the target is Chocolate, Heart, Sweet or
            // Lollypop, and never Fish or Coin. It is set before base.InitGame runs.
            targetCandy = (CandyShopUI.CandyGroup)UnityEngine.Random.Range(0, 4);
            base.InitGame();
            // An orthographic size is half the visible height, so this makes the visible width 200
            // world units on any screen aspect.
            Camera.main.orthographicSize = 200f / Screen.width * Screen.height / 2f;
            CandyShopUI.Instance.ChangeCandyRequest(targetCandy);
            CandyShopUI.Instance.enabled = true;
            // Physics.gravity acts on 3D rigidbodies, such as the dead fish that CandyBag throws.
            Physics.gravity = new Vector3(0f, -1.8f, 0f);
        }

        protected override void StartGame()
        {
            base.StartGame();
            // Reset at each start, so the quest check in OnTimeUp compares this round only.
            targetCandiesCollected = 0;
            targetCandiesSpawned = 0;
        }

        protected override IEnumerator Countdown()
        {
            CandyShopUI.Instance.ShowRequestedCandy();
            CandyShopUI.Instance.ShowCountDown();
            yield return new WaitForSeconds(3f);
            CandyShopUI.Instance.ShowTrayAndSpeechBubble();
            CandyShopUI.Instance.HideRequestedCandy();
            StartGame();
        }

        protected override void OnTimeUp()
        {
            base.OnTimeUp();
            candyBag.ReturnToCentre();

            // update quests
            if (targetCandiesCollected == targetCandiesSpawned)
            {
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.CandyStore_NoMissRequestedCandy, Scenes.CandyShop, 1);
            }
        }

        protected override void Update()
        {
            base.Update();
            if (!IsGameRunning)
                return;

            UpdateTimeLeft();

            // Spawning stops once less than 3.6 seconds remain.
            if (timeLeft <= 0f || timeLeft < Spawn.StopSpawingTimeBeforeEnd)
                return;

            // The timer starts at zero, so the first candy spawns on the first running frame.
            candySpawnTimeLeft -= Time.deltaTime;
            if (candySpawnTimeLeft <= 0f)
            {
                candySpawnTimeLeft = candyRespawnTime;
                SpawnCandy();
            }
        }

        protected void SpawnCandy()
        {
            Candy candy = null;
            // Random.Range(0, 100) yields 0–99, so a coinSpawnChance of 10 gives a 10% coin
            // chance. Coins never spawn during the tutorial.
            if (!Singleton<TutorialManager>.Instance.IsTutorialActive && CoinSpawnAllowed && UnityEngine.Random.Range(0, 100) < coinSpawnChance)
            {
                candy = coinPool.Find(c => !c.gameObject.activeSelf);
                coinsSpawned++;
            }
            else
            {
                var candyList = candyPool.FindAll(c => !c.gameObject.activeSelf);
                candy = candyList[UnityEngine.Random.Range(0, candyList.Count)];
            }

            Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range(candySpawnRangeX.x, candySpawnRangeX.y), candySpawnHeight, 0);
            // Raises the spawn point in 0.4 steps until no 3D or 2D collider lies within 0.07 of
            // it. For example, an occupied point at height h tries h+0.4, then h+0.8.
            while (Physics.CheckSphere(spawnPosition, 0.07f) || Physics2D.OverlapCircle(spawnPosition, 0.07f) != null)
                spawnPosition.y += Spawn.PreventOverlapHeight;


            // Passes whether this candy is the target, its position, a spin in 0..candyMaxSpin and
            // a speed from candySpawnSpeedRange.
            candy.Initialize(candy.group == targetCandy, spawnPosition, UnityEngine.Random.value * candyMaxSpin, UnityEngine.Random.Range(candySpawnSpeedRange.x, candySpawnSpeedRange.y));
            if (candy.group == targetCandy)
                targetCandiesSpawned++;
        }

        public void CollectCandy(Candy candy)
        {
            // Candies not flagged as in the bag are ignored and stay active.
            if (!candy.isInBag)
                return;

            // A fish scores nothing; it is hidden and the bag is locked.
            if (candy.group == CandyShopUI.CandyGroup.Fish)
            {
                candy.gameObject.SetActive(false);
                candyBag.LockBag();
            }
            else
            {
                if (candy.group == targetCandy)
                {
                    // update quests
                    Singleton<QuestController>.Instance.AddProgress(ObjectiveType.CandyStore_RequestedCandy, Scenes.CandyShop, 1);
                    targetCandiesCollected++;

                    MKAudioManager.Play(this.collectCandySfx, false, 1f);
                    candyBag.PlayParticles();
                    // The target scores 3, a coin scores 1 plus a coin, and any other candy scores
                    // 1.
                    score += 3;
                }
                else if (candy.group == CandyShopUI.CandyGroup.Coin)
                {
                    IncreaseCoins(1);
                    score += 1;
                }
                else
                {
                    score += 1;
                }
                SetScore(score);
                candy.gameObject.SetActive(false);
            }
        }

        public void DespawnCandy(Candy candy)
        {
            candy.gameObject.SetActive(false);
        }

        private void SetTutorialMode(bool enabled)
        {
            if (enabled)
            {
                tutorialHand.DragHandBetweenPoints(candyBag.transform.position + new Vector3(0f, 0.5f, 0f), candyBag.transform.position + new Vector3(1.1f, 0.5f, 0f), TutorialProperties.AnimationTime);
            }
            else
            {
                tutorialHand.Reset(this.gameObject);
            }
        }
    }
}
