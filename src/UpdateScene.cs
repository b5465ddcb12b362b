/*
 * Ensures a master controller exists, then returns to the hub once storage permission is held or
 * has already been requested.
 */
using UnityEngine;

public class UpdateScene : MonoBehaviour {
	[SerializeField]
	private GameObject masterControllerPrefab;
	private bool startedLoad;

	private void Awake() {
		// Load the master controller, if we haven't already
		if (FindObjectOfType<MasterController>() == null) {
			// Runs first so the hub call below has a controller to reach.
			Instantiate(masterControllerPrefab);
		}

		// Return to the hub once permission is granted or has been requested
		if (!PermissionManager.HasPermission("WRITE_EXTERNAL_STORAGE")
			&& !PermissionManager.HasRequestedPermission("WRITE_EXTERNAL_STORAGE")) {
		}
		else {
			Singleton<MasterController>.Instance.ReturnToHub();
		}
	}
	
	private void ShowPermissionRequstion() {
	}
}
