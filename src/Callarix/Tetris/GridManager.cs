/*
 * The luggage stack board: a width by height grid of cells, counted from this object's position,
 * each holding the landed square that fills it. A shape fits where every square lies inside the
 * board on an empty cell. A landed shape hands its squares to the block holder; every full row is
 * then removed, the rows above drop by one, and each removed row plays the particles at its height
 * and scores through the controller.
 */
using UnityEngine;

namespace Callarix.Tetris
{
    public class GridManager : MonoBehaviour
    {
        [SerializeField] private int width = 10;
        [SerializeField] private int height = 20;

        private Transform[,] grid;

        private Transform[,] Grid
        {
            get
            {
                if (grid == null)
                    grid = new Transform[width, height];
                return grid;
            }
        }

        /// <summary>
        /// The cell under a world position: the offset from the board's origin, rounded to whole
        /// units, so a square at (3.02, 7.97) above an origin at (0, 0) sits in cell (3, 8).
        /// </summary>
        private void CellOf(Vector3 position, out int x, out int y)
        {
            Vector3 offset = position - transform.position;
            x = Mathf.RoundToInt(offset.x);
            y = Mathf.RoundToInt(offset.y);
        }

        private bool InsideBoard(int x, int y)
        {
            return x >= 0 && x < width && y >= 0 && y < height;
        }

        /// <summary>
        /// True when every square of the shape is inside the board on a cell no landed square
        /// holds. The shape itself is never stored while it moves, so it cannot block itself.
        /// </summary>
        public bool IsValidGridPosition(Transform shape)
        {
            foreach (Transform square in shape)
            {
                CellOf(square.position, out int x, out int y);
                if (!InsideBoard(x, y) || Grid[x, y] != null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Stores each square of a landed shape in its cell and moves it under the block holder,
        /// leaving the shape object empty. Returns the number of full rows this cleared.
        /// </summary>
        public int PlaceShape(Transform shape)
        {
            // Copied first: reparenting changes the child list being walked.
            var squares = new System.Collections.Generic.List<Transform>();
            foreach (Transform square in shape)
                squares.Add(square);

            foreach (Transform square in squares)
            {
                CellOf(square.position, out int x, out int y);
                if (!InsideBoard(x, y))
                    continue;
                // Snapped to the cell so rounding errors from rotations do not add up.
                square.position = transform.position + new Vector3(x, y, square.position.z - transform.position.z);
                square.SetParent(LuggageStackController.Instance.BlockHolder, true);
                Grid[x, y] = square;
            }

            return ClearFullRows();
        }

        /// <summary>
        /// Each full row is removed and scored in turn, bottom first. After a removal the same row
        /// index is checked again, because the row above has dropped into it.
        /// </summary>
        private int ClearFullRows()
        {
            int cleared = 0;
            for (int y = 0; y < height; y++)
            {
                if (!IsRowFull(y))
                    continue;

                DeleteRow(y);
                DropRowsAbove(y);
                LuggageStackController.Instance.PlayParticles(y);
                LuggageStackController.Instance.IncreaseScore();
                cleared++;
                y--;
            }
            return cleared;
        }

        private bool IsRowFull(int y)
        {
            for (int x = 0; x < width; x++)
            {
                if (Grid[x, y] == null)
                    return false;
            }
            return true;
        }

        private void DeleteRow(int y)
        {
            for (int x = 0; x < width; x++)
            {
                Destroy(Grid[x, y].gameObject);
                Grid[x, y] = null;
            }
        }

        private void DropRowsAbove(int row)
        {
            for (int y = row + 1; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (Grid[x, y] == null)
                        continue;
                    Grid[x, y - 1] = Grid[x, y];
                    Grid[x, y] = null;
                    Grid[x, y - 1].position += Vector3.down;
                }
            }
        }

        /// <summary>
        /// Removes every landed square, leaving an empty board for the next round.
        /// </summary>
        public void ClearBoard()
        {
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    if (Grid[x, y] != null)
                        Destroy(Grid[x, y].gameObject);
                    Grid[x, y] = null;
                }
            }
        }
    }
}
