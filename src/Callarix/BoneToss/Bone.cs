/*
 * Reports a thrown bone's first collision to the controller: an Enemy-tagged collider counts as a
 * catch, anything else as a miss.
 */
using Callarix.BoneToss;
using UnityEngine;

namespace Callarix.BoneToss
{
	public class Bone : MonoBehaviour
	{
		private bool hasHitFloor;

		void Start()
		{
			hasHitFloor = false;
		}

		public void OnCollisionEnter(Collision collision)
		{

			if (collision.collider.CompareTag("Enemy") && !hasHitFloor)
			{
				BoneTossController.Instance.BoneCaught(gameObject);
			}
			else if (!hasHitFloor)
			{
				// Set before reporting so later bounces are ignored.
				hasHitFloor = true;
				BoneTossController.Instance.RemoveActiveBone(gameObject, false);
			}

		}
	}


}
