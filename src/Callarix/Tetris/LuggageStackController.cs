/*
 * Runs one round of the luggage stacking game on top of GameController. InitGame fits the camera
 * to the screen aspect and sets the character. StartGame opens both animators and asks the spawn
 * manager for a piece. While the game runs, each frame is forwarded to the current shape's
 * movement controller. Other pieces reach the managers, the current shape and the speed through
 * the static Instance. Each placement raises the score and shortens transitionSpeed. StopGame
 * clears the board, closes the animations and reports score and dropShape to the quest controller
 * before OnGameOver.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class LuggageStackController : GameController
    {
        [SerializeField] private Shape currentShape;
        [SerializeField] private Transform blockHolder;
        [SerializeField] private Animator speechBubbleAnimator;
        [SerializeField] private Animator obralioRendererAnimator;

        [SerializeField] private GameObject planeImage;

        [SerializeField] private ParticleSystem[] particles;

        [SerializeField] private GridManager gridManager;
        [SerializeField] private SpawnManager spawnManager;
        [SerializeField] private InputManager inputManager;
        [SerializeField] private ColorManager colorManager;
        [SerializeField] private AudioManager audioManager;

        private int dropShape;

        [SerializeField]private int scoreIncrease = 5;

        [SerializeField] private float transitionSpeed = 0.8f;
        [SerializeField] private float transitionSpeedChange = 0.05f;
        [SerializeField] private float transitionSpeedMax = 0.2f;

        [SerializeField] private float minCameraSize = 5.15f;
        [SerializeField] private float maxCameraSize = 8f;


        /// <summary>
        /// Casts the shared GameController singleton, so it yields null whenever that singleton is
        /// a different controller type.
        /// </summary>
        public static LuggageStackController Instance
        {
            get { return Singleton<GameController>.Instance as LuggageStackController; }
        }

        public float TransitionSpeed
        {
            get { return transitionSpeed; }
        }

        public Shape CurrentShape
        {
            get => currentShape;
            set => currentShape = value;
        }

        public Transform BlockHolder
        {
            get => blockHolder;
            set => blockHolder = value;
        }

        public GridManager GridManager
        {
            get => gridManager;
            set => gridManager = value;
        }

        public SpawnManager SpawnManager
        {
            get => spawnManager;
            set => spawnManager = value;
        }

        public InputManager InputManager
        {
            get => inputManager;
            set => inputManager = value;
        }

        public ColorManager ColorManager
        {
            get => colorManager;
            set => colorManager = value;
        }

        public AudioManager AudioManager
        {
            get => audioManager;
            set => audioManager = value;
        }

        /// <summary>
        /// Nothing in this class changes dropShape; StopGame reports whatever value it holds as
        /// quick-placement quest progress.
        /// </summary>
        public int DropShape
        {
            get => dropShape;
            set => dropShape = value;
        }

        protected override void InitGame()
        {
            base.InitGame();
            AdjustZoom();
            inGameCharacter = ShopkinRendererController.RendererCharacter.JessJet;
            ShopkinRendererController.Instance.SetCharacter(inGameCharacter);
        }

        protected override void StartGame()
        {
            base.StartGame();
            speechBubbleAnimator.SetTrigger("OpenMe");
            obralioRendererAnimator.SetTrigger("OpenMe");
            SpawnManager.Spawn();
        }

        protected override void Update()
        {
            base.Update();

            if (!IsGameRunning)
                return;
            

            // With no shape set, the running frame does nothing beyond the base update.
            if (currentShape != null)
                currentShape.movementController.ShapeUpdate();
        }

        public override void StopGame()
        {
            base.StopGame();
            // The board is cleared before the quest report and OnGameOver, so both run with an
            // empty grid.
            gridManager.ClearBoard();
            speechBubbleAnimator.SetTrigger("CloseMe");
            obralioRendererAnimator.SetTrigger("CloseMe");
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.LuggageStack_ScorePointsSingle,
                score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.LuggageStack_ScorePointsCumulative, score);
            Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.LuggageStack_QuickPlacement, dropShape);
            OnGameOver();
        }

        /// <summary>
        /// Every particle system is moved to rowHeight as its local y, keeping x and z, so the
        /// effect lines up with the given row.
        /// </summary>
        public void PlayParticles(int rowHeight)
        {
            foreach (var particle in particles)
            {
                // set y position
                particle.transform.localPosition = new Vector3(particle.transform.localPosition.x, rowHeight,
                    particle.transform.localPosition.z);

                // Stopping first restarts an effect that is still playing instead of letting it
                // continue.
                particle.Stop();
                particle.Play();
            }
        }

        public void IncreaseScore()
        {
            score += scoreIncrease;
            SetScore(score);

            // transitionSpeed only falls here and transitionSpeedMax is its floor: with the
            // defaults, 0.8 drops by 0.05 per placement, reaches 0.2 after 12 placements and stays
            // there.
            transitionSpeed = Mathf.Clamp(transitionSpeed - transitionSpeedChange, transitionSpeedMax, 100f);

            // Random.Range with ints excludes the upper bound, giving 0 to 99, so coinSpawnChance
            // acts as a percentage; a coin also needs CoinSpawnAllowed.
            if (Random.Range(0, 100) < coinSpawnChance && CoinSpawnAllowed)
            {
                coinPrefab.SetActive(true);
                coinsSpawned++;
            }


            // Range(0, 2) returns 0 or 1, so each celebration is picked with even odds.
            if (Random.Range(0, 2) == 0)
                ShopkinRendererController.Instance.PlayCelebration();
            else
                ShopkinRendererController.Instance.PlayShortCelebration();
        }

        public int Score => score;

        private void AdjustZoom()
        {
            Camera cam = Camera.main;
            float aspect = cam.aspect;

            // t = 3 - 1.5 * aspect: aspect 2 gives t 0 and size 5.15, aspect 4/3 gives t 1 and
            // size 8, and aspect 1.5 gives t 0.75 and size about 7.24. Lerp clamps t to 0..1, so
            // screens wider than 2 stay at the minimum size and screens narrower than 4/3 stay at
            // the maximum.
            float t = (-1.5f * aspect + 3f);

            cam.orthographicSize = Mathf.Lerp(minCameraSize, maxCameraSize, t);

            // The plane image shows only at 4:3 or narrower, the same range where the zoom sits at
            // maxCameraSize.
            planeImage.SetActive(aspect <= 4f / 3f);
        }
    }
}
