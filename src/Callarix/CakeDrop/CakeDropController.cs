/*
 * Runs a falling-cake match game on a 5-column, 8-row grid. One cake at a time spawns above the
 * middle column, and the player steers it by dragging, swiping or tapping. When the cake stops, it
 * calls OnCakeLanded, which records it in the grid, clears runs through CheckForMatches and makes
 * unsupported cakes fall. The next cake spawns only when no cake in the scene is still falling or
 * waiting to fall. Each spawn raises the fall speed, but a ceiling that grows over time caps it.
 * The game ends when a cake can't settle inside the grid.
 */
using System.Collections;
using System.Collections.Generic;
using Callarix;
using UnityEngine;
using TorvaRa;

namespace Callarix.CakeDrop
{
    public class CakeDropController : GameController 
    {
        /// <summary>
        /// Values 0 to 4 are the colors picked at random, because NumCakeColors is 5 and the
        /// integer Random.Range excludes its maximum. WildCard (5) comes only from the wild-card
        /// roll. The numeric value indexes both cakePrefabs and the UI's cake list.
        /// </summary>
        public enum CakeColors {
            Pink,
            Yellow,
            Blue,
            Green,
            Purple,
            WildCard
        }

        public const int NumColumns = 5;
        public const int NumRows = 8;
        public const int MinMatchNum = 3;

        /// <summary>
        /// The `as` cast gives null when the shared GameController singleton is a different
        /// controller type.
        /// </summary>
        public static CakeDropController Instance { get { return Singleton<GameController>.Instance as CakeDropController; } }
        protected int NumCakeColors = 5;
        /// <summary>
        /// WildCardChance is compared against a roll scaled to 0–100, so 10 means about a 10%
        /// chance. WildCardMinCakes is the number of cakes the grid must already hold before a wild
        /// card can be queued.
        /// </summary>
        protected float WildCardChance = 10;
        protected float WildCardMinCakes = 5;
        public ShopkinRendererController.RendererCharacter[] inGameCharacterList;

        /// <summary>
        /// Indexed [column, row], with row 0 at the bottom, since cakes fall by decreasing local y.
        /// A cell holds only settled cakes: it is cleared when its cake is matched or set falling
        /// again.
        /// </summary>
        private FallingCake[,] cakePieces = new FallingCake[NumColumns, NumRows];

        [Header("Falling Cake")]
        [SerializeField] protected Camera gameCamera;
        [SerializeField] protected Transform cakeParent;
        [SerializeField] protected FallingCake[] cakePrefabs;
        /// <summary>
        /// Local position of cell (0,0) under cakeParent. gridSize is the spacing between
        /// neighbouring cells on each axis.
        /// </summary>
        [SerializeField] protected Vector2 gridOrigin;
        [SerializeField] protected Vector2 gridSize;
        [SerializeField] protected int scorePerCake;
        [SerializeField] protected float startingFallSpeed;
        [SerializeField] protected float instantFallSpeed;
        [SerializeField] protected float fallSpeedIncrease;
        /// <summary>
        /// Rate per second at which maxFallSpeedOverTime grows. SpawnNextCake caps the spawn speed
        /// at that ceiling.
        /// </summary>
        [SerializeField] protected float fallSpeedIncreaseOverTime;
        [SerializeField] protected Renderer[] columnHighlighters;
        [SerializeField] protected Color highlightedColor;
        [SerializeField] protected Color notHighlightedColor;
        /// <summary>
        /// Holds the color currently queued as next. SpawnNextCake uses it to stop two consecutive
        /// cakes sharing a color.
        /// </summary>
        protected List<CakeColors> colorHistory = new List<CakeColors>();

        [Header("Coin")]
        [SerializeField] protected Transform coinLandingSpot;
        [SerializeField] protected float minTimeBetweenCoinSpawns;

        [Header("Audio")]
        [SerializeField] protected AudioClip onMatchSound;
        [SerializeField] protected AudioClip onWildMatchSound;
        [SerializeField] protected AudioClip quickDropSound;
        [SerializeField] protected AudioClip onChangeColumnSound;

        protected FallingCake fallingPiece;

        protected CakeColors nextColor;
        protected Vector2 touchStartPos;
        /// <summary>
        /// touchThreshold is in screen pixels. holdThreshold is in seconds: presses held longer are
        /// never treated as a swipe or tap.
        /// </summary>
        protected float touchThreshold = 50;
        protected float holdThreshold = .25f;
        protected float heldTime;
        /// <summary>
        /// Column the piece was in when the press began. Drags move the piece relative to it, not
        /// relative to the last frame.
        /// </summary>
        protected int dragStartColumn;
        protected float dragWidth;

        private bool tapped;

        private float currentFallSpeed;
        protected float maxFallSpeedOverTime;

        float startTime;
        private int previousDragDistance = 0;

        protected override void FinishedTutorial()
        {
            base.FinishedTutorial();  
        }

        protected override void InitGame()
        {
            base.InitGame();

            for (int i = 0; i < columnHighlighters.Length; i++)
            {
                // Starts every column highlighter fully transparent. Update then eases them toward
                // their target alpha.
                columnHighlighters[i].material.SetFloat("_Alpha", 0);
            }

            currentFallSpeed = startingFallSpeed;
            // The first queued color is never a wild card, because the wild-card roll happens only
            // in SpawnNextCake.
            nextColor = (CakeColors)Random.Range(0, NumCakeColors);

            CakeDropUI.Instance.enabled = true;

            SetScore(score);

            // Screen-space width of one column, measured between grid columns 0 and 1, so drag
            // distance in pixels converts to a column count. Because it is column 0's x minus
            // column 1's x, the value is negative when columns run left to right, which makes a
            // rightward drag give a positive column offset.
            float column0ScreenX = gameCamera.WorldToScreenPoint(cakeParent.localToWorldMatrix.MultiplyPoint3x4(GetPositionForGrid(0, 0))).x;
            float column1ScreenX =  gameCamera.WorldToScreenPoint(cakeParent.localToWorldMatrix.MultiplyPoint3x4(GetPositionForGrid(1, 0))).x;
            dragWidth = column0ScreenX - column1ScreenX;

            // The ceiling starts equal to the starting speed, so the first spawn gets exactly
            // startingFallSpeed.
            maxFallSpeedOverTime = currentFallSpeed;
        }

        protected override void StartGame()
        {
            Debug.Log("StartGame");
            base.StartGame();
            startTime = Time.time;
            CakeDropUI.Instance.ShowTrayAndSpeechBubble();
            // Spawns the first cake. Every later spawn comes from OnCakeLanded.
            SpawnNextCake();
        }

        protected override void Update()
        {
            base.Update();

            // Returning before the ceiling grows means time spent paused does not raise the fall
            // speed.
            if(MasterController.Instance.GamePaused)
            {
                return; 
            }
            

            maxFallSpeedOverTime += Time.deltaTime * fallSpeedIncreaseOverTime;

            // With no piece in play, between spawns or after game over, input and highlighting are
            // skipped. The speed ceiling still grows.
            if (fallingPiece == null)
            {
                return;
            }

            // Resetting previousDragDistance stops a stale offset from the last drag from
            // suppressing the first column-change sound.
            if (Input.GetMouseButtonDown(0))
            {
                previousDragDistance =  0;
                touchStartPos = Input.mousePosition;
                dragStartColumn = fallingPiece.TargetColumn;

            }
            else if (Input.GetMouseButton(0))
            {
                // OnDrag runs every held frame, so the piece follows the finger live. heldTime
                // later decides whether the release may count as a swipe or tap.
                heldTime += Time.deltaTime;
                OnDrag();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Start minus current, so a finger moving left gives positive x. The same column
                // conversion as OnDrag is used.
                Vector2 dragVector = (touchStartPos - (Vector2)Input.mousePosition);
                int dragDistance = Mathf.RoundToInt(dragVector.x / dragWidth);
                if (fallingPiece != null)
                {
                    // Swipes and taps count only for short presses that did not already shift the
                    // piece by a whole column through dragging.
                    if (heldTime < holdThreshold && dragDistance == 0)
                    {
                        // A swipe needs horizontal travel that outweighs vertical travel and
                        // exceeds touchThreshold. Positive x means the finger moved left, which is
                        // why it maps to OnSwipeLeft.
                        if (Mathf.Abs(dragVector.x) > Mathf.Abs(dragVector.y) && Mathf.Abs(dragVector.x) > touchThreshold)
                        {
                            if (dragVector.x > 0)
                            {
                                OnSwipeLeft();
                            }
                            else
                            {
                                OnSwipeRight();
                            }
                        }
                        else if (dragVector.y > -touchThreshold)
                        {

                            // Reached when the finger did not move up by more than touchThreshold.
                            // The tap also has to land inside a fixed horizontal band around
                            // cakeParent's world x to trigger a quick drop.
                            Vector3 touchPosWorld = gameCamera.ScreenToWorldPoint(Input.mousePosition);
                            if (touchPosWorld.x < cakeParent.position.x + 95f && touchPosWorld.x > cakeParent.position.x - 95f)
                            {
                                OnTap();
                            }
                        }
                    }
                }
                // Reset only on release, so each press measures its own hold time.
                heldTime = 0;
            }

            // The piece's target column eases toward a visible alpha and every other column eases
            // toward 0. The factor Time.deltaTime * 20 gives a quick fade whose exact curve
            // depends on frame rate.
            for (int i = 0; i < columnHighlighters.Length; i++)
            {
                if (fallingPiece != null && fallingPiece.TargetColumn == i)
                {
                    columnHighlighters[i].material.SetFloat("_Alpha", Mathf.Lerp(columnHighlighters[i].material.GetFloat("_Alpha"), 0.79f, Time.deltaTime * 20));
                }
                else
                {
                    columnHighlighters[i].material.SetFloat("_Alpha", Mathf.Lerp(columnHighlighters[i].material.GetFloat("_Alpha"), 0f, Time.deltaTime * 20));
                }
            }
        }

        /// <summary>
        /// Recomputes the offset from the press point each frame, so the requested column is always
        /// dragStartColumn plus the whole columns dragged. SetTargetColumn clamps the result and
        /// stops at occupied cells. The sound plays only when the rounded offset changes, even if a
        /// blocked path leaves the piece where it was.
        /// </summary>
        public void OnDrag()
        {
            Vector2 dragVector = (touchStartPos - (Vector2)Input.mousePosition);
            int dragDistance = Mathf.RoundToInt(dragVector.x / dragWidth);
            fallingPiece.SetTargetColumn(dragStartColumn + dragDistance);

            if (dragDistance != previousDragDistance) {
               previousDragDistance = dragDistance;
               MKAudioManager.Play(onChangeColumnSound);
            }

           
        }

        /// <summary>
        /// Moves one column left, but only if that neighbour cell in the piece's current row is
        /// empty. At column 0 the clamp keeps the column unchanged, yet the sound still plays.
        /// </summary>
        public void OnSwipeLeft()
        {
            MKAudioManager.Play(onChangeColumnSound);

            int column = Mathf.Clamp(fallingPiece.TargetColumn - 1, 0, NumColumns - 1); 
            if (GetCakeForPosition(column, fallingPiece.CurrentRow) == null)
            {
                fallingPiece.SetTargetColumn(column);
            }

        }

        /// <summary>
        /// Mirror of OnSwipeLeft, one column right, clamped at NumColumns - 1.
        /// </summary>
        public void OnSwipeRight()
        {
            MKAudioManager.Play(onChangeColumnSound);

            int column = Mathf.Clamp(fallingPiece.TargetColumn + 1, 0, NumColumns - 1); 
            if (GetCakeForPosition(column, fallingPiece.CurrentRow) == null)
            {
                fallingPiece.SetTargetColumn(column);
            }
        }

        /// <summary>
        /// A quick drop happens at most once per piece, and only after the spawn delay has ended.
        /// SetFallingSpeed sets both the current and target speed, so the drop takes effect
        /// immediately instead of easing in.
        /// </summary>
        public void OnTap()
        {
            if (!fallingPiece.fallingFast
                && fallingPiece.Falling)
            {
                MKAudioManager.Play(quickDropSound);

                fallingPiece.SetFallingSpeed(instantFallSpeed);
                fallingPiece.fallingFast = true;
            }
        }

        /// <summary>
        /// A landing inside the grid on an empty cell is stored, matched and squished. If the cell
        /// is taken, the cake retries one row up. A landing outside the grid ends the game. A
        /// column stacked to row 7 ends the game this way: the next cake there is blocked, steps up
        /// to row 8 and fails the bounds check.
        /// </summary>
        public void OnCakeLanded(FallingCake cake)
        {
            if (cake.TargetColumn >= 0 && cake.TargetColumn < NumColumns 
                && cake.CurrentRow >= 0 && cake.CurrentRow < NumRows)
            {
                if (cakePieces[cake.TargetColumn, cake.CurrentRow] == null)
                {
                    cakePieces[cake.TargetColumn, cake.CurrentRow] = cake;
                    // Matching runs before the squish, so cleared cakes are already marked
                    // Destroyed and ignore Squish.
                    CheckForMatches();

                    float delay = 0;
                    // Wobbles the landed cake and everything below it, from top to bottom. For a
                    // cake at row 3 over a full column, rows 3, 2, 1 and 0 get delays of 0, 0.04,
                    // 0.08 and 0.12 s. Empty cells don't add delay.
                    for (int row = cake.CurrentRow; row >= 0; row--)
                    {
                        if (cakePieces[cake.TargetColumn, row] != null)
                        {
                            cakePieces[cake.TargetColumn, row].Squish(delay);
                            delay += 0.04f;
                        }
                    }

                    // Cakes dropped by CheckForHovering are still Floating or Falling here. They
                    // report through OnCakeLanded themselves, and the landing that finds nothing
                    // else moving spawns the next cake.
                    bool falling = CheckForFalling();
                    if (!falling)
                    {                        
                            SpawnNextCake();
                    }
                }
                else
                {
                    Debug.LogError("Space " + cake.TargetColumn + ":" + cake.CurrentRow + " already occupied!");
                    // The row above must still be within the grid's row dimension, and free, for
                    // the retry.
                    if (cake.CurrentRow + 1 < cakePieces.GetLength(1) && cakePieces[cake.TargetColumn, cake.CurrentRow + 1] == null)
                    {
                        cake.ForceSetRow(cake.CurrentRow + 1);
                        this.OnCakeLanded(cake);
                    }
                    else
                    {
                        // Clearing fallingPiece stops Update from feeding input to a piece that no
                        // longer counts.
                        fallingPiece = null;
                        OnGameOver();
                    }
                }
            }
            else
            {
                fallingPiece = null;
                OnGameOver();
            }
        }

        bool CheckForFalling()
        {
            // Scans every FallingCake in the scene, not just the grid, because falling cakes are
            // not stored in cakePieces.
            FallingCake[] cakes = FindObjectsOfType<FallingCake>();
            for (int i = 0; i < cakes.Length; i++)
            {
                if (cakes[i].Falling || cakes[i].Floating)
                {
                    return true;
                }
            }

            return false;
        }

        // Called when a match occurs
        void CheckForHovering()
        {
            // Each cake from row 1 up that has an empty cell directly below is removed from the
            // grid and set to fall at instantFallSpeed after 0.2 s. The recursive call rescans, so
            // whole stacks come loose. For example, with row 0 of a column cleared, the cake at
            // row 1 is freed, which leaves row 1 empty, so the cake at row 2 is freed too.
            for (int row = 1; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    FallingCake cake = this.GetCakeForPosition(column, row);
                    if (cake != null && this.GetCakeForPosition(column, row - 1) == null)
                    {
                        // A settled cake's TargetColumn and CurrentRow equal the cell being
                        // scanned, so this empties that cell.
                        cakePieces[cake.TargetColumn, cake.CurrentRow] = null;
                        cake.StartFallingDelayed(instantFallSpeed, 0.2f, false);
                        CheckForHovering();
                    }
                    
                }
            }
        }

        private void CheckForMatches()
        {
            // Each occupied cell contributes its run going right and its run going up. A run that
            // touches several starting cells gets added again for each of them. OnCakesMatched
            // skips the repeats.
            List<FallingCake> matching = new List<FallingCake>();
            bool wildCard = false;
            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    FallingCake cake = this.GetCakeForPosition(column, row);
                    if (cake != null)
                    {
                        List<FallingCake> rowMatches;
                        // A wild card scans its whole row from column 0 and, in SubCheckColumns,
                        // accepts every cake regardless of color or gaps. Its row list always
                        // contains itself, so the check below always keeps it. As a result, any
                        // wild card in the grid clears every cake in its row, and wildCard becomes
                        // true.
                        if(cake.CakeColor == CakeColors.WildCard) {
                            wildCard = true;
                            rowMatches = this.SubCheckColumns(0, row, cake.CakeColor);
                        } else {
                            rowMatches = this.SubCheckColumns(column, row, cake.CakeColor);
                        }

                        List<FallingCake> columnMatches = this.SubCheckRows(column, row, cake.CakeColor);                        
                        
                        // Example: Pink at columns 0–2 and Blue at column 3 in row 0. From column
                        // 0 the run is 3 and is kept. From column 1 it is 2 and is ignored, but
                        // those cakes are already included.
                        if (rowMatches.Count >= MinMatchNum || ContainsWildCard(rowMatches))
                        {
                            matching.AddRange(rowMatches);
                        }
                        if (columnMatches.Count >= MinMatchNum)
                        {
                            matching.AddRange(columnMatches);
                        }
                                              
                    }
                }
            }

            // Hovering cakes are checked only after a clear, since only a clear can leave gaps
            // under settled cakes.
            if (matching.Count > 0)
            {
                OnCakesMatched(matching, wildCard);
                CheckForHovering();
            }
        }
            

        /// <summary>
        /// The coin roll is a percentage against coinSpawnChance, and a coin appears at a random
        /// matched cake. Each cake is scored and removed once, and one row-match quest step counts
        /// per call, however many runs were found.
        /// </summary>
        private void OnCakesMatched(List<FallingCake> matching, bool wildCard)
        {
            // Check coin spawn
            if (UnityEngine.Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed)
            {
                SpawnCoin(matching[Random.Range(0, matching.Count)].transform.position);
            }

            if (wildCard)
            {
                QuestController.Instance.AddProgress(ObjectiveType.CakeDrop_RainbowCake, Scenes.CakeDrop, 1);
                // Counts the cakes cleared by the rainbow, excluding the wild cards themselves.
                QuestController.Instance.AddProgress(ObjectiveType.CakeDrop_PopWithRainbowCake, Scenes.CakeDrop, CountRainbowPops(matching));
                ShopkinRendererController.Instance.PlayCelebration();
                TorvaRa.MKAudioManager.Play(onWildMatchSound);
            }
            else
            {
                ShopkinRendererController.Instance.PlayShortCelebration();
                TorvaRa.MKAudioManager.Play(onMatchSound);
            }

            QuestController.Instance.AddProgress(ObjectiveType.CakeDrop_MatchRow, Scenes.CakeDrop, 1);

            for (int i = 0; i < matching.Count; i++)
            {
                var cake = matching[i];
                // Duplicate entries are scored once: the first occurrence empties the cell, so a
                // repeat fails the cell check. A corner cake shared by a horizontal and a vertical
                // run therefore earns scorePerCake only once.
                if (cake != null && cake.gameObject != null && cakePieces[cake.TargetColumn, cake.CurrentRow] != null)
                {
                    score += scorePerCake;
                    SetScore(score);
                    cakePieces[cake.TargetColumn, cake.CurrentRow] = null;
                    cake.OnMatched();

                }
            }

        }

        /// <summary>
        /// A non-wild cake counts if any wild card in the list shares its row. The HashSet counts
        /// each cake once even when it appears in the list several times.
        /// </summary>
        private int CountRainbowPops(List<FallingCake> matching)
        {
            HashSet<FallingCake> popped = new HashSet<FallingCake>();
            foreach (FallingCake cake in matching)
            {
                if (cake != null && cake.CakeColor != CakeColors.WildCard
                    && matching.Exists(c => c != null && c.CakeColor == CakeColors.WildCard && c.CurrentRow == cake.CurrentRow))
                {
                    popped.Add(cake);
                }
            }
            return popped.Count;
        }

        /// <summary>
        /// Moves the object referenced by coinPrefab rather than creating a copy. Further coins are
        /// blocked until AllowCoinSpawn re-enables them after minTimeBetweenCoinSpawns.
        /// </summary>
        private void SpawnCoin(Vector3 pos)
        {
            coinPrefab.transform.position = pos;
            CakeDropCoin coin = coinPrefab.GetComponent<CakeDropCoin>();
            coin.SpawnCoin(this.coinLandingSpot.position);
            this.canSpawnCoins = false;
            coinsSpawned += 1;
            StartCoroutine(AllowCoinSpawn());
        }

        IEnumerator AllowCoinSpawn()
        {
            yield return new WaitForSeconds(minTimeBetweenCoinSpawns);
            this.canSpawnCoins = true;
        }

        /// <summary>
        /// Looks only at row 0 and returns true when any column has a cake in its bottom cell.
        /// </summary>
        protected bool AnyCakesOnScreen()
        {
            for (int column = 0; column < NumColumns; column++)
            {
                if (GetCakeForPosition(column, 0) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts every occupied cell, including cakes not yet cleared by matching. SpawnNextCake
        /// compares this with WildCardMinCakes.
        /// </summary>
        protected int GetCakeCount()
        {
            int count = 0;
            for (int column = 0; column < NumColumns; column++)
            {
                for (int row = 0; row < NumRows; row++)
                {
                    if (GetCakeForPosition(column, row) != null)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Entries are expected to be non-null, which SubCheckColumns guarantees by adding only
        /// real cakes.
        /// </summary>
        bool ContainsWildCard(List<FallingCake> cakes)
        {
            foreach(FallingCake cake in cakes) {
                if(cake.CakeColor == CakeColors.WildCard) {
                    return true;
                }
            }
            return false;        
        }

        /// <summary>
        /// For a normal color, walks right from the start column and stops at the first empty or
        /// different cell. For WildCard, it never stops and collects every cake up to the last
        /// column. For example, with Pink, Pink, empty, Pink from column 0, a Pink scan gives 2 and
        /// a WildCard scan gives 3.
        /// </summary>
        List<FallingCake> SubCheckColumns(int column, int row, CakeColors color)
        {
            int col = column;
            List<FallingCake> matching = new List<FallingCake>();
            while (col < NumColumns)
            {
                FallingCake cake = this.GetCakeForPosition(col++, row);
                if (cake != null && (cake.CakeColor == color || color == CakeColors.WildCard))
                {
                    // Check for matching color
                    matching.Add(cake);
                }
                else if(color != CakeColors.WildCard) {
                    break;
                }
            }
            return matching;
        }

        /// <summary>
        /// Walks upward from the start row and stops at the first empty or different cell. It has
        /// no wild-card rule, so a wild card only extends a vertical run of other wild cards.
        /// </summary>
        List<FallingCake> SubCheckRows(int column, int row, CakeColors color)
        {
            int rw = row;
            List<FallingCake> matching = new List<FallingCake>();
            while (rw < NumRows)
            {
                FallingCake cake = this.GetCakeForPosition(column, rw++);
                if (cake != null && cake.CakeColor == color)
                {
                    // Check for matching color
                    matching.Add(cake);
                }
                else
                {
                    break;
                }
            }

            return matching;
        }

        public void SpawnNextCake()
        {
            tapped = false;

            // Caps this spawn's speed at the time-based ceiling, then restarts the ceiling from
            // that value. Example: start 100, fallSpeedIncrease 10, fallSpeedIncreaseOverTime 2.
            // The first cake falls at 100 and the next speed becomes 110. If 3 s pass, the ceiling
            // is 106, so the second cake falls at min(110, 106) = 106.
            currentFallSpeed = Mathf.Min(currentFallSpeed, maxFallSpeedOverTime);
            maxFallSpeedOverTime = currentFallSpeed;

            // The prefab is chosen by the queued color's numeric value. The spawned cake is then
            // parented under cakeParent with unit scale so grid positions apply in its local
            // space.
            fallingPiece = Instantiate(cakePrefabs[(int)nextColor]);
            fallingPiece.transform.SetParent(cakeParent);
            fallingPiece.transform.localScale = Vector3.one;
            // Row NumRows is one row above the top of the grid (NumRows is 8). The middle column
            // is (5-1)/2 = 2.
            fallingPiece.transform.localPosition = GetPositionForGrid((NumColumns - 1) / 2, NumRows);
            // Sets the start column and begins falling after a 0.15 s delay at full speed, with no
            // easing in.
            fallingPiece.Configure((NumColumns - 1) / 2, currentFallSpeed);

            currentFallSpeed += fallSpeedIncrease;

            if (nextColor == CakeColors.WildCard) {
                // Wild cards are offset 30 units along negative local z while falling. Grid
                // alignment clears this once they settle.
                fallingPiece.transform.localPosition = fallingPiece.transform.localPosition - new Vector3(0f,0f,30f);
            }

            nextColor = (CakeColors)Random.Range(0, NumCakeColors);
            // Roughly a WildCardChance percent roll, allowed only once the grid holds at least
            // WildCardMinCakes cakes.
            if((Random.Range(0f, 1f)) * 100 <= WildCardChance && GetCakeCount() >= WildCardMinCakes) { // Spawn a wild card cake               
                nextColor = CakeColors.WildCard;
            }

            // History holds the color of the cake just spawned, so the new pick is rerolled among
            // the normal colors until it differs. Two consecutive cakes never share a color, wild
            // cards included. The exception is the very first pair, because the history starts
            // empty. After this the history holds only the newly queued color.
            if (this.colorHistory.Count >= 1)
            {
                while (nextColor == colorHistory[0])
                {
                    nextColor = (CakeColors)Random.Range(0, NumCakeColors);
                }
                this.colorHistory.Clear();
            }

            if (this.colorHistory.Count <= 1)
            {
                if (colorHistory.Count == 1 && nextColor != colorHistory[0])
                {
                    this.colorHistory.Clear();
                }
                this.colorHistory.Add(nextColor);
            }

            // The UI preview always shows the cake that will spawn next, not the one now falling.
            CakeDropUI.Instance.SetNextCakeColor(nextColor);
        }

        /// <summary>
        /// Out-of-range cells read as empty, so callers can probe neighbours at the grid's edges
        /// without their own bounds checks.
        /// </summary>
        public FallingCake GetCakeForPosition(int column, int row)
        {
            if (column >= 0 && column < NumColumns && row >= 0 && row < NumRows)
            {
                return cakePieces[column, row];
            }
            return null;
        }

        public int[] GetGridForPosition(Vector2 pos)
        {
            return new int[] { GetColumnForPosition(pos), GetRowForPosition(pos) };
        }

        public int GetColumnForPosition(Vector2 pos)
        {
            // Converts a local x to a column with a floor. Example: origin 0, size 100: x = 250
            // gives 2.5, which becomes column 2. Negative values return -1 explicitly, because the
            // int cast truncates toward zero and would turn -0.3 into 0. There is no upper bound.
            float scaledPos = (pos.x - gridOrigin.x) / gridSize.x;
            if (scaledPos < 0)
            {
                return -1;
            }
            else
            {
                return (int)scaledPos;
            }
        }

        public int GetRowForPosition(Vector2 pos)
        {
            // Same conversion for rows. FallingCake treats the -1 result as having passed below
            // the bottom row.
            float scaledPos = (pos.y - gridOrigin.y) / gridSize.y;
            if (scaledPos < 0)
            {
                return -1;
            }
            else
            {
                return (int)scaledPos;
            }
        }

        public float GetColumnPosition(int column)
        {
            // Inverse of GetColumnForPosition. A column's position is its lower edge, so a cake
            // sitting exactly there maps back to the same column.
            return gridOrigin.x + column * gridSize.x;
        }

        public Vector2 GetPositionForGrid(int column, int row)
        {
            return new Vector2(gridOrigin.x + column * gridSize.x, gridOrigin.y + row * gridSize.y);
        }

        protected override void OnGameOver()
        {
            // The difference is cast to int before dividing by 60, so only whole minutes count.
            // 150.7 s becomes 150 and then 2 minutes.
            int minutes = (int)(Time.time - startTime) / 60;
            QuestController.Instance.AddProgress(ObjectiveType.CakeDrop_Minutes, Scenes.CakeDrop, minutes);

            // Every coin in the scene has its coroutines stopped and CoinUp(false) called before
            // the base game-over runs.
            CakeDropCoin[] coins = FindObjectsOfType<CakeDropCoin>();
            foreach (CakeDropCoin coin in coins)
            {
                coin.StopAllCoroutines();
                coin.CoinUp(false);
            }

            base.OnGameOver();
        }
    }
}
