/*
 * Two luggage-stacking pieces. A belt scrolls its texture sideways without end. A falling shape
 * ends the game if it spawns on an invalid grid spot, and it can tint all of its squares in one
 * theme color.
 */
using UnityEngine;
using System.Linq;

namespace Callarix.Tetris
{
    public class ConveyorBelt : MonoBehaviour
    {

        #region Public Properties

        public Renderer rend;
        public float scrollSpeed = 0.5f;
        #endregion
        // Use this for initialization
        void Start()
        {
            // Replaces any renderer set in the inspector with this object's own.
            rend = GetComponent<Renderer>();
        }

        // Update is called once per frame
        void Update()
        {
            // Runs regardless of game state, so the belt always moves. The offset grows with total
            // time: 0.5 per second at the default speed.
            float offset = Time.time * scrollSpeed;

            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
    }

    #region Shape
    public class Shape : MonoBehaviour
    {
        #region Public vars
        [HideInInspector]
        public ShapeType type;
        [HideInInspector]
        public ShapeMovementController movementController;
        #endregion

        // Awakens this instance.
        void Awake()
        {
            movementController = GetComponent<ShapeMovementController>();
        }

        /// <summary>
        /// The spawn check runs once, in Start, so a shape is tested only where it first appears.
        /// </summary>
        void Start()
        {
            // Default position not valid? You're here is too heigh, GAME OVER!
            if (!LuggageStackController.Instance.GridManager.IsValidGridPosition(transform))
            {
                LuggageStackController.Instance.StopGame();
                Destroy(gameObject);
            }
        }
        #region Private funcs

        // Assigns a random color to all squares in this shap.e
        private void AssignRandomColor()
        {

            // Get a random color from our themes
            Color randomColor = LuggageStackController.Instance.ColorManager.TurnRandomColorFromTheme();

            // Copy the list of sqares so we are not modifying the transform on accident
            SpriteRenderer[] rends = GetComponentsInChildren<SpriteRenderer>().ToList().ToArray();

            // Every child square gets the same color, so the shape reads as one piece.
            foreach (SpriteRenderer r in rends)
            {
                r.color = randomColor;
            }
        }
        #endregion


    }
    #endregion
}
