/*
 * Fills the trophy tab with one TrophyCell per trophy. The first cell found under the panel serves
 * as a template and is cloned under the same parent until there are TrophyCount cells. Each time
 * the panel is shown, every cell is bound to the slot with the same index from TrophyController,
 * which also redraws it.
 */
using TorvaRa;
using Callarix;
using UnityEngine;

public class TrophySubPanel : TabSubPanel {
        private TrophyCell[] trophyCells;

        protected override void Initialize () {
            // Any early return below leaves initialized false, so the next OnShow tries again.
            if (initialized) {
                return;
            }

        if(TrophyController.Instance == null)
        {
            MKLog.Log("Trophy Controller is null");
            return;
        }

            int trophyCount = TrophyController.Instance.TrophyCount;

            TrophyCell firstCell = GetComponentInChildren<TrophyCell>(true);
        if (firstCell == null)
        {
            MKLog.Log("Cell null");
            return;
        }
            Transform cellParent = firstCell.transform.parent;
        if (cellParent == null)
        {
            MKLog.Log("cell parent null");
            return;
        }

            // Allocated before the zero check, so with no trophies OnShow finds an empty array and
            // binds nothing.
            trophyCells = new TrophyCell[trophyCount];
        if (trophyCount == 0)
        {
            MKLog.Log("tropy count 0");
            return;
        }

            trophyCells[0] = firstCell;

            // The initial cell is used as a model to build the rest of the cells
            for (int i = 1; i < trophyCount; i++) {
                // Passing false keeps the template's local layout under the shared parent.
                trophyCells[i] = Instantiate(firstCell, cellParent.transform, false);
            }

            initialized = true;
        }

        protected override void OnShow () {
            if (initialized == false) {
                Initialize();
            }

        if (trophyCells == null)
        {
            MKLog.Log("TrophyCells == null");
            return;
        }

        if (trophyCells != null) {
            for (int i = 0; i < trophyCells.Length; i++) {
                trophyCells[i].Initialize(TrophyController.Instance.GetTrophySlot(i));
                }
            }

        }
    }
