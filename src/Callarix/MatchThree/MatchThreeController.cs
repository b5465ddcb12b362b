/*
 * Runs a 7x7 match-three board: empty cells are filled with random item prefabs, the player swaps
 * two orthogonally adjacent items, and runs of at least three items of one matchType are cleared
 * and scored. A swap runs SwitchItemRoutine, which either starts CheckForMatchesAndFill or swaps
 * the pair back. That loop clears matches, drops items into gaps with CheckForHovering, refills
 * with FillEmpty and waits for movingItems to empty, repeating until the board has no match. The
 * checking flag blocks input during a swap or cascade, and OnItemMoved and OnItemLanded maintain
 * movingItems so coroutines can wait for motion to end.
 */
using DG.Tweening;
using TorvaRa;
using System.Collections;
using System.Collections.Generic;
using Callarix.MiniGolf;
using UnityEngine;

namespace Callarix.MatchThree
{
    public class MatchThreeController : GameController
    {

        public ShopkinRendererController.RendererCharacter[] inGameCharacterList;

        #region MatchThree

        /// <summary>
        /// Grid size in cells; items fall toward row 0, and new items start above row NumRows - 1.
        /// </summary>
        public const int NumColumns = 7;
        public const int NumRows = 7;
        /// <summary>
        /// A horizontal or vertical run needs at least this many items of one matchType to count as
        /// a match.
        /// </summary>
        public const int MinMatchNum = 3;

        #endregion

        #region Fields - inspector

        [SerializeField]
        [Header("Match Three")]
        protected Camera gameCamera;
        [SerializeField]
        protected Transform matchParent;
        [SerializeField]
        protected MatchItem[] itemPrefabs;
        [SerializeField]
        protected Vector2 gridOrigin;
        /// <summary>
        /// World-space step between neighbouring cells; GetPositionForGrid multiplies it by the
        /// column and row and adds gridOrigin.
        /// </summary>
        [SerializeField]
        protected Vector2 gridSize;
        public float moveSpeed = 10f;
        public float minSwipeAmount;

        [Header("Score")]
        [SerializeField]
        protected int scorePerMatch;

        /// <summary>
        /// One of these three effects is spawned on each cleared item, chosen by the size of the
        /// whole cleared set: five or more uses matchFiveEffect, exactly four uses matchFourEffect,
        /// and any other size uses matchParticleEffect.
        /// </summary>
        [SerializeField]
        protected GameObject matchParticleEffect;
        [SerializeField]
        protected GameObject matchFourEffect;
        [SerializeField]
        protected GameObject matchFiveEffect;
        [SerializeField]
        protected GameObject coinMatchParticleEffect;

        [Header("Coin")]
        [SerializeField]
        protected MatchItem coinMatchPrefab;
        [SerializeField]
        protected Transform coinLandingSpot;
        /// <summary>
        /// Delay that AllowCoinSpawn waits before setting canSpawnCoins back to true.
        /// </summary>
        [SerializeField]
        protected float minTimeBetweenCoinSpawns;

        [Header("Audio")]
        [SerializeField]
        protected AudioClip[] onMatchSounds;
        [SerializeField]
        protected AudioClip[] onCoinMatchSounds;
        [SerializeField]
        protected AudioClip[] onMatchFailSounds;

        #endregion

        #region Instance

        /// <summary>
        /// Casts the shared GameController singleton with 'as', so this is null while a different
        /// game's controller is active.
        /// </summary>
        public static MatchThreeController Instance
        {
            get
            {
                return Singleton<GameController>.Instance as MatchThreeController;
            }
        }

        #endregion

        #region Fields - private

        /// <summary>
        /// Board state indexed [column, row]; a null cell is empty and will be filled by FillEmpty.
        /// </summary>
        private MatchItem[,] matchItems = new MatchItem[NumColumns, NumRows];

        /// <summary>
        /// True while a swap or a clear-and-refill cascade is running. SelectItem and SwitchItem
        /// ignore input while it is set, and Update stops counting idle time.
        /// </summary>
        private bool checking = false;
        private MatchItem selected;

        /// <summary>
        /// Items still animating toward a target. Coroutines wait until this list is empty before
        /// they read the board again.
        /// </summary>
        private List<MatchItem> movingItems = new List<MatchItem>();

        private MatchChecker matchChecker = new MatchChecker();

        /// <summary>
        /// Seconds since the last swap or cascade step. TriggerHintCoroutine subtracts it so a hint
        /// appears hintTime after idling began, not hintTime after the hint was requested.
        /// </summary>
        private float idleTime = 0f;
        private Coroutine checkForMatchesCoroutine = null;

        private float hintTime = 4f;
        private Coroutine hintCoroutine = null;

        public bool botMode = false;
        /// <summary>
        /// When set, Update refills timeLeft to roundTime every frame, so the round never runs out
        /// of time.
        /// </summary>
        public bool endless = false;

        private int spawned = 0;

        #endregion

        #region Events - initialization

        /// <summary>
        /// skipAnims true gives CheckForMatchesAndFill no yield point, so it finishes inside the
        /// StartCoroutine call. AnimateEnter therefore starts on a board with no ready-made
        /// matches, whose items are still inactive.
        /// </summary>
        protected override void InitGame()
        {
            base.InitGame();

            this.FillEmpty(true);
            StartCoroutine(CheckForMatchesAndFill(true));
            StartCoroutine(AnimateEnter());
        }

        protected override void StartGame()
        {
            // Zeroes the score and its display before the base class starts the round.
            this.score = 0;
            this.SetScore(0);
            base.StartGame();
        }

        #endregion
        #region Events - update

        protected override void Update()
        {
            base.Update();
            UpdateTimeLeft();
            if (IsGameRunning && !checking)
            {
                // Idle time only accumulates while the round runs and the board is settled.
                idleTime += Time.deltaTime;
                // In bot mode the checker is restarted every frame with its bot flag set.
                // Otherwise, passing hintTime only resets the counter.
                if (idleTime > hintTime || botMode)
                {
                    idleTime = 0f;
                    if (botMode)
                        checkForMatchesCoroutine = StartCoroutine(matchChecker.CheckForMatches(matchItems, true, botMode));
                }
            }

            if (endless)
                timeLeft = roundTime;
        }

        #endregion

        #region Methods - hints

        public void TriggerHint(MatchItem item1, MatchItem item2)
        {
            CancelHint();
            hintCoroutine = StartCoroutine(TriggerHintCoroutine(item1, item2));
        }

        private IEnumerator TriggerHintCoroutine(MatchItem item1, MatchItem item2)
        {
            // Waits only the rest of hintTime. Example: hintTime 4 and idleTime 1.5 flash the pair
            // after 2.5 seconds. If idleTime is already past 4, the clamp gives 0 and the hint
            // shows at once.
            float waitTime = Mathf.Clamp(hintTime - idleTime, 0f, hintTime);
            yield return new WaitForSeconds(waitTime);
            item1.TriggerHint();
            item2.TriggerHint();
        }

        public void CancelHint()
        {
            if (hintCoroutine != null)
                StopCoroutine(hintCoroutine);
            hintCoroutine = null;
        }

        /// <summary>
        /// Stops a running MatchChecker search and any pending hint so nothing fires for an
        /// outdated layout, then restarts the idle clock.
        /// </summary>
        protected void ResetIdle()
        {
            if (checkForMatchesCoroutine != null)
                StopCoroutine(checkForMatchesCoroutine);
            checkForMatchesCoroutine = null;
            CancelHint();
            idleTime = 0f;
        }

        #endregion
        #region Methods - item interaction

        /// <summary>
        /// Two-tap selection. Tapping the selected item again deselects it, passing null clears the
        /// selection, and tapping a neighbour that shares a row or column swaps the pair. Any other
        /// tap moves the selection to the new item.
        /// </summary>
        public void SelectItem(MatchItem item)
        {
            if (this.checking || !this.IsGameRunning)
                return;

            if (item == this.selected)
            {
                this.selected = null;
            }
            else if (item == null)
            {
                this.selected = item;
            }
            else
            {
                // Example: with (2,3) selected, a tap on (3,3) swaps (column difference 1, same
                // row). A tap on (3,4) fails the same-row-or-column test, so a diagonal tap only
                // changes the selection.
                if (this.selected != null &&
                    Mathf.Abs(this.selected.Column - item.Column) <= 1 &&
                    Mathf.Abs(this.selected.Row - item.Row) <= 1 &&
                    (this.selected.Column == item.Column || this.selected.Row == item.Row))
                {
                    this.SwitchItem(this.selected, item);
                    this.selected = null;
                }
                else
                {
                    this.selected = item;
                }
            }
        }

        /// <summary>
        /// ResetIdle runs before the guard, so even a rejected swap clears the hint and the idle
        /// timer.
        /// </summary>
        public void SwitchItem(MatchItem item1, MatchItem item2)
        {
            ResetIdle();
            if (this.checking || item1 == null || item2 == null)
                return;
            StartCoroutine(SwitchItemRoutine(item1, item2));
        }

        /// <summary>
        /// Exchanges the two items' cells and waits for the slide. Then one of three outcomes
        /// follows: a coin clears a whole type, a real match starts the cascade, or the pair is
        /// swapped back.
        /// </summary>
        protected IEnumerator SwitchItemRoutine(MatchItem item1, MatchItem item2)
        {
            this.checking = true;

            // The original cells are cached because Configure changes Column and Row, and they are
            // needed to undo a swap that makes no match.
            int item1Column = item1.Column;
            int item1Row = item1.Row;
            int item2Column = item2.Column;
            int item2Row = item2.Row;

            item1.Configure(item2Column, item2Row);
            item2.Configure(item1Column, item1Row);

            while (movingItems.Count > 0)
                yield return 0;

            if (item1.isCoin || item2.isCoin)
            { // special case, one of the items is coin, so clear all of that type then animate refill
                // The larger matchType of the pair becomes the cleared type. Both items are set to
                // it so that both are collected by ClearAllItemsOfType, where a type of -1 clears
                // the whole board.
                int type = Mathf.Max(item1.matchType, item2.matchType);
                item1.matchType = item2.matchType = type;
                ClearAllItemsOfType(type);
                // Pause so the clear effects play before gaps collapse and refill.
                yield return new WaitForSeconds(0.5f);
                CheckForHovering(false);
                FillEmpty(false);
                while (movingItems.Count > 0)
                    yield return 0;
                this.StartCoroutine(this.CheckForMatchesAndFill());
            }
            else if (this.CheckForMatches(item1.Column, item1.Row, true).Count > 0 ||
                this.CheckForMatches(item2.Column, item2.Row, true).Count > 0)
            {
                // Reached when either moved item now sits in a run of MinMatchNum or more.
                // checkBothDirs counts both sides of each item, so an item in the middle of a new
                // line also qualifies. checking stays true until the cascade finishes.
                this.StartCoroutine(this.CheckForMatchesAndFill());
            }
            else
            {
                // No match: restore both original cells and wait for the slide back before playing
                // the fail sound and releasing the checking lock.
                item1.Configure(item1Column, item1Row);
                item2.Configure(item2Column, item2Row);

                while (movingItems.Count > 0)
                    yield return 0;

                MKAudioManager.Play(onMatchFailSounds[UnityEngine.Random.Range(0, onMatchFailSounds.Length)]);
                this.checking = false;
            }
        }

        #endregion
        #region Methods - match and fill 

        /// <summary>
        /// Each pass clears every current match, pauses a quarter second, drops items into gaps,
        /// refills from above and waits for all motion to stop. It repeats until a pass finds
        /// nothing.
        /// </summary>
        protected IEnumerator CheckForMatchesAndFill(bool skipAnims = false)
        {
            while (!skipAnims && movingItems.Count > 0)
                yield return 0;
            checking = true;
            while (CheckForAllMatches(skipAnims))
            {
                if (skipAnims == false)
                    yield return new WaitForSeconds(.25f);
                CheckForHovering(skipAnims);
                FillEmpty(skipAnims);
                while (!skipAnims && movingItems.Count > 0)
                    yield return 0;
                ResetIdle();
            }
            // Only an animated cascade restarts the MatchChecker; the instant cascade at start
            // leaves that to AnimateEnter.
            if (skipAnims == false)
                checkForMatchesCoroutine = StartCoroutine(matchChecker.CheckForMatches(matchItems, true, false));
            checking = false;
        }

        #endregion
        #region Sub Methods
        /// <summary>
        /// Creates an item for every null cell, scanning rows upward. spawnCount stacks new items
        /// above the board per column: the first empty cell in a column starts at row NumRows, the
        /// next at NumRows + 1, so they land in order. With skipAnims true, items are put straight
        /// into their cells, left inactive and never rolled as coins.
        /// </summary>
        protected void FillEmpty(bool skipAnims)
        {
            int[] spawnCount = new int[NumColumns];
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    if (this.GetItemForPosition(column, row) == null)
                    {
                        MatchItem matchItem = null;
                        // The roll treats coinSpawnChance as a percentage; for example, a value of
                        // 5 passes about one roll in twenty.
                        if (!skipAnims && CoinSpawnAllowed && UnityEngine.Random.Range(0f, 100f) < coinSpawnChance)
                        {
                            matchItem = Instantiate(coinMatchPrefab);
                            coinsSpawned++;
                        }
                        else
                        {
                            matchItem = Instantiate(itemPrefabs[UnityEngine.Random.Range(0, itemPrefabs.Length)]);
                        }

                        if (skipAnims)
                            matchItem.transform.position = GetPositionForGrid(column, row);
                        else
                        {
                            // Animated items are registered as moving as soon as they are created,
                            // so the callers' wait loops cannot see an empty list and continue
                            // early.
                            movingItems.Add(matchItem);
                            matchItem.transform.position = GetPositionForGrid(column, NumRows + spawnCount[column]);
                        }
                        spawnCount[column]++;
                        matchItem.Configure(column, row);
                        matchItem.transform.SetParent(this.matchParent);
                        // Instantly placed items stay inactive until AnimateEnter shows them.
                        matchItem.gameObject.SetActive(skipAnims == false);
                    }
                }
            }
        }

        /// <summary>
        /// Drops every existing item in from above the board one at a time, using the same
        /// per-column stacking as FillEmpty, then resets idle tracking and starts the MatchChecker.
        /// </summary>
        protected IEnumerator AnimateEnter()
        {
            int[] spawnCount = new int[NumColumns];
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    MatchItem item = GetItemForPosition(column, row);
                    if (item == null)
                        continue;

                    item.transform.position = GetPositionForGrid(column, NumRows + spawnCount[column]);
                    spawnCount[column]++;
                    item.gameObject.SetActive(true);
                    item.SetTargetPosition(GetPositionForGrid(column, row));
                    // With 49 cells, this per-item delay makes the whole entrance take about 1.5
                    // seconds.
                    yield return new WaitForSeconds(0.0306122449f);
                }
            }

            ResetIdle();
            checkForMatchesCoroutine = StartCoroutine(matchChecker.CheckForMatches(matchItems, true, false));
        }


        /// <summary>
        /// Sends each item toward a point nine rows below its own cell, row by row from the bottom.
        /// </summary>
        protected IEnumerator AnimateExit()
        {
            int[] spawnCount = new int[NumColumns];
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    MatchItem item = GetItemForPosition(column, row);
                    if (item == null)
                        continue;

                    spawnCount[column]++;
                    item.SetTargetPosition(GetPositionForGrid(column, row - 9));
                    yield return new WaitForSecondsRealtime(0f);
                }
            }
        }

        /// <summary>
        /// Context-menu action: the old grid is kept in newItems and matchItems is replaced by an
        /// empty array. Each item is then configured to a random cell that GetItemForPosition still
        /// reports as empty, and a cascade follows.
        /// </summary>
        [ContextMenu("Shuffle Board")]
        public void AnimateShuffle()
        {
            MatchItem[,] newItems = matchItems;
            matchItems = new MatchItem[NumColumns, NumRows];

            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {

                    int upColumn = UnityEngine.Random.Range(0, NumColumns);
                    int upRow = UnityEngine.Random.Range(0, NumRows);
                    while (GetItemForPosition(upColumn, upRow) != null)
                    {
                        upColumn = UnityEngine.Random.Range(0, NumColumns);
                        upRow = UnityEngine.Random.Range(0, NumRows);
                    }
                    newItems[column, row].Configure(upColumn, upRow);
                }
            }
            StartCoroutine(CheckForMatchesAndFill());
        }

        /// <summary>
        /// Moves items down to the lowest empty cell below them. Example: an item at row 4 with
        /// rows 1–3 empty and row 0 filled gets cursor 3, then 2, then 1, and stops because row 0
        /// is taken. After each move the method recurses and rescans the whole board, so items
        /// stacked above also settle.
        /// </summary>
        private void CheckForHovering(bool skipAnims)
        {
            for (int row = 1; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    MatchItem matchItem = GetItemForPosition(column, row);
                    int cursor = row - 1;

                    while (cursor > 0 && GetItemForPosition(column, cursor - 1) == null)
                        cursor--;

                    if (matchItem != null && GetItemForPosition(column, cursor) == null)
                    {
                        // Both the scanned cell and the item's recorded cell are cleared before
                        // Configure gives it the cursor row.
                        SetItemForPosition(null, column, row);
                        matchItems[matchItem.Column, matchItem.Row] = null;
                        matchItem.Configure(matchItem.Column, cursor);
                        // Only the instant path snaps the transform; on the animated path only the
                        // configured cell changes here.
                        if (skipAnims)
                            matchItem.transform.position = GetPositionForGrid(column, cursor);
                        CheckForHovering(skipAnims);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the runs that start at each cell and extend right or up, removes duplicates and
        /// clears them in one OnMatchsMatched call. Example: a horizontal run at columns 0–3 is
        /// reported from column 0 (4 items) and column 1 (3 items), so seven entries collapse to
        /// four. The return value keeps the cascade loop going.
        /// </summary>
        private bool CheckForAllMatches(bool skipAnims)
        {
            List<MatchItem> matchingItems = new List<MatchItem>();
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    matchingItems.AddRange(CheckForMatches(column, row));
                }
            }

            if (matchingItems.Count > 0)
            {
                List<MatchItem> filteredItems = new List<MatchItem>();
                foreach (MatchItem matchItem in matchingItems)
                {
                    if (!filteredItems.Contains(matchItem))
                        filteredItems.Add(matchItem);
                }
                this.OnMatchsMatched(filteredItems, skipAnims);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Collects every item of the given type, or every item when type is -1, and clears them as
        /// one coin match, with the coin sound, the bonus-coin quest objective and the central coin
        /// effect.
        /// </summary>
        private void ClearAllItemsOfType(int type)
        {
            List<MatchItem> matchingItems = new List<MatchItem>();
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    MatchItem item = GetItemForPosition(column, row);
                    if (item.matchType == type || type == -1)
                        matchingItems.Add(item);
                }
            }

            if (matchingItems.Count > 0)
                this.OnMatchsMatched(matchingItems, false, true);
        }


        /// <summary>
        /// Returns the row run and the column run through this cell, each only if it reaches
        /// MinMatchNum. Both runs contain the start cell, so it appears twice when both qualify.
        /// Without checkBothDirs, runs extend only right and up.
        /// </summary>
        protected List<MatchItem> CheckForMatches(int column, int row, bool checkBothDirs = false)
        {
            List<MatchItem> matchingItems = new List<MatchItem>();

            MatchItem matchItem = this.GetItemForPosition(column, row);
            if (matchItem != null)
            {
                List<MatchItem> subMatchColumn = SubCheckColumns(column, row, matchItem.matchType, checkBothDirs);
                List<MatchItem> subMatchRow = SubCheckRows(column, row, matchItem.matchType, checkBothDirs);

                if (subMatchColumn.Count >= MinMatchNum)
                {
                    matchingItems.AddRange(subMatchColumn);
                }
                if (subMatchRow.Count >= MinMatchNum)
                {
                    matchingItems.AddRange(subMatchRow);
                }
            }

            return matchingItems;
        }

        #endregion

        #region Incrementing

        /// <summary>
        /// Removes the given items from the grid. skipAnims suppresses sound, scoring and effects.
        /// useCoinParticle switches to the coin sound and the bonus-coin objective and adds one
        /// central coin effect. Quest progress is added for the full list length.
        /// </summary>
        private void OnMatchsMatched(List<MatchItem> matchingItems, bool skipAnims, bool useCoinParticle = false)
        {
            ShopkinRendererController.Instance.PlayShortCelebration();
            if (skipAnims == false)
            {
                if (useCoinParticle)
                    MKAudioManager.Play(onCoinMatchSounds[UnityEngine.Random.Range(0, onCoinMatchSounds.Length)]);
                else
                    MKAudioManager.Play(onMatchSounds[UnityEngine.Random.Range(0, onMatchSounds.Length)], false, 0.8f);
            }

            Singleton<QuestController>.Instance.AddProgress((!useCoinParticle) ? ObjectiveType.MatchThree_MatchShopkin : ObjectiveType.MatchThree_ScoreWithBonusCoin, Scenes.MatchThree, matchingItems.Count);

            foreach (MatchItem item in matchingItems)
            {
                // An entry whose cell is already empty is skipped, so an item listed twice is
                // cleared and scored once.
                if (item != null && item.gameObject != null && matchItems[item.Column, item.Row] != null)
                {
                    if (skipAnims == false)
                        this.score++;
                    this.SetItemForPosition(null, item.Column, item.Row);
                    // Each coin item also adds one currency coin.
                    if (item.isCoin)
                        this.IncreaseCoins(1, string.Empty);
                    item.OnMatched(skipAnims);
                    if (skipAnims == false)
                    {
                        // The size is the length of the whole list, not of a single run. Example:
                        // two separate three-runs cleared together make six items, so each item
                        // gets the five-or-more effect.
                        if (matchingItems.Count >= 5)
                        {
                            Instantiate(matchFiveEffect, item.transform.position, Quaternion.identity);
                        }
                        else if (matchingItems.Count == 4)
                        {
                            Instantiate(matchFourEffect, item.transform.position, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(matchParticleEffect, item.transform.position, Quaternion.identity);
                        }
                    }
                }
            }
            if (!skipAnims && useCoinParticle)
                Instantiate(this.coinMatchParticleEffect, GetPositionForGrid(3, 3), Quaternion.identity);
            this.SetScore(this.score);
        }

        /// <summary>
        /// Registers an item as moving. The Contains check prevents duplicate entries, and nothing
        /// is tracked once the round has stopped.
        /// </summary>
        public void OnItemMoved(MatchItem item)
        {
            if (this.IsGameRunning && !this.movingItems.Contains(item))
                this.movingItems.Add(item);
        }

        /// <summary>
        /// Remove does nothing for an item not in the list, so a repeated landing event changes
        /// nothing.
        /// </summary>
        public void OnItemLanded(MatchItem item)
        {
            this.movingItems.Remove(item);
        }

        /// <summary>
        /// Sets canSpawnCoins back to true after minTimeBetweenCoinSpawns seconds.
        /// </summary>
        private IEnumerator AllowCoinSpawn()
        {
            yield return new WaitForSeconds(minTimeBetweenCoinSpawns);
            canSpawnCoins = true;
        }
        #endregion


        #region col / row checkers
        /// <summary>
        /// Walks along the row. It collects consecutive items of matchType from the start cell
        /// toward higher columns and, with checkBothDirs, from column - 1 toward lower columns.
        /// Each walk stops at the first gap or other type. Example: row A B B B A starting at
        /// column 1 collects columns 1–3 to the right, then stops at column 0, giving 3.
        /// </summary>
        private List<MatchItem> SubCheckColumns(int column, int row, int matchType, bool checkBothDirs = false)
        {
            int cursor = column;
            List<MatchItem> matchingItems = new List<MatchItem>();

            while (cursor < NumColumns)
            {
                MatchItem matchItemRight = this.GetItemForPosition(cursor++, row);
                if (matchItemRight != null && matchItemRight.matchType == matchType)
                {
                    matchingItems.Add(matchItemRight);
                }
                else break;
            }

            if (checkBothDirs)
            {
                cursor = column - 1;
                while (cursor >= 0)
                {
                    MatchItem matchItemRight = this.GetItemForPosition(cursor--, row);
                    if (matchItemRight != null && matchItemRight.matchType == matchType)
                    {
                        matchingItems.Add(matchItemRight);
                    }
                    else break;
                }
            }

            return matchingItems;
        }

        /// <summary>
        /// Same walk along the column: upward from the start cell and, with checkBothDirs, downward
        /// from row - 1.
        /// </summary>
        private List<MatchItem> SubCheckRows(int column, int row, int matchType, bool checkBothDirs = false)
        {
            int cursor = row;
            List<MatchItem> matchingItems = new List<MatchItem>();

            while (cursor < NumRows)
            {
                MatchItem matchItemTop = this.GetItemForPosition(column, cursor++);
                if (matchItemTop != null && matchItemTop.matchType == matchType)
                {
                    matchingItems.Add(matchItemTop);
                }
                else break;
            }

            if (checkBothDirs)
            {
                cursor = row - 1;
                while (cursor >= 0)
                {
                    MatchItem matchItemTop = this.GetItemForPosition(column, cursor--);
                    if (matchItemTop != null && matchItemTop.matchType == matchType)
                    {
                        matchingItems.Add(matchItemTop);
                    }
                    else break;
                }
            }

            return matchingItems;
        }

        #endregion
        #region Getters and Setters

        /// <summary>
        /// Writes without a bounds check, so column and row must lie within the 7x7 grid.
        /// </summary>
        public void SetItemForPosition(MatchItem item, int column, int row)
        {
            this.matchItems[column, row] = item;
        }

        /// <summary>
        /// Out-of-range coordinates return null rather than throwing, so callers treat off-board
        /// cells like empty ones.
        /// </summary>
        public MatchItem GetItemForPosition(int column, int row)
        {
            if (column >= 0 && column < NumColumns && row >= 0 && row < NumRows)
            {
                return this.matchItems[column, row];
            }
            return null;
        }

        /// <summary>
        /// Example: origin (-3,-3) and size (1,1) put cell (3,3) at (0,0). Rows at or above NumRows
        /// give spawn points above the board.
        /// </summary>
        public Vector2 GetPositionForGrid(int column, int row)
        {
            return new Vector2(this.gridOrigin.x + column * this.gridSize.x, this.gridOrigin.y + row * this.gridSize.y);
        }

        #endregion

        protected override void OnGameOver()
        {
            StartCoroutine(OnGameOverRoutine());
        }

        protected IEnumerator OnGameOverRoutine()
        {
            // Waits until no swap, cascade or slide is in progress. base.OnGameOver runs right
            // after the exit animation starts, not after it ends.
            while (checking || movingItems.Count > 0)
                yield return 0;
            this.StartCoroutine(AnimateExit());
            base.OnGameOver();
        }

        /// <summary>
        /// Steps through the cells one frame per cell and stops at the first cell lying in a row or
        /// column run of MinMatchNum or more; it returns no result.
        /// </summary>
        protected IEnumerator CheckForMatches()
        {
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    MatchItem item = GetItemForPosition(column, row);
                    List<MatchItem> subMatchColumn = SubCheckColumns(column, row, item.matchType, true);
                    List<MatchItem> subMatchRow = SubCheckRows(column, row, item.matchType, true);

                    if (subMatchColumn.Count >= MinMatchNum || subMatchRow.Count >= MinMatchNum)
                        yield break;
                    yield return 0;
                }
            }
        }
    }
}
