/*
 * One tappable lane. While the game runs, a press finds the child note nearest the lane button by
 * local y distance, pulses the button, and reports that note (or null if the lane is empty) with
 * this lane to DancePartyController for grading.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Callarix.DanceParty {
    public class BeatTrack : MonoBehaviour, IPointerDownHandler
    {
        [SerializeField] public int index = 0;
        [SerializeField] public Transform button = null;
        [SerializeField] public Animator buttonAnimator = null;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!DancePartyController.Instance.IsGameRunning)
            {
                return;
            }

            float bestDif = float.MaxValue;
            Beat closest = null;

            Beat[] beats = GetComponentsInChildren<Beat>();
            foreach (Beat beat in beats)
            {
                // Notes are children of the button, so an absolute local y of 0 means the note is
                // exactly on the button.
                float yPos = Mathf.Abs(beat.transform.localPosition.y);
                if (yPos < bestDif)
                {
                    closest = beat;
                    bestDif = yPos;
                }
            }

            buttonAnimator.SetTrigger("Pulse");

            DancePartyController.Instance.OnBeatPressed(closest, this);
        }
    }
}
