/*
 * Plays the object's "Interact" animation only when neither the mouse pointer nor any touch is
 * over a UI element in the master EventSystem.
 */
namespace Callarix.Hub
{
	using UnityEngine;
	using UnityEngine.EventSystems;
	
	public class HubInteractableDonatina : HubInteractableObject
	{
		public override void Interact()
		{
			if (ClickThrough())
			{
				return;
			}
			
			animator.SetTrigger("Interact");
		}
		
		private bool ClickThrough()
		{
			EventSystem eventSystem = MasterController.Instance.EventSystem;
			if (eventSystem.IsPointerOverGameObject())
			{
				return true;
			}
			// Checks pointer IDs 0 to 9 as touch fingers; the call above without an argument
			// covers the mouse.
			for (int fingerIndex = 0; fingerIndex < 10; ++fingerIndex)
			{
				if (eventSystem.IsPointerOverGameObject(fingerIndex))
				{
					return true;
				}
			}
			return false;
		}
	}
}
