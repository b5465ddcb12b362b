/*
 * Moves the loot up and down with LeanTween, keeping x and z. Its first child is shown when a move
 * starts and hidden when hiding or falling ends.
 */
using System;
using UnityEngine;

namespace Callarix.FashionBoutique
{
	public class ShopkinLoot : MonoBehaviour
	{
		[SerializeField]
		private float TARGET_HEIGHT;
		[SerializeField]
		private float TARGET_ORIGIN;
		[SerializeField]
		private float DROP_HEIGHT;
		[SerializeField]
		private float FALL_TO;

		private GameObject _child;

		void Awake()
		{
			// Requires at least one child, and that first child is the part that gets shown or
			// hidden.
			_child = this.transform.GetChild(0).gameObject;
		}

		/// <summary>
		/// Showing tweens to TARGET_HEIGHT and leaves the child visible. Hiding tweens to
		/// TARGET_ORIGIN and then deactivates the child.
		/// </summary>
		public void ShowHide( bool willShow, float time )
		{
			_child.active = true;

			Vector3 newPos = this.transform.position;
			newPos.y = willShow ? TARGET_HEIGHT : TARGET_ORIGIN;
			
			Action showHideAnonFunction = null;
			
			if( !willShow )
			{
				showHideAnonFunction = SetIsInvisible;
			}
			
			LeanTween.move( this.gameObject, newPos, time).setOnComplete(showHideAnonFunction);
		}

		/// <summary>
		/// Snaps to DROP_HEIGHT, tweens down to FALL_TO, then hides the child.
		/// </summary>
		public void FallFromTop( float time)
		{
			Vector3 newPos = this.transform.position;
			newPos.y = DROP_HEIGHT;
			this.transform.position = newPos;
			
			newPos = this.transform.position;
			newPos.y = FALL_TO;
			_child.active = true;

			LeanTween.move( this.gameObject, newPos, time).setOnComplete(SetIsInvisible);
		}

		public void SetIsInvisible()
		{
			_child.active = false;
		}

		public void ResetPosition()
		{
			Vector3 newPos = this.transform.position;
			newPos.y = TARGET_ORIGIN;
			this.transform.position = newPos;
		}
	}
}
