/*
 * Moves one falling luggage piece. The controller calls ShapeUpdate every running frame: the
 * piece takes the input manager's command (step left or right, turn, step down, drop to the
 * bottom), and falls one cell each time TransitionSpeed seconds pass. A move onto a blocked or
 * outside cell is undone. When the piece cannot fall further it lands: the grid takes its squares
 * and clears full rows, and the spawn manager brings the next piece.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class ShapeMovementController : MonoBehaviour
    {
        private Shape shape;
        private float fallTimer;
        private bool landed;

        void Awake()
        {
            shape = GetComponent<Shape>();
        }

        public void ShapeUpdate()
        {
            // A piece with no squares left has nothing to move or land.
            if (landed || transform.childCount == 0)
                return;

            LuggageStackController game = LuggageStackController.Instance;

            switch (game.InputManager.ReadCommand())
            {
                case InputManager.ShapeCommand.Left:
                    TryMove(Vector3.left);
                    break;
                case InputManager.ShapeCommand.Right:
                    TryMove(Vector3.right);
                    break;
                case InputManager.ShapeCommand.Rotate:
                    TryRotate();
                    break;
                case InputManager.ShapeCommand.Down:
                    fallTimer = 0f;
                    Fall();
                    return;
                case InputManager.ShapeCommand.Drop:
                    Drop();
                    return;
            }

            // The fall interval shrinks as rows are cleared (0.8 s down to 0.2 s by default).
            fallTimer += Time.deltaTime;
            if (fallTimer >= game.TransitionSpeed)
            {
                fallTimer = 0f;
                Fall();
            }
        }

        private bool IsValid()
        {
            return LuggageStackController.Instance.GridManager.IsValidGridPosition(transform);
        }

        private void TryMove(Vector3 step)
        {
            transform.position += step;
            if (IsValid())
                PlaySound(a => a.PlayMove());
            else
                transform.position -= step;
        }

        /// <summary>
        /// Turns a quarter clockwise about the piece's pivot. The square piece looks the same at
        /// every turn, so it is left as it is.
        /// </summary>
        private void TryRotate()
        {
            if (shape != null && shape.type == ShapeType.O)
                return;

            transform.Rotate(0f, 0f, -90f);
            if (IsValid())
                PlaySound(a => a.PlayRotate());
            else
                transform.Rotate(0f, 0f, 90f);
        }

        private void Fall()
        {
            transform.position += Vector3.down;
            if (IsValid())
                return;

            transform.position -= Vector3.down;
            Land();
        }

        /// <summary>
        /// A drop moves the piece straight to the lowest free spot and lands it at once; each one
        /// counts as a quick placement.
        /// </summary>
        private void Drop()
        {
            do
            {
                transform.position += Vector3.down;
            } while (IsValid());
            transform.position -= Vector3.down;

            LuggageStackController.Instance.DropShape++;
            Land();
        }

        private void Land()
        {
            LuggageStackController game = LuggageStackController.Instance;
            landed = true;
            PlaySound(a => a.PlayLand());

            int rows = game.GridManager.PlaceShape(transform);
            if (rows > 0)
                PlaySound(a => a.PlayClearRow());
            // Two or more rows at once count as a multi clear.
            if (rows > 1)
                Singleton<QuestController>.Instance.AddProgressCurrentGame(ObjectiveType.LuggageStack_MultiClear, 1);

            // The squares now belong to the block holder; the empty piece is no longer needed.
            game.CurrentShape = null;
            Destroy(gameObject);

            if (game.IsGameRunning)
                game.SpawnManager.Spawn();
        }

        private void PlaySound(System.Action<AudioManager> play)
        {
            AudioManager audio = LuggageStackController.Instance.AudioManager;
            if (audio != null)
                play(audio);
        }
    }
}
