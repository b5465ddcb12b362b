/*
 * Tracks whether this trigger overlaps a Ground-tagged collider and forwards each stay and exit to
 * the sled's ground checks. While the overlap lasts, stay events repeat every physics step.
 */
using UnityEngine;

namespace Callarix.SledGame
{
	public class IsGroundedTrigger : MonoBehaviour
	{
		[SerializeField] protected bool isGrounded;
		public bool IsGrounded {
			get { return isGrounded; }
		}
		
		protected string groundTag = "Ground";
		
		[SerializeField] private Sled sled;
		
		
		public void ResetTrigger()
		{
			isGrounded = false;
		}
		
		
		protected void OnTriggerStay2D (Collider2D other)
		{
			if (other.CompareTag(groundTag))
			{
				isGrounded = true;
				sled.TriggerStay2DGroundCheck();
			}
		}
		
		protected void OnTriggerExit2D (Collider2D other)
		{
			if (other.CompareTag(groundTag))
			{
				isGrounded = false;
				sled.TriggerExit2DGroundCheck();
			}
		}
	}
}
