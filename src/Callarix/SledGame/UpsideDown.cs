/*
 * Sets upsideDown while overlapping a Ground-tagged collider; Sled treats the flag as a crash
 * signal and clears it.
 */
using UnityEngine;

namespace Callarix.SledGame
{
	public class UpsideDown : MonoBehaviour
	{
		public bool upsideDown;

		protected void OnTriggerStay2D (Collider2D col)
		{
			if (col.tag != "Ground")
				return;
			upsideDown = true;
		}

		protected void OnTriggerExit2D (Collider2D col)
		{
			if (col.tag != "Ground")
				return;
			upsideDown = false;
		}
	}
}
