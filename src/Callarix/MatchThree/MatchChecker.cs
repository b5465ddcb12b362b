/*
 * Looks for a move left on the match three board: a swap of two neighbouring pieces that makes a
 * run of MinMatchNum or more of one type, or any swap with a coin, which always clears. The scan
 * works on a copy of the board taken when it starts and reads one row per frame. When it finds a
 * move it shows it as a hint, or plays it at once in bot mode; when the board has no move left it
 * asks the controller to shuffle. Nothing is done if the board changed while the scan ran, since
 * the change starts a new scan of its own.
 */
using System.Collections;
using UnityEngine;

namespace Callarix.MatchThree
{
    public class MatchChecker
    {
        private const int NumColumns = MatchThreeController.NumColumns;
        private const int NumRows = MatchThreeController.NumRows;

        /// <summary>
        /// Scans the board, indexed [column, row] as in MatchThreeController. With showMove false
        /// a found move is left alone and only a dead board is handled.
        /// </summary>
        public IEnumerator CheckForMatches(MatchItem[,] board, bool showMove, bool botMode)
        {
            MatchItem[,] items = (MatchItem[,])board.Clone();

            for (int row = 0; row < NumRows; row++)
            {
                for (int column = 0; column < NumColumns; column++)
                {
                    // Only the neighbours to the right and above are tried, which covers every
                    // pair once.
                    if (IsMove(items, column, row, column + 1, row))
                    {
                        OnMoveFound(items, items[column, row], items[column + 1, row], showMove, botMode);
                        yield break;
                    }
                    if (IsMove(items, column, row, column, row + 1))
                    {
                        OnMoveFound(items, items[column, row], items[column, row + 1], showMove, botMode);
                        yield break;
                    }
                }
                yield return null;
            }

            // No move left: shuffle, but only a full board that still matches the copy, since
            // AnimateShuffle moves every cell and expects none to be empty.
            if (IsUnchanged(items) && IsFull(items))
                MatchThreeController.Instance.AnimateShuffle();
        }

        private void OnMoveFound(MatchItem[,] items, MatchItem item1, MatchItem item2, bool showMove, bool botMode)
        {
            if (!showMove || !IsUnchanged(items))
                return;

            if (botMode)
                MatchThreeController.Instance.SwitchItem(item1, item2);
            else
                MatchThreeController.Instance.TriggerHint(item1, item2);
        }

        /// <summary>
        /// True when swapping the two cells is a real move: both hold a piece and either one is a
        /// coin or the swap puts a run of MinMatchNum through one of the two cells.
        /// </summary>
        private bool IsMove(MatchItem[,] items, int column1, int row1, int column2, int row2)
        {
            if (column2 >= NumColumns || row2 >= NumRows)
                return false;

            MatchItem item1 = items[column1, row1];
            MatchItem item2 = items[column2, row2];
            if (item1 == null || item2 == null)
                return false;
            if (item1.isCoin || item2.isCoin)
                return true;
            if (item1.matchType == item2.matchType)
                return false;

            int[,] types = new int[NumColumns, NumRows];
            for (int column = 0; column < NumColumns; column++)
            {
                for (int row = 0; row < NumRows; row++)
                {
                    // -1 stands for an empty cell; it never joins a run.
                    types[column, row] = items[column, row] == null || items[column, row].isCoin ? -1 : items[column, row].matchType;
                }
            }
            types[column1, row1] = item2.matchType;
            types[column2, row2] = item1.matchType;

            return HasRun(types, column1, row1) || HasRun(types, column2, row2);
        }

        private bool HasRun(int[,] types, int column, int row)
        {
            int type = types[column, row];
            if (type == -1)
                return false;

            return RunLength(types, column, row, 1, 0, type) + RunLength(types, column, row, -1, 0, type) + 1 >= MatchThreeController.MinMatchNum
                || RunLength(types, column, row, 0, 1, type) + RunLength(types, column, row, 0, -1, type) + 1 >= MatchThreeController.MinMatchNum;
        }

        /// <summary>
        /// Counts the cells of the given type next to (column, row) going in one direction, not
        /// counting the cell itself.
        /// </summary>
        private int RunLength(int[,] types, int column, int row, int stepColumn, int stepRow, int type)
        {
            int count = 0;
            column += stepColumn;
            row += stepRow;
            while (column >= 0 && column < NumColumns && row >= 0 && row < NumRows && types[column, row] == type)
            {
                count++;
                column += stepColumn;
                row += stepRow;
            }
            return count;
        }

        /// <summary>
        /// True when every piece of the copy is still in the same cell of the controller's board
        /// (a shuffle replaces that board, so a scan of the old one reads as changed), is not
        /// destroyed and knows its cell.
        /// </summary>
        private bool IsUnchanged(MatchItem[,] items)
        {
            MatchThreeController controller = MatchThreeController.Instance;
            for (int column = 0; column < NumColumns; column++)
            {
                for (int row = 0; row < NumRows; row++)
                {
                    MatchItem item = items[column, row];
                    if (controller.GetItemForPosition(column, row) != item)
                        return false;
                    if (item != null && (item.Destroyed || item.Column != column || item.Row != row))
                        return false;
                }
            }
            return true;
        }

        private bool IsFull(MatchItem[,] items)
        {
            foreach (MatchItem item in items)
            {
                if (item == null)
                    return false;
            }
            return true;
        }
    }
}
