/*
 * Runs the fashion parade maze round. It keeps a pool of scene pickups with a fixed number active,
 * scores collections and enemy collisions, and feeds quest progress. Pickup and Enemy report
 * contacts through the static Instance, which calls PickupItem or CollideWithEnemy; these update
 * the score, sounds, animations and the pickup pool. Each frame, Update passes the score and
 * remaining time to the base class, and LateUpdate hands the active pickups to FashionParadeUI for
 * off-screen markers. On a collision the enemy runs at high speed to the nearest unseen floor
 * corner while a coroutine holds the player for 3.25 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorvaRa;
using DG.Tweening;

namespace Callarix{
    public class FashionParadeGameController : GameController{
        
        /// <summary>
        /// Describes a text map, read character by character once newlines are removed, together
        /// with the grid dimensions used by GenerateFloor and GenerateMap.
        /// </summary>
        [System.Serializable]
        public struct Maze1{
            public TextAsset map;
            public int sizeX;
            public int sizeZ;

            public Maze1(TextAsset map, int sizeX, int sizeZ){
                this.map = map;
                this.sizeX = sizeX;
                this.sizeZ = sizeZ;
            }
        }

        [SerializeField]
        CameraController mainCameraController;
        [SerializeField]
        GameObject floor;
        [SerializeField]
        Transform[] floorCorners;
        [SerializeField]
        GameObject wallPrefab, wallVertPrefab;
        [SerializeField]
        FashionParadePlayer playerPrefab;
        [SerializeField]
        Enemy enemyPrefab;
        [SerializeField]
        Pickup pickupPrefab;
        [SerializeField]
        int pickupsRequired = 3;
        [SerializeField]
        int minZ;
        [SerializeField]
        Transform wallParent;
        [SerializeField]
        FashionParadePlayer player;
        [SerializeField]
        GameObject[] pickups;
        [SerializeField]
        GameObject giftCoin;
        public List<Material> pickupMaterials;
        List<Pickup> collectedPickupList;
        public GameObject[] Pickups {
            get { return pickups; }
        }
        List<GameObject> walls;
        List<Enemy> enemies;
        int goalScore = 3;
        [SerializeField]
        Maze1 maze1;

        /// <summary>
        /// lastMove, triedX and triedZ hold PathfindObralio's step state between calls.
        /// </summary>
        Vector3 lastMove = new Vector3(0,0,0);
        bool triedX, triedZ;
        int failCount;

        [SerializeField]
        AudioClip pickupSound;
        [SerializeField]
        AudioClip hitCallaRixound;
        /// <summary>
        /// Any enemy collision sets this and StartGame clears it. OnTimeUp awards the no-bump
        /// objective only while it is false.
        /// </summary>
        bool hasBumped;

        #region Properties
        /// <summary>
        /// Resolves the shared GameController singleton as this subclass; the as cast yields null
        /// when the active controller is of another type.
        /// </summary>
        public static FashionParadeGameController Instance {
            get {
                return Singleton<GameController>.Instance as FashionParadeGameController;
            }
        }
        #endregion

        /// <summary>
        /// The lists are created here, so PickupItem depends on InitGame having run. All pickups
        /// are first deactivated, then pickupsRequired of them (3 by default) are switched on at
        /// random, and the camera is set to follow the serialized player.
        /// </summary>
        protected override void InitGame()
        {
            base.InitGame();
            collectedPickupList = new List<Pickup>();
            walls = new List<GameObject>();
            enemies = new List<Enemy>();
            ActivatePickups(pickupsRequired, true);
            PositionCamera(player.gameObject);
        }

        protected override void Update()
        {
            base.Update();
            // Score is passed on every frame rather than at each change made by PickupItem or
            // CollideWithEnemy.
            SetScore(score);
            UpdateTimeLeft();
        }

        /// <summary>
        /// Rebuilds the marker list after every Update call of the frame has run.
        /// </summary>
        void LateUpdate(){
            CheckIfPickupsOnScreen();
        }

        void GenerateFloor()
        {
            floor.transform.localScale = new Vector3(maze1.sizeX, 1, maze1.sizeZ);
            // The floor is scaled by maze size; for a 10x10 maze xOff and zOff are 0 and the floor
            // does not move. For a 12-wide maze xOff is -2, so the floor shifts 10 units toward
            // +x.
            float xOff = 10 - floor.transform.localScale.x;
            float zOff = 10 - floor.transform.localScale.z;
            floor.transform.position = new Vector3(floor.transform.position.x - (xOff * 5), floor.transform.position.y, floor.transform.position.z + (zOff * 5));
        }

        /// <summary>
        /// Reads the characters left to right as one flattened grid. '1' and '2' place wall pieces
        /// on a 10-unit lattice, while 'P', 'E' and 'T' place the player, enemies and pickups on a
        /// 2-unit lattice starting at (-49, 49), with z decreasing by row. For example, index 23 in
        /// a 10x10 map gives x 3 and z 2, so an 'E' there spawns at (-43, 1, 45). Any other
        /// character leaves its cell empty.
        /// </summary>
        void GenerateMap()
        {
            string map = maze1.map.text;
            // Only '\n' is removed, so every other character, including a carriage return, takes
            // up a cell index.
            map = map.Replace("\n", string.Empty);
            for (int i = 0; i < map.Length; i++)
            {
                int xValue = i % maze1.sizeZ;
                int zValue = i / maze1.sizeX;
                if (map[i] == '1')
                {
                    var wall = Instantiate(wallPrefab, new Vector3(-45 + (xValue * 10), 0, 49 - (zValue * 10)), Quaternion.identity, wallParent);
                    walls.Add(wall);
                }
                else if (map[i] == '2')
                {
                    var wall = Instantiate(wallVertPrefab, wallParent);
                    wall.transform.position = new Vector3(-47 + (xValue * 10), 0, 47 - (zValue * 10));
                    walls.Add(wall);
                }
                else if (map[i] == 'P')
                {
                    // The spawned player replaces the serialized player field, so later collisions
                    // and time-up animations act on it.
                    var player = Instantiate(playerPrefab, new Vector3(-49 + (xValue * 2), 0, 49 - (zValue * 2)), Quaternion.identity);
                    PositionCamera(player.gameObject);
                    this.player = player;
                }
                else if (map[i] == 'E')
                {
                    var enemy = Instantiate(enemyPrefab, new Vector3(-49 + (xValue * 2), 1, 49 - (zValue * 2)), Quaternion.identity);
                    enemies.Add(enemy);
                }
                else if (map[i] == 'T')
                {
                    // Map pickups are not added to the pickups array, so ActivatePickups and the
                    // markers do not see them.
                    var pickup = Instantiate(pickupPrefab, new Vector3(-49 + (xValue * 2), 1, 49 - (zValue * 2)), Quaternion.identity);
                }
            }
        }

        /// <summary>
        /// Puts the player in its game-over pose. The no-bump objective advances by one only if no
        /// collision has happened since StartGame.
        /// </summary>
        protected override void OnTimeUp()
        {
            base.OnTimeUp();
            player.timeUp = true;
            player.Animator.SetBool("Idle", false);
            player.Animator.SetBool("GameOver", true);
            if (!hasBumped)
            {
                Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.FashionBoutique_NoBump, 1);
            }
        }

        private void PositionCamera(GameObject p)
        {
            mainCameraController.SetupCamera(p);
        }

        /// <summary>
        /// With deactivateAll false, pickups that are already active stay on and count more are
        /// added. PickupItem uses this to replace a collected item one for one.
        /// </summary>
        void ActivatePickups(int count, bool deactivateAll)
        {
            if (deactivateAll)
            {
                foreach (var pickup in pickups)
                {
                    if (pickup.activeInHierarchy)
                    {
                        pickup.SetActive(false);
                    }
                }
            }
            for (int i = 0; i < count; i++)
            {
                // The loop never ends if count is greater than the number of inactive pickups.
                var pickup = pickups[Random.Range(0, pickups.Length)];
                // Drawing an active pickup repeats the draw through i--, so exactly count inactive
                // pickups get turned on.
                if (pickup.activeInHierarchy)
                {
                    i--;
                    continue;
                }
                else
                {
                    pickup.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Disables the collected pickup through its parent entry in the pickups array and adds 2
        /// to the score. It may also show the gift coin at the pickup's position when
        /// CoinSpawnAllowed holds and a roll from 0 to 99 falls below coinSpawnChance; with a
        /// chance of 25, rolls 0 to 24 spawn the coin.
        /// </summary>
        public void PickupItem(Pickup pickup)
        {
            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.FashionBoutique_CollectItemsNoBump, Scenes.FashionBoutique, 1);
            Singleton<QuestController>.Instance.AddProgress(ObjectiveType.FashionBoutique_CollectItems, Scenes.FashionBoutique, 1);
            MKAudioManager.Play(pickupSound);
            foreach (GameObject p in pickups)
            {
                if(p == pickup.transform.parent.gameObject)
                {
                    p.SetActive(false);
                }
            }
            collectedPickupList.Add(pickup);
            score += 2;
            // Runs after the collected entry has been disabled, so that same entry can be drawn
            // again as its own replacement.
            ActivatePickups(1, false);
            if (CoinSpawnAllowed && (Random.Range(0, 100) < coinSpawnChance))
            {
                giftCoin.SetActive(true);
                giftCoin.transform.position = pickup.transform.position;
                coinsSpawned++;
            }
        }

        protected override void StartGame()
        {
            base.StartGame();
            hasBumped = false;
        }

        /// <summary>
        /// Resets the no-bump collect objective and costs one point, with the score floored at 0 (5
        /// becomes 4, while 0 stays 0). It also stops the player until ObralioRuns releases it.
        /// </summary>
        public void CollideWithEnemy(Enemy enemy)
        {
            hasBumped = true;
            Singleton<QuestController>.Instance.ResetProgress(ObjectiveType.FashionBoutique_CollectItemsNoBump);
            MKAudioManager.Play(hitCallaRixound);
            player.Animator.SetTrigger("BumpRight");
            enemy.Animator.SetTrigger("Run");
            score = Mathf.Max(0, score - 1);
            player.PlayerStopped = true;

            // The player is frozen until ObralioRuns releases it 3.25 s later and hides the enemy.
            StartCoroutine(ObralioRuns(enemy));
            // Sends the enemy at speed 150 to a floor corner the camera cannot see; ObralioRuns
            // later disables the enemy.
            enemy.CurrentGoal = GetClosestCornerOffScreen(enemy);
            enemy.Agent.speed = 150;
            enemy.Agent.SetDestination(enemy.CurrentGoal.position);
        }

        /// <summary>
        /// Compares squared distances, which rank the corners the same way as true distances do
        /// without taking a square root. Corners whose SpriteRenderer is visible to any camera are
        /// skipped, and if every corner is visible the first one is used. floorCorners must have at
        /// least one entry.
        /// </summary>
        Transform GetClosestCornerOffScreen(Enemy enemy){
            Transform closestCorner = null;
            float closestDistance = float.PositiveInfinity;
            Vector3 enemyPosition = enemy.gameObject.transform.position;
            foreach(Transform corner in floorCorners){
                bool isVisible = corner.GetComponent<SpriteRenderer>().isVisible;
                Vector3 offsetToTarget = (corner.position - enemyPosition);
                float distToTargetSqrd = offsetToTarget.sqrMagnitude;

                if (distToTargetSqrd < closestDistance && !isVisible){
                    closestDistance = distToTargetSqrd;
                    closestCorner = corner;
                }
            }
            if(closestCorner == null){
                closestCorner = floorCorners[0].transform;
            }
            return closestCorner;
        }

        /// <summary>
        /// Takes a single one-unit grid step in the first open direction. Directions are tried in
        /// order of Vector3.Distance from the direction vector itself to the destination position,
        /// and the reverse of the previous step is excluded. A direction counts as open when a
        /// 1.5-unit raycast from the enemy hits nothing.
        /// </summary>
        bool PathfindObralio(Enemy enemy, Transform destination)
        {
            RaycastHit hit;
            Vector3 remove = new Vector3();

            List<Vector3> pathDirections = new List<Vector3> {
                Vector3.left,
                Vector3.right,
                Vector3.forward,
                Vector3.back
            };
            pathDirections.Sort(delegate(Vector3 x, Vector3 y){
               return Vector3.Distance(x, destination.position).CompareTo(Vector3.Distance(y,destination.position));
            });
            foreach (Vector3 item in pathDirections)
            {
                // remove holds the reverse of lastMove. Before the first move lastMove is zero, so
                // remove stays zero and no direction is excluded.
                if(lastMove == Vector3.left)
                {
                    remove = Vector3.right;
                }
                if (lastMove == Vector3.right)
                {
                    remove = Vector3.left;
                }

                if (lastMove == Vector3.forward)
                {
                    remove = Vector3.back;
                }
                if(lastMove == Vector3.back)
                {
                    remove = Vector3.forward;
                }
                if (!Physics.Raycast(enemy.transform.position, item, out hit, 1.5f) && item != remove)
                {
                    triedX = false;
                    triedZ = false;
                    lastMove = item;
                    enemy.transform.position = enemy.transform.position + new Vector3(Mathf.Round(item.x), Mathf.Round(item.y), Mathf.Round(item.z));
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the Pickup under every active pool entry, in pool order, and hands the list to
        /// the UI. The UI pairs list index i with bubble i, so the markers follow this order.
        /// </summary>
        private void CheckIfPickupsOnScreen()
        {
            GameObject[] pickups = Instance.Pickups;
            List<Pickup> updatedPickups = new List<Pickup>();
            for (int i = 0; i < pickups.Length; i++)
            {
                if (pickups[i].activeSelf)
                {
                    updatedPickups.Add(pickups[i].GetComponentInChildren<Pickup>());
                }
            }
            FashionParadeUI.Instance.AddSpeechBubble(updatedPickups);
        }

        /// <summary>
        /// Waits 3.25 seconds, then releases the player, hides the enemy, and restarts the player's
        /// run animation.
        /// </summary>
        IEnumerator ObralioRuns(Enemy enemy)
        {
            yield return new WaitForSeconds(3.25f);
            player.PlayerStopped = false;
            enemy.gameObject.SetActive(false);
            player.Animator.SetBool("Idle", false);
            player.Animator.SetTrigger("Run");
        }
    }
}
