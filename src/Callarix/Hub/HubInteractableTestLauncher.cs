/*
 * Loads the named level when this hub object is interacted with, and destroys MasterController's
 * game object.
 */
using UnityEngine;

namespace Callarix.Hub
{
	public class HubInteractableTestLauncher : HubInteractableObject
	{
		[SerializeField]
		private string levelName;
		
		public override void Interact ()
		{
			Debug.Log ("Load: "+ levelName);
			Application.LoadLevel (levelName);
			Destroy (MasterController.Instance.gameObject);
		}
	}
}
