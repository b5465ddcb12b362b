/*
 * Runs ShelfRunner rounds on top of Callarix.GameController. InitGame builds the NPC and particle
 * pools, picks the player's family and member, and sets up npcUsage, which marks every sprite
 * currently in play. Update steps a Timer: every 10 seconds it spawns a free member of the
 * player's family, and every 2 seconds it spawns either a coin from the last family or a member of
 * another family. Each spawn goes in a random lane different from the previous one. NPCs call back
 * through MemberCollected, CoinCollected, StopGame and RequestPool, which returns them to the
 * pools and frees their slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ShelfRunner
{
    public class ShelfRunnerManager : Callarix.GameController
    {
#region Attributes
        /// <summary>
        /// World distance between adjacent lanes, scaled by the lane value in GetLaneHeight.
        /// </summary>
        [SerializeField]
        private float laneSeparation;

        [SerializeField]
        private Transform laneCenter;

        [SerializeField]
        private Transform leftMarker;

        [SerializeField]
        private Transform rightMarker;

        [SerializeField]
        private Transform npcPrefab;

        [SerializeField]
        private ParticleSystem particlePrefab;

        [SerializeField]
        private List<Sprite> npcSprites;

        /// <summary>
        /// Index in npcSprites of each family's first sprite. Family f member s uses
        /// npcSprites[familyStartIndexes[f] + s]; for example, a start of 4 and member 2 give
        /// sprite 6.
        /// </summary>
        [SerializeField]
        private List<int> familyStartIndexes;

        /// <summary>
        /// Member count per family. The last family holds the coins: random family picks exclude
        /// it, and the coin spawner draws only from it.
        /// </summary>
        [SerializeField]
        private List<int> familySizes;

        [SerializeField]
        private Player player;

        private ObjectPool<NPC> npcPool;
        private ObjectPool<ParticleSystem> particlePool;

        private Timer timer;

        /// <summary>
        /// Seconds between non-family spawns (coins or other families).
        /// </summary>
        readonly private double timeToSpawnOther = 2;
        /// <summary>
        /// Seconds between spawns from the player's own family.
        /// </summary>
        readonly private double timeToSpawnFamily = 10;

        /// <summary>
        /// One bool array per family, true where that member is on screen or is the player's own
        /// sprite. Spawners skip true slots and RequestPool clears them.
        /// </summary>
        private List<bool[]> npcUsage;

        private int family;

        public int Family
        {
            get { return family; }
        }

        /// <summary>
        /// Lane of the previous spawn from either spawner, starting at the enum's zero value. The
        /// next spawn always picks a different lane.
        /// </summary>
        private Lane lastLane;

        /// <summary>
        /// With the lane values -1, 0 and 1 that the spawners produce, a center y of 0 and a
        /// separation of 2 give heights -2, 0 and 2.
        /// </summary>
        public float GetLaneHeight(Lane lane)
        {
            return laneCenter.position.y + ((int)lane * laneSeparation);
        }
#endregion

#region GameController Functions
        /// <summary>
        /// Each member adds 10. Starting from 0, the third member reaches exactly 30 and advances
        /// the 3-or-more objective, and the fifth reaches 50, advances both all-members objectives
        /// and ends the round.
        /// </summary>
        public void MemberCollected()
        {
            score += 10;

            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.ShelfRunner_CollectFamily, 1);
            if (score == 30)
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.ShelfRunner_3OrMore, 1);

            if(score == 50)
            {
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.ShelfRunner_AllMembers, 1);
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.ShelfRunner_AllMembersInARow, 1);
                // Ends the round directly. At 50 neither streak check in OnTimeUp fires, so the
                // progress just added is kept.
                OnTimeUp();
            }

            // Pushes the updated score after any round-ending call above.
            SetScore(score);
        }

        public float LeftMarker {
            get { return leftMarker.position.x; }
        }
        public float RightMarker {
            get { return rightMarker.position.x; }
        }

        protected override void InitGame()
        {
            base.InitGame();

            // The lambdas create the object, destroy it, hide it on return and show it on reuse.
            npcPool = new ObjectPool<NPC>(
                CreateNPC,
                (NPC o) =>
                {
                    Destroy(o.gameObject);
                },
                (NPC o) =>
                {
                    o.gameObject.SetActive(false);
                },
                (NPC o) =>
                {
                    o.gameObject.SetActive(true);
                },
                IdChecker,
                10, 10, true, null);

            particlePool = new ObjectPool<ParticleSystem>(
                (uint id) =>
                {
                    return Instantiate(particlePrefab);
                },
                (ParticleSystem o) =>
                {
                    Destroy(o.gameObject);
                },
                (ParticleSystem o) =>
                {
                    o.gameObject.SetActive(false);
                },
                (ParticleSystem o) =>
                {
                    o.gameObject.SetActive(true);
                },
                (uint id) =>
                {
                    return id == 0;
                },
                3, 3, true, null
                );

            timer = new Timer();

            npcUsage = new List<bool[]>();

            // One slot per member, all false until used.
            for (int i = 0; i < familySizes.Count; i++)
            {
                npcUsage.Add(new bool[familySizes[i]]);
            }

            // Random.Range with int bounds excludes the maximum, so the player's family is never
            // the coin family; with 4 families it is 0, 1 or 2.
            family = UnityEngine.Random.Range(0, familySizes.Count - 1);

            int specific = UnityEngine.Random.Range(0, familySizes[family]);

            // Reserves the player's own sprite so no NPC spawns with it.
            npcUsage[family][specific] = true;

            player.SetSprite(npcSprites[familyStartIndexes[family] + specific]);

            //Init coinsToSpawn
            coinsToSpawn = GetCoinsToSpawn();
        }

        /// <summary>
        /// True when every slot is in use, which includes an empty array.
        /// </summary>
        private bool FamilyFull(bool[] family)
        {
            for (int i = 0; i < family.Length; i++)
            {
                if (!family[i])
                    return false;
            }
            return true;
        }

        protected override void Update()
        {
            base.Update();

            // The timer advances every frame; this class does not check IsGameRunning before
            // stepping it.
            timer.Step(Time.deltaTime);

            // Caps random retries at 10. Reaching the cap returns from Update, which also skips
            // the other spawner this frame.
            int loopCounter = 0;

            if(timer.FamilyTime > timeToSpawnFamily)
            {
                timer.FamilyTime = 0;

                // When every member of the player's family is out, this returns, so the
                // other-family spawn check is skipped this frame too.
                if (FamilyFull(npcUsage[family]))
                    return;

                int specific = 0;

                do
                {
                    loopCounter++;
                    if (loopCounter > 10)
                        return;

                    specific = UnityEngine.Random.Range(0, familySizes[family]);
                } while (npcUsage[family][specific]);

                // Marks the member used before it appears, so the next draw cannot duplicate it.
                npcUsage[family][specific] = true;

                NPC npc = npcPool.GetObject(0);

                npc.Family = family;
                npc.Specific = specific;
                npc.IsCoin = false;

                npc.SetSprite(npcSprites[familyStartIndexes[family] + specific]);

                int r;
                do
                {
                    // Random.Range(-1, 2) yields -1, 0 or 1. Redrawing while it equals lastLane
                    // keeps consecutive spawns from both spawners in different lanes.
                    r = UnityEngine.Random.Range(-1, 2);
                }
                while (r == (int)lastLane);
                loopCounter = 0;

                npc.Lane = (Lane)r;
                lastLane = (Lane)r;
                // Places the NPC at the right marker's x and the lane's height. NPC.Update then
                // moves it left until it passes LeftMarker.
                npc.transform.position = new Vector3(RightMarker, GetLaneHeight((Lane)r));
            }

            if(timer.OtherTime > timeToSpawnOther)
            {
                timer.OtherTime = 0;
                int newFamily = 0;
                int specific = 0;
                // coinSpawnChance is a percentage. Range(0, 100) gives 0 to 99, so a value of 25
                // succeeds on 25 of the 100 values.
                bool coinChance = UnityEngine.Random.Range(0, 100) < coinSpawnChance;
                bool attemptOne = true;
                bool isSpawnCoin = false;

                //If the coin is able to spawn and the coins spawned are less than excpected
                if (coinChance && coinsSpawned < coinsToSpawn)
                {
                    attemptOne = false;

                    // Coins are members of the last family. The first free member in index order
                    // is taken, not a random one.
                    newFamily = familySizes.Count - 1;

                    int i;
                    for (i = 0; i < familySizes[newFamily]; i++)
                    {
                        if (!npcUsage[newFamily][i])
                            break;
                    }

                    // No free coin member, so fall back to the normal other-family spawn.
                    if (i >= familySizes[newFamily])
                    {
                        attemptOne = true;
                    }
                    else
                    {
                        specific = i;
                        coinsSpawned++;
                        Debug.Log("Spawned coin");
                        isSpawnCoin = true;
                    }
                }

                // Picks a family that is not the player's and not full, then a free member.
                // Families come from 0 to Count-2, so this path never yields a coin.
                if (attemptOne)
                {
                    do
                    {
                        loopCounter++;
                        if (loopCounter > 10)
                            return;

                        newFamily = UnityEngine.Random.Range(0, familySizes.Count - 1);
                    } while (newFamily == family || FamilyFull(npcUsage[newFamily]));

                    loopCounter = 0;

                    do
                    {
                        loopCounter++;
                        if (loopCounter > 10)
                            return;

                        specific = UnityEngine.Random.Range(0, familySizes[newFamily]);
                    } while (npcUsage[newFamily][specific]);
                }
                // The slot is free at this point on either path, since both the coin scan and the
                // retry loops stop only on a free slot.
                npcUsage[newFamily][specific] = true;

                NPC npc = npcPool.GetObject(0);

                npc.Family = newFamily;
                npc.Specific = specific;
                npc.IsCoin = isSpawnCoin;

                npc.SetSprite(npcSprites[familyStartIndexes[newFamily] + specific]);

                int r = 100;
                do
                {
                   r = UnityEngine.Random.Range(-1, 2);
                }
                while (r == (int)lastLane);

                npc.Lane = (Lane)r;
                lastLane = (Lane)r;
                npc.transform.position = new Vector3(RightMarker, GetLaneHeight((Lane)r));
            }
            
           
        }

        public bool IdChecker(uint id)
        {
            return id == 0;
        }

        /// <summary>
        /// Ignores the id; every NPC comes from the same prefab.
        /// </summary>
        public NPC CreateNPC(uint id)
        {
            return Instantiate(npcPrefab).GetComponent<NPC>();
        }

        public override void StopGame()
        {
            base.StopGame();
            // Running OnTimeUp after StopGame applies the streak resets to lost rounds as well.
            OnTimeUp();
        }

        /// <summary>
        /// Streak objectives reset when a round ends short: below 30 clears 3-or-more and below 50
        /// clears all-in-a-row. A round ending at 40, for example, keeps 3-or-more but resets
        /// all-in-a-row.
        /// </summary>
        protected override void OnTimeUp()
        {
            base.OnTimeUp();
            if(score < 30)
            {
                QuestController.Instance.ResetProgress(ObjectiveType.ShelfRunner_3OrMore);
            }
            if(score < 50)
            {
                QuestController.Instance.ResetProgress(ObjectiveType.ShelfRunner_AllMembersInARow);
            }
        }

        /// <summary>
        /// Returns an NPC to its pool and frees its (Family, Specific) slot so the sprite can spawn
        /// again. A particle burst plays at its position unless playParticle is false, as when an
        /// NPC merely scrolls off.
        /// </summary>
        public void RequestPool(NPC npc, bool playParticle =  true)
        {
            if (playParticle)
            {
                ParticleSystem system = particlePool.GetObject(0);
                system.transform.position = npc.transform.position;
                system.Play(); 
                // The coroutine returns the particle system to its pool one second after it starts
                // playing.
                StartCoroutine(DisableParticle(system));
            }

            npcPool.DeactivateObject(npc);
            npcUsage[npc.Family][npc.Specific] = false;
        }

        /// <summary>
        /// WaitForSeconds counts scaled game time.
        /// </summary>
        public IEnumerator DisableParticle(ParticleSystem system)
        {
            yield return new WaitForSeconds(1);
            particlePool.DeactivateObject(system);
        }

        public void CoinCollected()
        {
            // Coins go to the coin counter, not the score.
            IncreaseCoins(1);
        }

        protected override void StartGame()
        {
            base.StartGame();
        }
#endregion
    }

    /// <summary>
    /// Three independent accumulators, each advanced by the same delta in Step. Callers reset one
    /// by writing 0 to it.
    /// </summary>
    class Timer
    {
        private double familyTime;
        private double otherTime;
        private double resetTime;

        public Timer()
        {
            
        }

        public void Step(float deltaTime)
        {
            familyTime += deltaTime;
            otherTime += deltaTime;
            resetTime += deltaTime;
        }

        public double FamilyTime
        {
            get { return familyTime; }
            set { familyTime = value; }
        }

        public double OtherTime
        {
            get { return otherTime; }
            set { otherTime = value; }
        }

        public double ResetTime
        {
            get { return resetTime; }
            set { resetTime = value; }
        }
    }
}
