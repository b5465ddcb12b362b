/*
 * Minigolf HUD reached through a lazily found singleton. It shows shots left and toggles the
 * transition panel.
 */
using TMPro;
using UnityEngine;

namespace Callarix.MiniGolf {
	public class MiniGolfUI : InGameUI {
		private static MiniGolfUI instance;

		[SerializeField]
		private MiniGolfTransitionPanel transitionPanel;

		[SerializeField]
		private TMP_Text shotsLeft_TMP;
		private int shotsLeft;

		/// <summary>
		/// The result is cached after the first FindObjectOfType and stays null if no MiniGolfUI
		/// exists.
		/// </summary>
		public static MiniGolfUI Instance {
			get {
				if(instance == null) {
					instance = FindObjectOfType<MiniGolfUI>();
				}

				return instance;
			}
		}

		public int ShotsLeft {
			get => shotsLeft;
			set {
				shotsLeft = value;
				shotsLeft_TMP.text = shotsLeft.ToString();
			}
		}

		public void ShowTransition() {
			transitionPanel.gameObject.SetActive(true);
		}

		public void HideTranstition() {
			transitionPanel.gameObject.SetActive(false);
		}

		/// <summary>
		/// The ShotsLeft setter already refreshes the label, so the decrement alone updates the
		/// text.
		/// </summary>
		public void HitBall() {
			ShotsLeft--;
			shotsLeft_TMP.text = shotsLeft.ToString();
		}
	}
}
