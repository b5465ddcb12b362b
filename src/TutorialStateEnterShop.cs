/*
 * A tutorial step that lets the player touch only the hub building whose Game equals targetGame.
 * While the allow list is empty or holds a single null entry, each Update searches every
 * HubInteractableBuilding for that match and makes it the sole allowed object. Once the building
 * is found, SquashObject is called on it every frame.
 */
using TorvaRa;
using Callarix;
using Callarix.Hub;
using UnityEngine;

public class TutorialStateEnterShop : TutorialState
{
	private Transform streetTransform;
	HubInteractableBuilding tutorialBuilding;

	public override void RunState()
	{
		base.RunState();

	}

	protected override void Update()
	{
		// Searching again while the list is empty or null-only covers a building that has not been
		// found yet or was destroyed.
		if (allowableInteractableObjects.Length == 0 ||
			(allowableInteractableObjects.Length == 1 && allowableInteractableObjects[0] == null))
			GetAllowedObject();

		if (tutorialBuilding != null)
			tutorialBuilding.SquashObject();
	}

	private void GetAllowedObject()
	{
		foreach (HubInteractableBuilding building in FindObjectsOfType<HubInteractableBuilding>())
		{
			if (building.Game == targetGame)
			{
				tutorialBuilding = building;
				allowableInteractableObjects = new GameObject[1];
				allowableInteractableObjects[0] = tutorialBuilding.gameObject;

				// Stops at the first match, so only one building is ever allowed.
				break;
			}
		}
	}
}
