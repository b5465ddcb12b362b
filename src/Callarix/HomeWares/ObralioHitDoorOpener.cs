/*
 * Opens the assigned door whenever any collider enters this object's trigger.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
	public class ObralioHitDoorOpener : MonoBehaviour
	{
		[SerializeField]
		private Door door;

		private void OnTriggerEnter(Collider collision)
		{
			door.Open();
		}
	}
}
