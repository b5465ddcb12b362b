/*
 * Shows per-round results as a row of bag counters; the controller reaches it through the static
 * Instance set in Awake.
 */
using UnityEngine;

namespace Callarix.PetkinsPark
{
    public class PetkinsParkUI : InGameUI
    {
        public static PetkinsParkUI Instance;

        [SerializeField]
        private UI_Bag_Counter[] bagCounters;

        private void Awake()
        {
            Instance = this;
        }

        public void SetGuessResult(int bagNum, bool isCorrect)
        {
            // Rounds beyond the number of counters are ignored.
            if (bagNum >= bagCounters.Length)
            {
                return;
            }

            bagCounters[bagNum].MakeGuess(isCorrect);
        }
        public void Restart()
        {
            for (int i = 0; i < bagCounters.Length; i++)
            {
                bagCounters[i].Reset();
            }
        }


    }
}
