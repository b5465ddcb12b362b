/*
 * Runs the seasonal event street, a HubController built from EventStreetSegment entries that each
 * carry music, shopkin pools, spawn points and extra scene objects. Start stores each moon's
 * resting height, hides the moons, starts the game and calls InitGame. InitGame lists the
 * segments, fills every segment with callarix and places the player. Transition switches segments:
 * it crossfades the music, swaps the segments' extra objects, tweens the shared world materials'
 * _Transition value and raises or sinks the moons. Subtracting 500 from a segment's Scenes value
 * gives the 0-2 index used by both the materials and the moons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using DG.Tweening;
using TorvaRa;

namespace Callarix.Hub
{
    public class HubEventController : HubController
    {
        /// <summary>
        /// Segment names in inspector order, filled by InitGame.
        /// </summary>
        private Scenes[] buildings;

        [Header("Event Street")]

        [SerializeField]
        private EventStreetSegment[] segments;
        /// <summary>
        /// Stays Scenes.None until the first Transition, so the first call has no old segment to
        /// hide.
        /// </summary>
        private Scenes currentSegmentName;

        // skybox
        [SerializeField]
        private Material skyMaterial;
        [SerializeField]
        private Material cloudMaterial;
        [SerializeField]
        private Material treeMaterial;
        [SerializeField]
        private Material bgTreeMaterial;
        [SerializeField]
        private Material hedgeMaterial;

        // moons
        [SerializeField]
        private Transform halloweenMoon;
        [SerializeField]
        private Transform christmasMoon;
        [SerializeField]
        private Transform easterMoon;
        /// <summary>
        /// Resting heights read in Start; a moon tweens back to its value when it is shown.
        /// </summary>
        float halloweenTarget;
        float christmasTarget;
        float easterTarget;
        /// <summary>
        /// Duration of the material crossfade; the moon tweens always take one second.
        /// </summary>
        [SerializeField]
        private float transitionTime;

        override protected void Start()
        {
            // Set first because FillCallarixRegular and QuestHolderStreet.Reload read currentGame.
            MasterController.Instance.currentGame = game;

            halloweenTarget = halloweenMoon.position.y;
            christmasTarget = christmasMoon.position.y;
            easterTarget = easterMoon.position.y;
            halloweenMoon.gameObject.SetActive(false);
            christmasMoon.gameObject.SetActive(false);
            easterMoon.gameObject.SetActive(false);
            // Shifts each moon down by its own height plus 40, leaving it at y = -40. For example,
            // a moon at y 25 moves by -65.
            halloweenMoon.position += new Vector3(0, -halloweenTarget - 40);
            christmasMoon.position += new Vector3(0, -christmasTarget - 40);
            easterMoon.position += new Vector3(0, -easterTarget - 40);

            PanelManager.Instance.ReloadAllPanels();
            PanelManager.Instance.ShowPanel<HUDPanel>();
            MasterController.Instance.StartGame(game);

            Physics.gravity = new Vector3(0, -9.81f, 0);
            Time.fixedDeltaTime = 0.02f; // value for 50 fps update

            currentSegmentName = Scenes.None;

            InitGame();
        }

        override protected void InitGame()
        {
            // Init buildings
            buildings = new Scenes[segments.Length];
            // One entry per segment in the same order, so buildings[i] names segments[i].
            for (int i = 0; i < buildings.Length; i++)
            {
                buildings[i] = segments[i].SegmentName;
            }

            // callarix
            FillCallarixRegular();

            // place player
            MoveToLastPlayedGame(true);

            StoreSettingsController.Instance.UpdateLockStatus();
        }

        public void PlayBackgroundMusic(Scenes building)
        {
            MKAudioManager.PlayMusic(GetStreetSegment(building).BackgroundMusic, 0.3f, 1f, true, MKAudioManager.FadeTypes.FadeOutFadeIn);
        }

        EventStreetSegment GetStreetSegment(Scenes building)
        {
            // LINQ First throws if no segment has this name.
            return segments.First(o => o.SegmentName == building);
        }

        override protected void FillCallarixRegular()
        {
            using (AndroidJavaClass androidJC = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                var SDK_INT = androidJC.GetStatic<int>("SDK_INT");
                if (SDK_INT < 19)
                {
                    totalShopkinCount = totalShopkinCountOldDevice;
                }
            }

            // create priority and regular callarix
            foreach (var segment in segments)
            {
                // The lists are copied per segment, so removing names while placing callarix
                // leaves the segment's own arrays intact.
                List<string> priorityCallarix = new List<string>(segment.PriorityCallarix);
                List<string> callarix = new List<string>(segment.Callarix);
                List<Transform> shopkinPositions = new List<Transform>(segment.ShopkinPositions);

                // add Quest Pin if theres an active quest
                QuestSlot[] questSlot = QuestController.Instance.GetActiveQuestSlotsByStreet(game);

                // reset spawn count and bonus coin chance
                int totalCoin = 0;
                int currCoin = MasterController.Instance.GlobalSettings.CoinSpawnCountWalk;
                int coinMax = MKPlayerPrefs.GetInt("ShopkinCoinCount", MasterController.Instance.GlobalSettings.CoinSpawnMaxWalk);
                // The bonus coin shopkin starts as a coin flip. It is then turned off during the
                // tutorial, and also once the walk coin count has reached the stored maximum.
                bool shopkinBonusCoin = UnityEngine.Random.Range(0, 2) == 1 ? true : false;
                if (TutorialManager.Instance.IsTutorialActive)
                {
                    // Don't start the tutorial with a coin so we don't accidentally mix the walk animation.
                    shopkinBonusCoin = false;
                }
                else if (MKPlayerPrefs.HasKey(HUB_COIN_WALK))
                {
                    DateTime lastPlayed = MKPlayerPrefs.GetDate(HUB_COIN_WALK, DateTime.MinValue);
                    double timeElapsed = DateTime.Now.Subtract(lastPlayed).TotalMinutes;

                    if (currCoin >= coinMax)
                    {
                        shopkinBonusCoin = false;
                    }
                    else if (timeElapsed > MasterController.Instance.GlobalSettings.CoinSpawnTimeWalk)
                    {
                        // Once more than CoinSpawnTimeWalk minutes have passed since the last walk
                        // coin, the count resets to 0. For example, with a 30 minute window, a
                        // visit 45 minutes later clears it, while this pass keeps its flip.
                        MasterController.Instance.GlobalSettings.CoinSpawnCountWalk = 0;
                    }
                }
                if (shopkinBonusCoin)
                {
                    // Stamping the time and counting the spawn makes the cap and the reset window
                    // apply on the next fill.
                    MKPlayerPrefs.SetDate(HUB_COIN_WALK, DateTime.Now);
                    MasterController.Instance.GlobalSettings.CoinSpawnCountWalk++;
                }

                List<string> names = new List<string>();
                // Quest-giver names are taken from the ObjectiveCharacter enum and compared as
                // exact strings.
                foreach (var name in Enum<ObjectiveCharacter>.Names)
                {
                    names.Add(name);
                }
                GameObject questHolder = null;
                for (int i = 0; i < totalShopkinCount; i++)
                {
                    GameObject shopkinObject = null;

                    // Stops as soon as either the names or the spawn points run out, so fewer than
                    // totalShopkinCount callarix can appear.
                    if (callarix.Count == 0 || shopkinPositions.Count == 0)
                    {
                        // no more callarix and positions to add
                        break;
                    }

                    // SPAWN BONUS SHOPKIN COIN
                    if (totalCoin < 1 && shopkinBonusCoin)
                    {
                        totalCoin++;
                        shopkinObject = shopkinCoin;
                    }
                    // SPAWN TRACKED SHOPKIN
                    else if (questSlot.Length > 0 && i - totalCoin < questSlot.Length && questSlot[i - totalCoin].Quest.Scenes == segment.SegmentName && !questSlot[i - totalCoin].DisableSlot)
                    {
                        // Removes spaces from the giver's text before comparing it with the enum
                        // names.
                        string questGiver = Regex.Replace(questSlot[i - totalCoin].QuestGiver.ToString(), " ", string.Empty);
                        foreach (string name in names)
                        {
                            // Find the questgiver
                            if (questGiver == name)
                            {
                                Debug.Log("HubCallarix/QuestGiverCallarix/" + name);
                                shopkinObject = Resources.Load<GameObject>("HubCallarix/QuestGiverCallarix/" + name);
                                if (shopkinObject == null)
                                {
                                    break;
                                }
                                Debug.Log(shopkinObject.name);
                                // Removing the name from both pools keeps this character from also
                                // spawning as a priority or regular shopkin.
                                priorityCallarix.Remove(name);
                                callarix.Remove(name);
                                // The holder is kept until the shopkin is spawned below, where it
                                // gets attached.
                                questHolder = Instantiate(questHolderPrefab, transform);
                                QuestHolderStreet questHolderStreet = questHolder.GetComponent<QuestHolderStreet>();
                                questHolderStreet.Scene = MasterController.Instance.currentGame;
                                break;
                            }
                        }
                    }
                    // A quest giver with no prefab leaves the spot to a priority or regular shopkin.
                    if (shopkinObject == null && priorityCallarix.Count > 0)
                    {
                        // add priority shopkin into scene
                        string character = priorityCallarix[UnityEngine.Random.Range(0, priorityCallarix.Count)];
                        shopkinObject = Resources.Load<GameObject>("HubCallarix/" + character);
                        priorityCallarix.Remove(character);
                        callarix.Remove(character);
                    }
                    else if (shopkinObject == null)
                    {
                        // add regular shopkin into scene
                        string character = callarix[UnityEngine.Random.Range(0, callarix.Count)];
                        shopkinObject = Resources.Load<GameObject>("HubCallarix/" + character);
                        priorityCallarix.Remove(character);
                        callarix.Remove(character);
                    }

                    // get random transform position and spawn chosen prefab
                    Transform spawnPoint = shopkinPositions[UnityEngine.Random.Range(0, shopkinPositions.Count)];
                    // Each spawn point is used once per segment.
                    shopkinPositions.Remove(spawnPoint);

                    GameObject go = Instantiate(shopkinObject, spawnPoint.position, spawnPoint.rotation);
                    HubShopkin shopkin = go.GetComponent<HubShopkin>();
                    if (shopkin != null)
                    {
                        shopkin.ConfigureSunglasses(isSummer);
                    }
                    // The shopkin is parented to the spawn point's parent, not to the spawn point
                    // itself.
                    go.transform.SetParent(spawnPoint.parent);

                    if (questHolder != null)
                    {
                        // Uses i - totalCoin, the same slot chosen above, then clears questHolder
                        // so the next shopkin gets no marker.
                        questHolder.GetComponent<QuestHolderStreet>().Initialise(go.transform, questSlot[i - totalCoin], shopkin);
                        questHolder.transform.localEulerAngles = new Vector3(0, 180, 0);
                        questHolder = null;
                    }
                }
            }
        }

        public override void Transition(Scenes newSegmentName)
        {
            EventStreetSegment oldsegment = null;
            if (currentSegmentName != Scenes.None)
            {
                oldsegment = GetStreetSegment(currentSegmentName);
            }
            currentSegmentName = newSegmentName;
            EventStreetSegment segment = GetStreetSegment(currentSegmentName);

            MKAudioManager.PlayMusic(segment.BackgroundMusic, 0.5f, 1f, true, MKAudioManager.FadeTypes.FadeOutFadeIn);
            // enable new games miscellaneous
            foreach (var misc in segment.Miscellaneous)
            {
                misc.SetActive(true);
            }
            // disable old games miscellaneous
            if (oldsegment != null)
            {
                foreach (var misc in oldsegment.Miscellaneous)
                {
                    misc.SetActive(false);
                }
            }

            // Transition world materials
            skyMaterial.DOFloat(currentSegmentName - Scenes.TrickOrTreat, "_Transition", transitionTime);
            cloudMaterial.DOFloat(currentSegmentName - Scenes.TrickOrTreat, "_Transition", transitionTime);
            treeMaterial.DOFloat(currentSegmentName - Scenes.TrickOrTreat, "_Transition", transitionTime);
            bgTreeMaterial.DOFloat(currentSegmentName - Scenes.TrickOrTreat, "_Transition", transitionTime);
            hedgeMaterial.DOFloat(currentSegmentName - Scenes.TrickOrTreat, "_Transition", transitionTime);

            UpdateMoon(currentSegmentName - Scenes.TrickOrTreat);
        }

        //  0 - halloween
        //  1 - christmas
        //  2 - easter
        void UpdateMoon(int transition)
        {
            switch (transition)
            {
                case 0:
                    // The outgoing moon stays enabled so it can be seen sinking;
                    // LerpDownAndDisable turns it off when the tween ends.
                    SetMoonsEnabled(true, true, false);
                    halloweenMoon.DOMoveY(halloweenTarget, 1f);
                    LerpDownAndDisable(christmasMoon);
                    break;
                case 1:
                    // Which moon sinks depends on which one is currently active; the Halloween
                    // branch also covers arriving at 1 when Easter is not shown.
                    if (easterMoon.gameObject.activeSelf)
                    {
                        // transition is going from 2 to 1
                        SetMoonsEnabled(false, true, true);
                        christmasMoon.DOMoveY(christmasTarget, 1f);
                        LerpDownAndDisable(easterMoon);
                    }
                    else
                    {
                        SetMoonsEnabled(true, true, false);
                        christmasMoon.DOMoveY(christmasTarget, 1f);
                        LerpDownAndDisable(halloweenMoon);
                    }
                    break;
                case 2:
                    SetMoonsEnabled(false, true, true);
                    LerpDownAndDisable(christmasMoon);
                    easterMoon.DOMoveY(easterTarget, 1f);
                    break;
                default:
                    Debug.LogError("Moon transition out of bounds: " + transition);
                    break;
            }
        }

        void LerpDownAndDisable(Transform target)
        {
            // Sinks to y = -40 over one second, the same depth Start parks hidden moons at, then
            // deactivates the moon.
            var addTween = target.DOMoveY(-40f, 1f);
            addTween.OnComplete(() =>
            {
                target.gameObject.SetActive(false);
            });
            addTween.Play();
        }

        void SetMoonsEnabled(bool halloween, bool christmas, bool easter)
        {
            halloweenMoon.gameObject.SetActive(halloween);
            christmasMoon.gameObject.SetActive(christmas);
            easterMoon.gameObject.SetActive(easter);
        }
    }
}
