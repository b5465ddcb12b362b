/*
 * Tutorial state for an overworld street tap. When run with no trigger, it restricts UI input to
 * that street's building, applies the panning setting and completes. Every run that gets past the
 * street check shows the tutorial hand.
 */
using Callarix.Hub;
using UnityEngine;

[CreateAssetMenu(fileName="TutorialStateWaitForStreetClickOnOverworld",menuName="Callarix/TutorialState/WaitForStreetClickOnOverworld",order=1)]
public class TutorialStateWaitForStreetClickOnOverworld : TutorialStateBase
{
	[SerializeField]
	private Scenes street;

	protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
	{
		// A value that isn't a street only logs and leaves the state running.
		if (!StoreSettingsController.IsStreet(street))
		{
			Debug.Log("Overworld Location not set");
			return;
		}
		if (trigger == TutorialManager.TutorialStateTriggers.None)
		{
			HubInteractableOverworld locationForStreet = OverworldHubController.Instance.GetLocationForStreet(street);
			Singleton<MasterController>.Instance.LockUI(locationForStreet.gameObject);
			Singleton<OverworldCameraRayCaster>.Instance.DisableCameraPanning(disablePanning);
			Complete();
		}
		Singleton<TutorialManager>.Instance.GetTutorialHandHub.Show(Vector3.zero, null, string.Empty);
	}
}
