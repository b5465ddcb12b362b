/*
 * Runs the pie-tapping round. Characters at the spawn points throw pies that fly toward the screen
 * along z. Each frame, UpdatePies maps a pie's z distance to a timing value from 0 to 1 in
 * pieDistance. It also draws a shrinking, coloured tap circle over the pie. A touch raycast calls
 * OnTouch on the pie that was hit. OnPieTapped scores by timing band, while OnPieHitScreen counts
 * a miss. Both free the pie and push back timeToNextThrow, which CheckThrowPie counts down to
 * launch the next pie or coin. At time up it waits until no pie is active, then ends the game and
 * reports the quests.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorvaRa;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.ChefClub
{
    public class ChefClubController : GameController
    {

        [SerializeField]
        private Camera gameCamera;
        [SerializeField]
        private RectTransform canvasRect;
        [SerializeField]
        private BoxCollider screenCollider;

        [SerializeField]
        private ThrownPie[] thrownPies;
        [SerializeField]
        private TapCircle[] tapCircles;
        [SerializeField]
        private ChefClubObralio[] spawnPoints;
        [SerializeField]
        private int[] stationaryObralioIndex;
        [SerializeField]
        private int[] tallObralioIndex;
        [SerializeField]
        private ChefClubScore[] scorePrefabs;
        [SerializeField, Header("Balancing")]
        private float stopThrowingTimeLeft;
        [SerializeField]
        private float startTargetPieDistance;
        [SerializeField]
        private float targetPieDistance;
        [SerializeField]
        private float startCircleSize;
        [SerializeField]
        private float targetCircleSize;
        [SerializeField]
        private Vector2 firstPieResetTime;
        [SerializeField]
        private Vector2 baseResetTime;
        [SerializeField]
        private Vector2[] resetTimeModifiers;

        private float[] pieDistance;
        private float timeToNextThrow;

        [SerializeField, Header("Coin")]
        protected ThrownPie thrownCoin;
        [SerializeField]
        protected float minTimeBetweenCoinSpawns;

        [SerializeField, Header("Audio")]
        private AudioClip[] onSplatSounds;
        [SerializeField]
        private AudioClip onBonusSound;

        [SerializeField, Header("TapCircle Colors")]
        private Color tapCircleGreen;
        [SerializeField]
        private Color tapCircleOrange;
        [SerializeField]
        private Color tapCircleRed;

        [NonSerialized]
        public int pieSplatCount = 0;
        private bool onlyGreenOrYellow = false;
        private bool onlyGreen = false;
        private bool hasMissed = false;

        public static ChefClubController Instance => Singleton<GameController>.Instance as ChefClubController;

        protected override void InitGame()
        {
            base.InitGame();

            // Candidate character indices run from 0 to spawnPoints[0].ObralioCount - 1; each
            // index is placed at most once.
            List<int> obralioIndexList = new List<int>();

            for (int i = 0; i < spawnPoints[0].ObralioCount; i++)
                obralioIndexList.Add(i);

            // spawnList and obralioIndexList shrink as they are used. The restricted passes run
            // first, so stationary and tall characters claim eligible spawns before the general
            // pass takes them.
            var spawnList = new List<ChefClubObralio>(spawnPoints);

            // setup stationary callarix on stationary spawns
            var stationarySpawns = System.Array.FindAll(spawnPoints, s => s.stationary);
            SpawnCallarix(spawnList, obralioIndexList, stationarySpawns, stationaryObralioIndex);

            // setup tall callarix on tall spawns
            var tallSpawns = System.Array.FindAll(spawnPoints, s => s.tallAllowed);
            SpawnCallarix(spawnList, obralioIndexList, tallSpawns, tallObralioIndex);

            // setup rest
            SpawnCallarix(spawnList, obralioIndexList);

            // A value of -1 marks a pie with no valid timing. The index lets OnPieTapped find the
            // pie's slot.
            pieDistance = new float[thrownPies.Length];
            for (int i = 0; i < thrownPies.Length; i++)
            {
                ThrownPie pie = thrownPies[i];
                pie.gameObject.SetActive(false);
                pie.index = i;
                pieDistance[i] = -1f;
            }
            thrownCoin.gameObject.SetActive(false);
            pieSplatCount = 0;
        }

        /// <summary>
        /// Intersect limits choices to spawns and indices still free and drops duplicates. Each
        /// index takes a random free spawn, and both are removed from the shared lists. When spawns
        /// run out, the remaining indices are left unplaced.
        /// </summary>
        protected void SpawnCallarix(List<ChefClubObralio> spawns, List<int> obralioIndexList, ChefClubObralio[] allowedSpawns = null, int[] allowedObralioIndex = null)
        {
            var possibleSpawns = allowedSpawns != null ? new List<ChefClubObralio>(allowedSpawns.Intersect(spawns)) : new List<ChefClubObralio>(spawns);
            var possibleIndices = allowedObralioIndex != null ? new List<int>(allowedObralioIndex.Intersect(obralioIndexList)) : new List<int>(obralioIndexList);

            foreach (int i in possibleIndices)
            {
                if (possibleSpawns.Count == 0)
                    break;
                var spawn = possibleSpawns[UnityEngine.Random.Range(0, possibleSpawns.Count)];
                possibleSpawns.Remove(spawn);
                spawns.Remove(spawn);
                obralioIndexList.Remove(i);

                spawn.SetObralio(i);
            }
        }

        protected override void FinishedTutorial()
        {
            base.FinishedTutorial();
        }

        protected override void StartGame()
        {
            Debug.Log("Start");
            base.StartGame();
            timeToNextThrow = UnityEngine.Random.Range(firstPieResetTime.x, firstPieResetTime.y);
            // These quest flags start true and are only cleared by weaker hits in OnPieTapped.
            onlyGreenOrYellow = true;
            onlyGreen = true;
            hasMissed = false;
        }

        protected override void Update()
        {
            UpdateTimeLeft();
            base.Update();
            if (!gameRunning)
                return;
            CheckTouchInput();
            CheckThrowPie();
            UpdatePies();
        }

        private void UpdatePies()
        {
            for (int i = 0; i < thrownPies.Length; i++)
            {
                if (!thrownPies[i].gameObject.activeSelf || !gameRunning)
                {
                    tapCircles[i].gameObject.SetActive(false);
                }
                else
                {
                    // if pie is still outside of the visible area dont show tap indicator
                    float zDistance = Mathf.Abs(thrownPies[i].transform.position.z - screenCollider.center.z);
                    // Beyond the start distance no circle is shown and pieDistance is not updated.
                    // It stays -1 from InitGame or DisablePie, so taps are ignored.
                    if (zDistance > startTargetPieDistance)
                    {
                        tapCircles[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        tapCircles[i].gameObject.SetActive(true);
                        Vector2 ViewportPosition = (Vector2)gameCamera.WorldToViewportPoint(thrownPies[i].transform.position);
                        // Converts the 0..1 viewport position to canvas coordinates centred on the
                        // middle. On an 800-wide canvas, viewport x 0.5 gives 0 and 0.75 gives
                        // 200.
                        Vector2 screenPos = new Vector2((ViewportPosition.x * canvasRect.sizeDelta.x) - (canvasRect.sizeDelta.x * 0.5f), (ViewportPosition.y * canvasRect.sizeDelta.y) - (canvasRect.sizeDelta.y * 0.5f));
                        var inner = tapCircles[i].innerCircle;
                        var outer = tapCircles[i].outerCircle;
                        outer.rectTransform.anchoredPosition = screenPos;

                        if (zDistance > targetPieDistance)
                        {
                            // During approach the timing runs from 0 to 0.5 as the circle shrinks
                            // from start to target size. For example, with start 10, target 2 and
                            // z 6: (6-10)/(2-10) = 0.5, giving a timing of 0.25.
                            float inBetweenValue = (zDistance - startTargetPieDistance) / (targetPieDistance - startTargetPieDistance);
                            outer.rectTransform.sizeDelta = Vector2.one * Mathf.Lerp(startCircleSize, targetCircleSize, inBetweenValue);
                            pieDistance[i] = inBetweenValue * 0.5f;
                        }
                        else
                        {
                            // In the final stretch the timing runs from 0.5 to 1 as the circle
                            // shrinks to nothing. With target 2 and z 1 the ratio is 0.5, giving
                            // 0.75. Green is therefore centred on the moment z reaches
                            // targetPieDistance.
                            float inBetweenValue = zDistance / targetPieDistance;
                            outer.rectTransform.sizeDelta = Vector2.one * Mathf.Lerp(0f, targetCircleSize, inBetweenValue);
                            pieDistance[i] = 1f - (inBetweenValue * 0.5f);
                        }

                        float distanceValue = pieDistance[i];

                        // These bands match OnPieTapped's scoring: outside 0..1 is clear, below
                        // 0.25 or above 0.75 is red, below 0.4 or above 0.6 is orange, and
                        // anything else is green.
                        if (distanceValue < 0f || distanceValue > 1f)
                        {
                            inner.color = Color.clear;
                        }
                        else if (distanceValue < 0.25f || distanceValue > 0.75f)
                        {
                            inner.color = tapCircleRed;
                        }
                        else if (distanceValue < 0.4f || distanceValue > 0.6f)
                        {
                            inner.color = tapCircleOrange;
                        }
                        else
                        {
                            inner.color = tapCircleGreen;
                        }
                    }
                }
            }
        }

        private void CheckTouchInput()
        {
            RaycastHit hit;
            hit = new RaycastHit();
            var touches = InputHelper.GetTouches();
            foreach (var t in touches)
            {
                // Only touches that begin this frame count, and the 3D raycast acts only when the
                // first collider hit has a ThrownPie.
                if (t.phase == TouchPhase.Began)
                {
                    Ray ray = gameCamera.ScreenPointToRay(t.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        var pie = hit.transform.GetComponent<ThrownPie>();
                        if (pie != null)
                        {
                            pie.OnTouch();
                        }
                    }
                }
            }
        }

        protected override void OnTimeUp()
        {
            StartCoroutine(OnTimeUpRoutine());
        }

        protected IEnumerator OnTimeUpRoutine()
        {
            // FindObjectOfType skips inactive objects, so this polls each frame until every pie
            // has been tapped or has reached the screen.
            while (FindObjectOfType<ThrownPie>() != null)
                yield return 0;
            gameRunning = false;
            foreach (var s in spawnPoints)
                s.StopWalking();
            // Realtime seconds are not affected by Time.timeScale.
            yield return new WaitForSecondsRealtime(1.5f);
            foreach (var s in spawnPoints)
                s.gameObject.SetActive(false);
            OnGameOver();
        }

        protected override void OnGameOver()
        {
            base.OnGameOver();
            // Each quest flag set during play awards its own progress.
            if (!hasMissed)
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.ChefClub_NoMiss, Scenes.ChefClub, 1);
            if (onlyGreenOrYellow)
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.ChefClub_AllOrangeOrGreenHits, Scenes.ChefClub, 1);
            if (onlyGreen)
                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.ChefClub_AllGreenHits, Scenes.ChefClub, 1);
        }

        public void OnPieTapped(ThrownPie pie)
        {
            int scoreEarned = 0;
            if (!pie.isCoin)
            {
                float distance = pieDistance[pie.index];

                // A tap outside the 0..1 window is ignored; the pie stays active and keeps flying.
                if (distance < 0f || distance > 1f)
                    return;
                else if (distance < 0.25f || distance > 0.75f)
                {
                    onlyGreenOrYellow = false;
                    onlyGreen = false;
                    scoreEarned = 1;
                }
                else if (distance < 0.4f || distance > 0.6f)
                {
                    scoreEarned = 2;
                    onlyGreen = false;
                }
                else
                {
                    Singleton<QuestController>.Instance.AddProgress(ObjectiveType.ChefClub_GreenHit, Scenes.ChefClub, 1);
                    scoreEarned = 3;
                }

                Singleton<QuestController>.Instance.AddProgress(ObjectiveType.ChefClub_IceCream, Scenes.ChefClub, 1);

                score += scoreEarned;
                SetScore(score);
                Vector2 worldPos = gameCamera.WorldToScreenPoint(pie.transform.position);
                // scorePrefabs is indexed by points minus one, so it needs entries for 1, 2 and 3
                // points, in that order.
                var scoreObject = GameObject.Instantiate(scorePrefabs[scoreEarned - 1], Vector3.zero, Quaternion.identity).transform;
                UI_InGameEffects.Instance.AddChild(scoreObject, worldPos);

                if (scoreEarned == 3)
                {
                    pie.PlayBonusExplode();
                    PlayBonusSound();
                }
                else
                {
                    pie.PlayNormalExplode();
                    PlaySplatSound();
                }
            }
            else
            {
                IncreaseCoins(1);
                scoreEarned = 3;
                pie.PlayNormalExplode();
            }
            DisablePie(pie);
            // resetTimeModifiers uses index 1–3 for tapped pies (3 for coins) and 0 for screen
            // hits, so it needs four entries. The random amount delays the next throw.
            timeToNextThrow += UnityEngine.Random.Range(resetTimeModifiers[scoreEarned].x, resetTimeModifiers[scoreEarned].y);
        }

        public void OnPieHitScreen(ThrownPie pie)
        {
            // A coin that reaches the screen still pays out; a pie counts as a miss and breaks the
            // no-miss quest.
            if (pie.isCoin)
            {
                IncreaseCoins(1);
            }
            else
            {
                PlaySplatSound();
                hasMissed = true;
                pieSplatCount++;
            }
            DisablePie(pie);
            timeToNextThrow += UnityEngine.Random.Range(resetTimeModifiers[0].x, resetTimeModifiers[0].y);
        }

        /// <summary>
        /// Clears the timing slot, hides the object and makes it throwable again. The coin has no
        /// slot, because only pies get an index in InitGame.
        /// </summary>
        private void DisablePie(ThrownPie pie)
        {
            if (!pie.isCoin)
            {
                pieDistance[pie.index] = -1f;
            }
            pie.gameObject.SetActive(false);
            pie.canBeThrown = true;
        }

        private void CheckThrowPie()
        {
            timeToNextThrow -= Time.deltaTime;
            // Nothing is thrown while the timer is positive or once timeLeft drops to
            // stopThrowingTimeLeft.
            if (timeToNextThrow > 0f || timeLeft <= stopThrowingTimeLeft)
            {
                return;
            }
            ThrownPie p = null;

            // This is a percentage roll, as in the Candy Shop. AllowCoinSpawn keeps canSpawnCoins
            // false for minTimeBetweenCoinSpawns seconds.
            if (UnityEngine.Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed)
            {
                p = thrownCoin;
                coinsSpawned++;
                StartCoroutine(AllowCoinSpawn());
            }
            else
            {
                var possiblePies = System.Array.FindAll(thrownPies, new System.Predicate<ThrownPie>((pie) => pie.canBeThrown));
                // With no free pie the timer stays expired, so a throw is attempted again next
                // frame.
                if (possiblePies.Length == 0)
                    return;

                p = possiblePies[UnityEngine.Random.Range(0, possiblePies.Length)];
            }

            var canThrowSpawns = Array.FindAll(spawnPoints, new Predicate<ChefClubObralio>((ChefClubObralio obralio) => obralio.CanThrow));

            if (canThrowSpawns.Length == 0)
                return;

            var s = canThrowSpawns[UnityEngine.Random.Range(0, canThrowSpawns.Length)];
            s.ThrowPie(p);
            p.canBeThrown = false;

            // This resets the delay after a throw. Modifiers are added on top when the pie is
            // resolved.
            timeToNextThrow = UnityEngine.Random.Range(baseResetTime.x, baseResetTime.y);
        }

        public Vector3 GetRandomScreenPos()
        {
            // Picks a random point inside the screen collider's x and y extent, offset by this
            // controller's position, at the collider's world-space z centre.
            float x = base.transform.position.x + screenCollider.center.x + UnityEngine.Random.Range(-screenCollider.size.x / 2f, screenCollider.size.x / 2f);
            float y = base.transform.position.y + screenCollider.center.y + UnityEngine.Random.Range(-screenCollider.size.y / 2f, screenCollider.size.y / 2f);
            return new Vector3(x, y, screenCollider.bounds.center.z);
        }

        private void PlaySplatSound()
        {
            MKAudioManager.Play(onSplatSounds[UnityEngine.Random.Range(0, onSplatSounds.Length)], false, 1f);
        }

        private void PlayBonusSound()
        {
            MKAudioManager.Play(onBonusSound, false, 1f);
        }

        private IEnumerator AllowCoinSpawn()
        {
            canSpawnCoins = false;
            yield return new WaitForSeconds(minTimeBetweenCoinSpawns);
            canSpawnCoins = true;
        }
    }
}
