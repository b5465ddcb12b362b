/*
 * Decides which doors open each turn and whether each holds a good or a bad character. Awake fills
 * three fixed sequences of nine turn setups and picks one at random for this grid's lifetime. Each
 * NextTurn hides the previous turn's characters, reads the next setup and opens that many randomly
 * chosen closed cells, marking the first goodCells of them good and the rest bad. EndTurn closes
 * every open cell and starts its short tap window.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Callarix.TrickOrTreatController
{
    public class TrickOrTreatGrid : MonoBehaviour
    {
    	[SerializeField]
    	TrickOrTreatGridCell[] gridArr;
        int currentTurn = 1;
        
        private float minSpawn = 25f;
        private float max = 22;
        private float min = 19;
        private float maxLeft;

        private float goodChance = 0f;

        //Random Probability of open number
        private List<cellChance> setup_2 = new List<cellChance>();
        private List<cellChance> setup_3 = new List<cellChance>();
        private List<cellChance> setup_4 = new List<cellChance>();
        int index;

        List<cellChance> thisRound;

        /// <summary>
        /// Each entry is (cellsToOpen, goodCells): (6,4) opens six doors, four good and two bad. No
        /// entry opens more than seven, which matches the seven character flags each opened cell
        /// claims from.
        /// </summary>
        void populateLists(){
            setup_2.Add(new cellChance(6,4));
            setup_2.Add(new cellChance(7,4));
            setup_2.Add(new cellChance(4,2));
            setup_2.Add(new cellChance(3,2));
            setup_2.Add(new cellChance(4,1));
            setup_2.Add(new cellChance(5,3));
            setup_2.Add(new cellChance(1,1));
            setup_2.Add(new cellChance(6,2));
            setup_2.Add(new cellChance(2,1));

            setup_3.Add(new cellChance(5,3));
            setup_3.Add(new cellChance(7,6));
            setup_3.Add(new cellChance(4,1));
            setup_3.Add(new cellChance(6,2));
            setup_3.Add(new cellChance(1,1));
            setup_3.Add(new cellChance(3,2));
            setup_3.Add(new cellChance(6,4));
            setup_3.Add(new cellChance(4,2));
            setup_3.Add(new cellChance(2,0));

            setup_4.Add(new cellChance(5,3));
            setup_4.Add(new cellChance(4,1));
            setup_4.Add(new cellChance(1,1));
            setup_4.Add(new cellChance(2,2));
            setup_4.Add(new cellChance(7,6));
            setup_4.Add(new cellChance(3,2));
            setup_4.Add(new cellChance(6,2));
            setup_4.Add(new cellChance(6,4));
            setup_4.Add(new cellChance(4,2));
        }


        void Awake()
        {
			
            populateLists();
            maxLeft = max;
            // Range with int arguments excludes the upper bound, so the result is 1, 2 or 3 and
            // one case always matches.
            switch (UnityEngine.Random.Range(1, 4))
            {
                case 1: thisRound = setup_2; Debug.LogError("SETUP_1"); break;
                case 2: thisRound = setup_3; Debug.LogError("SETUP_2"); break;
                case 3: thisRound = setup_4; Debug.LogError("SETUP_3"); break;
            }
        }

        public void NextTurn()
        {
            // Start Of The Round
            foreach (TrickOrTreatGridCell trickCell in gridArr) {
                // Each cell's tap window restarts at 0.75 s, but it only counts down once EndTurn
                // starts it.
                trickCell.clickableTime = 0.75f;
                // GoodRand and BadRand still point at last turn's characters, so those are hidden
                // before new picks overwrite the indices.
                trickCell.GoodCallarix[trickCell.GoodRand].gameObject.SetActive(false);
                trickCell.BadCallarix[trickCell.BadRand].gameObject.SetActive(false);
            }
            // index advances one entry per turn and is never wrapped, so a sequence covers nine
            // turns.
            cellChance ThisTurn = thisRound[index];
            index++;
            int countOnCell = 0;
            // The loop only ends once enough closed cells are found, so gridArr must have at least
            // cellsToOpen closed cells here. Picking a cell that is already open just retries.
            while (countOnCell != ThisTurn.cellsToOpen)
            {
                int randPick = UnityEngine.Random.Range(0, gridArr.Length);
                if (!gridArr[randPick].IsOpen)
                {
                    gridArr[randPick].IsOpen = true;
                    // The first goodCells successful picks become good and the rest bad. Setting
                    // CellType also makes the cell choose and show its character.
                    if (countOnCell < ThisTurn.goodCells)
                    {
                        gridArr[randPick].CellType = GridCellType.Good;
                    }
                    else
                    {
                        gridArr[randPick].CellType = GridCellType.Bad;
                    }
                    countOnCell++;
                }




                foreach (TrickOrTreatGridCell gridCellScript in gridArr)
                {
                    if (gridCellScript.IsOpen == true)
                    {
                        gridCellScript.Open();
                    }
                }

            }
        }

        public void EndTurn()
        {


            foreach (TrickOrTreatGridCell gridCellScript in gridArr)
            {
                if (gridCellScript.IsOpen == true)
                {
                    // Starting the count here gives the player clickableTime seconds after the
                    // doors begin closing. isClosing stops a later tap from triggering Close a
                    // second time.
                    gridCellScript.startClickCount = true;
                    gridCellScript.isClosing = true;
                    gridCellScript.Close();
                }
            }
        }

        public class cellChance
        {
            public int cellsToOpen;
            public int goodCells;
            public bool used = false;

            public cellChance(int cellsToOpen, int goodCells)
            {
                this.cellsToOpen = cellsToOpen;
                this.goodCells = goodCells;
            }
        }
    }
}
