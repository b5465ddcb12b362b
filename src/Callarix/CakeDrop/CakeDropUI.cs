/*
 * Shows the cake-drop game's next-cake preview and opens the tray and speech-bubble animations.
 * Awake registers the instance, the getter falls back to a scene search if it is read first, and
 * OnDestroy clears it.
 */
using Callarix;
using UnityEngine;

namespace Callarix.CakeDrop
{
    public class CakeDropUI : InGameUI
    {
        [SerializeField] private Animator trayAnimator;
        [SerializeField] private Animator nextCakeBubble;
        [SerializeField] protected GameObject[] uiCakes;

        private static CakeDropUI instance;
        public static CakeDropUI Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<CakeDropUI>();
                }
                return instance;
            }
        }


        private void OnDestroy()
        {
            instance = null;
        }

        private void Awake()
        {
            instance = this;
        }

        public void SetNextCakeColor(CakeDropController.CakeColors nextColor)
        {
            // uiCakes is indexed by CakeColors value. Only the matching entry stays active and
            // gets the wobble trigger. A value past the array's end hides them all.
            for (int i = 0; i < uiCakes.Length; i++)
            {
                uiCakes[i].SetActive(i == (int)nextColor);
                if (i == (int)nextColor)
                {
                    uiCakes[i].GetComponent<Animator>().SetTrigger("wobble");
                }
            }
        }

        public void ShowTrayAndSpeechBubble()
        {
            trayAnimator.SetTrigger("OpenMe");
            nextCakeBubble.SetTrigger("OpenMe");
        }

        public void HideTrayAndSpeechBubble()
        {
            
        }
    }
}
