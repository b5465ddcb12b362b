/*
 * Represents one street's building on the overworld: tapping it spawns a touch marker, then either
 * loads the street or pans the camera there. It fills its child quest holders from the active
 * quest slots for its street on Start, and again whenever the quest controller raises
 * OnReloadSlots. It subscribes to that event in Awake and unsubscribes in OnDestroy. Camera
 * distance drives a pop-up animation with a hysteresis band.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Callarix.Hub
{
	public class HubInteractableOverworld : HubInteractableObject
	{
		[SerializeField]
		private Scenes street;

		[SerializeField]
		private GameObject hubTouchIndicatorPrefab;

		private QuestHolderOverworld[] questHolders;

		private Animator popUpAnimators;

		[SerializeField]
		[Header("PopUp Controlling")]
		private float popUpRange = 10f;

		[SerializeField]
		private float deadZoneBoundary = 2f;

		public Scenes Street
		{
			get
			{
				return street;
			}
		}

		public override void Interact()
		{
			ShowInteractEffect();
			// When panning is locked and the UI lock doesn't block this object, the street loads
			// straight away; otherwise the camera pans there first.
			if (Singleton<OverworldCameraRayCaster>.Instance.IsPanningLocked && !Singleton<MasterController>.Instance.IsUILocked(base.gameObject))
			{
				Singleton<MasterController>.Instance.LoadStreet(street);
				return;
			}
			Singleton<OverworldCameraRayCaster>.Instance.PanToStreetAndOpen(street, null);
		}

		public void ShowInteractEffect()
		{
			// The touch point is projected 3 units in front of the main camera.
			Vector3 position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3f));
			GameObject indicator = UnityEngine.Object.Instantiate(hubTouchIndicatorPrefab, position, Quaternion.Euler(new Vector3(90f, 180f, 0f)));
			indicator.transform.localScale = new Vector3(11f, 11f, 11f);
		}

		private void Awake()
		{
			popUpAnimators = GetComponentInParent<Animator>();
			questHolders = GetComponentsInChildren<QuestHolderOverworld>();
			QuestController instance = Singleton<QuestController>.Instance;
			instance.OnReloadSlots = (Action)Delegate.Combine(instance.OnReloadSlots, new Action(InitialiseSlots));
		}

		protected virtual void Start()
		{
			InitialiseSlots();
		}

		protected virtual void InitialiseSlots()
		{
			QuestSlot[] activeQuestSlotsByStreet = Singleton<QuestController>.Instance.GetActiveQuestSlotsByStreet(Street);
			for (int i = 0; i < questHolders.Length; i++)
			{
				// Holders beyond the number of active slots are initialised with null; the holder
				// for an Event quest is handed to the EventController.
				if (i < activeQuestSlotsByStreet.Length)
				{
					questHolders[i].Initialise(activeQuestSlotsByStreet[i]);
					if (activeQuestSlotsByStreet[i].Quest.ObjectiveCategory == ObjectiveCategory.Event)
					{
						Singleton<EventController>.Instance.EventQuestHolder = questHolders[i];
					}
				}
				else
				{
					questHolders[i].Initialise((QuestSlot)null);
				}
			}
		}

		public void PopUp(bool onScreen)
		{
			popUpAnimators.SetBool("PopUp", onScreen);
		}

		public void SetCameraLocation(Vector3 position)
		{
			float distance = Vector3.Distance(base.transform.position, position);
			// Between popUpRange and popUpRange + deadZoneBoundary (10 to 12 by default) nothing
			// changes, so the pop-up doesn't flicker near the edge.
			if (distance <= popUpRange)
			{
				PopUp(true);
			}
			else if (distance >= popUpRange + deadZoneBoundary)
			{
				PopUp(false);
			}
		}

		private void OnDestroy()
		{
			if (Singleton<QuestController>.Instance != null && Singleton<QuestController>.Instance.OnReloadSlots != null)
			{
				QuestController instance = Singleton<QuestController>.Instance;
				// A new delegate for the same method removes the earlier subscription, because
				// delegate equality compares target and method.
				instance.OnReloadSlots = (Action)Delegate.Remove(instance.OnReloadSlots, new Action(InitialiseSlots));
			}
		}
	}
}
