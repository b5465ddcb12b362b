/*
 * Tutorial step that completes when a configured trigger arrives. On Initialise, if a location is
 * set and no game is current, it loads that street, game and cafe in turn, and returns to the hub
 * for Shopville.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TutorialStateWaitForTrigger", menuName = "Callarix/TutorialState/WaitForTrigger", order = 1)]
public class TutorialStateWaitForTrigger : TutorialStateCounter
{
	[SerializeField]
	private TutorialManager.TutorialStateTriggers waitForTrigger;

	[SerializeField]
	private Scenes triggerLocation;

	public override void Initialise()
	{
		base.Initialise();
		if (triggerLocation != 0 && Singleton<MasterController>.Instance.currentGame == 0)
		{
			Singleton<MasterController>.Instance.LoadStreet(triggerLocation);
			Singleton<MasterController>.Instance.LoadGame(triggerLocation);
			Singleton<MasterController>.Instance.LoadCafe(triggerLocation);
			if (triggerLocation == Scenes.Shopville)
			{
				Singleton<MasterController>.Instance.ReturnToHub();
			}
		}
	}

	protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
	{
		// A None trigger counts as OnReturnToStreet when that trigger is awaited and the current
		// game's name contains "Street". A step entered while already on a street therefore
		// completes at once.
		if (trigger == TutorialManager.TutorialStateTriggers.None && waitForTrigger == TutorialManager.TutorialStateTriggers.OnReturnToStreet && Singleton<MasterController>.Instance.currentGame.ToString().Contains("Street"))
		{
			trigger = TutorialManager.TutorialStateTriggers.OnReturnToStreet;
		}
		if (waitForTrigger == trigger)
		{
			Complete();
		}
	}
}
