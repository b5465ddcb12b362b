using DG.Tweening;
using TorvaRa;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Callarix.Hub
{
    public class HubController : GameController, IPurchaseListener
    {
        public const string HUB_COIN = "HubCoin";
        public const string HUB_COIN_WALK = "HubCoinWalk";
        public const string QUEST_GIVER_PATH = "QuestGiverCallarix/";

        [HeaderAttribute("Hub")]
        [SerializeField]
        private string folderName;

        [SerializeField]
        protected GameObject streetScene;

        [SerializeField]
        protected GameObject questHolderPrefab;
        
        /// <summary>
        /// How many callarix to spawn in the scene.
        /// </summary>
        [SerializeField]
        [HeaderAttribute("Hub Settings")]
        protected int totalShopkinCount;

        [SerializeField]
        protected int totalShopkinCountOldDevice;

        /// <summary>
        /// The ambient sound to play in the scene.
        /// </summary>
        [SerializeField]
        protected AudioClip ambientSound;

        /// <summary>
        /// Possible locations to spawn the callarix.
        /// </summary>
        [SerializeField]
        protected Transform[] shopkinPositions;

        [SerializeField]
        protected GameObject shopkinCoin;

        /// <summary>
        /// The list of callarix in this scene.
        /// </summary>
        [SerializeField]
        public string[] callarix;
        [SerializeField]
        protected string[] priorityCallarix;

        [SerializeField]
        [HeaderAttribute("Cafe Callarix")]
        protected bool cafeOverride;

        [HeaderAttribute("Store Unlocks")]
        [SerializeField]
        protected GameObject fashionBoutiqueWrapper;
        [SerializeField]
        protected GameObject fashionUnlockParticles;
        [SerializeField]
        protected GameObject itemHuntWrapper;
        [SerializeField]
        protected GameObject itemHuntUnlockParticles;
        [SerializeField]
        protected AudioClip pulseSound;
        [SerializeField]
        protected AudioClip unlockSound;

        public GameObject coin;

        public CameraPan cameraPanner;

        public CamScroll camFollowObject;

        protected bool lockCameraPanning;

        protected float unlockTime;
        protected bool unlockLerp;
        protected float currentValue;
        protected float targetValue;
        protected bool lerpToTargetValue;
        //========Gemporia shop unlock animations
        const float MIN_FASHION_UNLOCK_CLAMP = 0.15f;
        const float MAX_FASHION_UNLOCK_CLAMP = 0.95f;
        
        [SerializeField] protected bool isSummer = false;
        [SerializeField] private int FTUIndexForBuildingUnlock=4;

        public static new HubController Instance
        {
            get
            {
                return Singleton<GameController>.Instance as HubController;
            }
        }
        /// <summary>
        /// In a debug build 10, otherwise the fashion boutique unlock threshold from the global settings.
        /// </summary>
        public int UNLOCK_FASHION
        {
            get
            {
                if (Debug.isDebugBuild)
                {
                    return 10;
                }
                return Singleton<MasterController>.Instance.GlobalSettings.FashionBoutiqueUnlockThreshold;
            }
        }

        public bool IsCameraPanningLocked {
          get { return lockCameraPanning; }
        }

        private void OnEnable()
        {
            MKIAPManager.RegisterListener(this);
            KTAlertView.sharedInstance.AlertViewReturned += AlertViewDelegate;
        }

        private void OnDisable()
        {
            MKIAPManager.UnregisterListener(this);
            KTAlertView.sharedInstance.AlertViewReturned -= AlertViewDelegate;
        }

        private void AlertViewDelegate(int tag, int clickedIndex)
        {
            Time.timeScale = 1f;
            if (clickedIndex == 0)
            {
                Application.OpenURL("http://www.toycompany.example/about/terms-of-use");
            }
        }

        public void ShowStreetScene(bool show)
        {
            streetScene.SetActive(show);
        }

        protected override void InitGame()
        {
            if (!cafeOverride)
            {
                FillCallarixRegular();
            }

            int coinTotalSpawn = 0;
            for (int i = 0; i < 3; i++)
            {
                if (UnityEngine.Random.Range(0f, 1f) < 0.08f)
                {
                    coinTotalSpawn++;
                }
            }

            Debug.Log("Hidden " + coinTotalSpawn + " coins in the street.");

            if (game != Scenes.Cafe)
            {
                for (int i = 0; i < coinTotalSpawn; i++)
                {
                    SpawnCoin(HUB_COIN + i + "Collected", i);
                }
            }
            else
            {
                if (Singleton<TutorialManager>.Instance.IsTutorialActive)
                {
                    Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnCafeOpened);
                }
            }

            MKAudioManager.Play(ambientSound, true, ambientMusicVolume, -1, Vector3.zero);

            // Pan to the last played game.
            MoveToLastPlayedGame(true);

            // Update lock status of the hub interactable stores.
            Singleton<StoreSettingsController>.Instance.UpdateLockStatus();

            // Finish initializing the game.
            InitGameP2();
        }
        protected void InitGameP2()
        {
            Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnReturnToStreet);

            // Update the store unlocks.
            Singleton<StoreSettingsController>.Instance.ValidateUnlockedStores();
            // A store bought before this visit stands unwrapped.
            if (fashionBoutiqueWrapper != null && PlayerController.Instance.GameUnlockFasionBoutique)
            {
                fashionBoutiqueWrapper.SetActive(false);
            }
            if (itemHuntWrapper != null && PlayerController.Instance.GameUnlockItemHunt)
            {
                itemHuntWrapper.SetActive(false);
            }
            Singleton<MasterController>.Instance.firstRunHub = false;
        }

        protected override void Update()
        {
            base.Update();
            if (unlockLerp)
            {
                unlockTime += Time.deltaTime * 0.5f;

                if (unlockTime >=1f)
                {
                    unlockLerp = false;
                }
                
            }
            if (lerpToTargetValue)
            {
                currentValue = Mathf.Lerp(currentValue, targetValue, 3 * Time.deltaTime);
                if (Mathf.Abs(currentValue - targetValue) < 0.001f)
                {
                    lerpToTargetValue = false;
                }
            }
        }

        
        private IEnumerator UnlockStoreRoutine(GameObject wrapper, GameObject particles)
        {
            if (!wrapper.activeSelf)
            {
                yield break;
            }
            if (wrapper == fashionBoutiqueWrapper)
            {
                unlockLerp = true;

                yield return new WaitForSeconds(2f);
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    MKAudioManager.Play(pulseSound, false, 1f, -1f, Vector3.zero);
                    iTween.PunchScale(wrapper, new Vector3(0.1f, 0.02f, 0.02f), 0.45f);
                    yield return new WaitForSeconds(0.75f);
                }
            }
            
            yield return new WaitForSeconds(0.4f);
            MKAudioManager.Play(unlockSound, false, 1f, -1f, Vector3.zero);
            iTween.ScaleTo(wrapper, Vector3.zero, 1f);
            Instantiate(particles, wrapper.transform.position, Quaternion.identity);
            camFollowObject.SetControl(true);
            yield return new WaitForSeconds(1f);
            wrapper.SetActive(false);
        }

        private int CoinsToSpawn()
        {
            var global_settings = Singleton<MasterController>.Instance.GlobalSettings;
            
            float[] chancesCoinsToSpawn = global_settings.CoinChancesWalk;

            int[] valuesCoinsToSpawn = { 1, 2, 3 };

            List<CoinChance> coinChances = new List<CoinChance>();
            float total = 0.0f;
            int slot = 0;
            var accumulative_value = 0;
            foreach (float value in chancesCoinsToSpawn)
            {
                CoinChance newChance = new CoinChance();
                newChance.chance = value;
                accumulative_value += newChance.value;
                newChance.value = accumulative_value;
                
                if (slot == 0)
                {
                    newChance.value = valuesCoinsToSpawn[0];
                }
                if (slot == (chancesCoinsToSpawn.Length - 1))
                {
                    newChance.value = valuesCoinsToSpawn[1];
                }

                newChance.start = total;
                total += newChance.chance;
                newChance.end = total;
                coinChances.Add(newChance);
                
                slot++;
            }
            
            // random to get a float num between (0,total),  e.g 0.931
            float random = UnityEngine.Random.Range(0, total);
            int coinSpawn = 1;
            
            // from coinChances list end.
            for (int i = coinChances.Count - 1; i >= 0; i--)
            {
                if (random > coinChances[i].start)
                {
                    coinSpawn = coinChances[i].value;
                    break;
                }
            }
            return coinSpawn;
        }

        private class CoinChance
        {
            public float start;
            public float chance = 0.5f;
            public float end = 1f;
            public int value = 1;
        }

        public HubInteractableBuilding GetShopForGame(Scenes game)
        {
            return Array.Find(GameObject.FindObjectsOfType<HubInteractableBuilding>(), (b) =>
                        {
                            return b.Game == game;
                        });
        }

        public void SquashBuilding(Scenes game)
        {
            var shop = GetShopForGame(game);
            if (shop != null)
            {
                shop.LoopSquashObject(10);
            }
        }

        protected virtual void FillCallarixRegular()
        {
#if UNITY_ANDROID
            using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                int SDK_INT = version.GetStatic<int>("SDK_INT");
                // KitKat
                if (SDK_INT < 19)
                {
                    totalShopkinCount = totalShopkinCountOldDevice;
                }
            }
#endif

            List<string> callarixListPriority = new List<string>(priorityCallarix);
            List<string> callarixList = new List<string>(callarix);
            List<Transform> callarixPosList = new List<Transform>(shopkinPositions);

            QuestSlot[] quests = Singleton<QuestController>.Instance.GetActiveQuestSlotsByStreet(game);

            int coinsSpawnedWalk = 0;
            int coinWalkCount = Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnCountWalk;
            int coinWalkMax = MKPlayerPrefs.GetInt("ShopkinCoinCount", Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnMaxWalk);
            bool rollCoin = UnityEngine.Random.Range(0, 2) == 1 ? true : false;

            if(Singleton<TutorialManager>.Instance.IsTutorialActive)
            {
                rollCoin =false;
            }
            else if (MKPlayerPrefs.HasKey(HUB_COIN_WALK))
            {
                DateTime outTime = MKPlayerPrefs.GetDate(HUB_COIN_WALK, DateTime.MinValue);
                double diff = System.DateTime.Now.Subtract(outTime).TotalMinutes;
                if (coinWalkCount >= coinWalkMax)
                {
                    rollCoin = false;
                }
                else if (diff > Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnTimeWalk)
                {
                    Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnCountWalk = 0;
                }
            }

            if (rollCoin)
            {
                MKPlayerPrefs.SetDate(HUB_COIN_WALK, System.DateTime.Now);
                ++Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnCountWalk;
            }

            List<string> names = new List<string>();
            foreach (string name in Enum<ObjectiveCharacter>.Names)
            {
                names.Add(name);
            }

            GameObject questHolder = null;
            for (int i = 0; i < totalShopkinCount; i++)
            {
                GameObject prefab = null;
                bool questMissing = false;
                while (prefab == null)
                {
                    if (callarixList.Count == 0 || callarixPosList.Count == 0)
                        break;

                    // insert one coin first.:
                    if (coinsSpawnedWalk < 1 && rollCoin)
                    {
                        coinsSpawnedWalk++;
                        prefab = shopkinCoin;

                    }
                    else if (!questMissing && quests.Length > 0 && (i - coinsSpawnedWalk) < quests.Length
                        && game != Scenes.LilSecretsStreet)
                    {
                    string character = Regex.Replace(quests[(i - coinsSpawnedWalk)].QuestGiver.ToString(), " ", string.Empty);
                        foreach (string name in names)
                        {
                            if (character == name)
                            {
                                prefab = Resources.Load("HubCallarix/QuestGiverCallarix/" + name) as GameObject;
                                if (prefab == null)
                                {
                                    questMissing = true;
                                    break;
                                }
                                callarixListPriority.Remove(name);
                                callarixList.Remove(name);

                                questHolder = Instantiate(questHolderPrefab, this.transform);
                                QuestHolderStreet newQuestHolder = questHolder.GetComponent<QuestHolderStreet>();
                                newQuestHolder.Scene = Singleton<MasterController>.Instance.currentGame;
                                break;
                            }
                        }
                    }
                    else if (callarixListPriority.Count > 0)
                    {
                        string character = callarixListPriority[UnityEngine.Random.Range(0, callarixListPriority.Count)];
                        prefab = Resources.Load("HubCallarix/" + character) as GameObject;
                        callarixListPriority.Remove(character);
                        callarixList.Remove(character);
                    }
                    else
                    {
                        string character = callarixList[UnityEngine.Random.Range(0, callarixList.Count)];
                        prefab = Resources.Load("HubCallarix/" + character) as GameObject;
                        callarixListPriority.Remove(character);
                        callarixList.Remove(character);
                    }
                }

                Transform spawnPoint = callarixPosList[UnityEngine.Random.Range(0, callarixPosList.Count)];
                callarixPosList.Remove(spawnPoint);

                GameObject shopkinTemp = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);

                if (shopkinTemp == null)
                {
                    Debug.Log("Failed to spawn " + prefab);
                    continue;
                }

                HubShopkin hubShopkin = shopkinTemp.GetComponent<HubShopkin>();
                if (hubShopkin != null)
                {
                    hubShopkin.ConfigureSunglasses(isSummer);
                }

                // add item as a child of streetScene tranform.
                shopkinTemp.transform.SetParent(streetScene.transform);

                if (questHolder != null)
                {
                    QuestHolderStreet newQuestHolder = questHolder.GetComponent<QuestHolderStreet>();
                    newQuestHolder.Initialise(shopkinTemp.transform, quests[i - coinsSpawnedWalk], hubShopkin);
                    questHolder.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                    questHolder = null;
                }
            }
        }

        private void SpawnCoin(string coinName, int coin)
        {
            if (MKPlayerPrefs.HasKey(coinName))
            {
                DateTime outTime = MKPlayerPrefs.GetDate(coinName, DateTime.MinValue);
                double diff = System.DateTime.Now.Subtract(outTime).TotalHours;
                if (diff > Singleton<MasterController>.Instance.GlobalSettings.CoinSpawnTimeHidden)
                {
                    AddCoinToObject(coinName, coin);
                }
            }
            else
            {
                AddCoinToObject(coinName, coin);
            }
        }

        private void AddCoinToObject(string coinName, int coin)
        {
            HubInteractableProp[] props = FindObjectsOfType<HubInteractableProp>();
            bool validProp = false;

            if(props.Length == 0)
            {
                return;
            }

            if (Array.TrueForAll(props, p => p.HasCoin() || p.GetType() != typeof(HubInteractableProp)))
            {
                return;
            }

            while (!validProp)
            {
                HubInteractableProp prop = props[UnityEngine.Random.Range(0, props.Length)];
                if (prop.HasCoin() || prop.GetType() != typeof(HubInteractableProp))
                    continue;

                prop.AddCoin(coin);
                validProp = true;
            }
        }

        public void OnPurchaseStart(string itemName)
        {
        }

        public void OnPurchaseSuccess(string itemName)
        {
            Debug.Log("Buy store "+ itemName);
            if (itemName == "mystery_store")
            {

                PlayerController.Instance.GameUnlockFasionBoutique = true;
                PlayerController.Instance.SavePreferences();

                if (fashionBoutiqueWrapper != null)
                {
                    StartCoroutine(UnlockStoreRoutine(fashionBoutiqueWrapper, fashionUnlockParticles));
                }

                return;
            }
            else if (itemName == "party_store")
            {
                Debug.Log("Party unlocked");
                PlayerController.Instance.GameUnlockItemHunt = true;
                PlayerController.Instance.SavePreferences();

                if (itemHuntWrapper != null)
                {
                    StartCoroutine(UnlockStoreRoutine(itemHuntWrapper, itemHuntUnlockParticles));
                }

                return;
            }
        }

        public void OnPurchasesRestored(bool success, int restoreCount)
        {
        }

        public void OnPurchaseFailure(string itemName, PurchaseFailureReason error)
        {
        }

        public void OnRestoreStart()
        {
        }

        public void PanToGameAndOpen(Scenes game)
        {
            cameraPanner.PanToGameAndOpen(game);
        }

        public void PanToGame(Scenes game, TweenCallback callback = null)
        {
            cameraPanner.PanToGame(game, callback, 30f, Ease.OutQuart);
        }
        public void DisableCameraPanning(bool locked) {
          lockCameraPanning = locked;
        }

        public bool MoveToLastPlayedGame(bool ignoreTutorialState = false)
        {
            if(Singleton<TutorialManager>.Instance.IsTutorialActive && !ignoreTutorialState)
            {
                return false;
            }

            HubInteractableBuilding newGame;
            if (Singleton<MasterController>.Instance.LastPlayedGame == Scenes.None || (newGame = GetShopForGame(Singleton<MasterController>.Instance.LastPlayedGame)) == null)
            {
                // Reset the camera position
                Transform mainCameraTransform = Camera.main.transform;
                cameraPanner.SetToX(mainCameraTransform.position.x);
                return false;
            }
            else
            {
                cameraPanner.SetToX(newGame.transform.position.x);
                return true;
            }
        }

        public virtual void Transition(Scenes segmentName)
        {
        }
    }
}
