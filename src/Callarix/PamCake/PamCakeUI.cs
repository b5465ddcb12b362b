/*
 * Shows the life icons for the pancake round. The instance is set in Awake or found on first
 * access and cleared on destroy. Hide resets the icons to three lives and shrinks them to nothing,
 * Appear pops them back in with staggered iTween scale tweens, and SetLives sets each icon's Alive
 * flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Callarix.PamCake
{
    public class PamCakeUI : InGameUI
    {
        private static PamCakeUI instance;
        public static PamCakeUI Instance
        {
            get
            {
                if (instance == null) { instance = FindObjectOfType<PamCakeUI>(); }
                return instance;
            }
        }

		[SerializeField] private Animator[] lives;

        // Unity methods
        private void OnDestroy()
        {
            instance = null;
        }
        void Awake()
		{
            instance = this;

            Hide();
		}

		public void Hide()
		{
			SetLives(3);

			foreach (var l in lives)
				l.transform.localScale = Vector3.zero;
		}

		public void Appear()
		{
			var tweenHash = new Hashtable();
			tweenHash["easetype"] = "easeOutBack";
			tweenHash["time"] = 0.2f;
			tweenHash["scale"] = Vector3.one;
			tweenHash["delay"] = 0;

			float delay = 0;
			foreach (var l in lives)
			{
				l.transform.localScale = Vector3.zero;
				iTween.ScaleTo(l.gameObject, tweenHash);

				tweenHash["delay"] = delay;
				delay += 0.05f;
			}
		}

		public void SetLives(int livesLeft)
		{
			for (var i = 0; i < lives.Length; i++)
			{
				// Icons below livesLeft stay alive, so with 2 lives icons 0 and 1 are alive and
				// the third is not.
				lives[i].SetBool("Alive", i < livesLeft);
			}
		}
	}
}
