/*
 * Base component for a tutorial step. Serialized flags describe the step, and
 * AllowInteractionWithObject decides whether the player may touch a given object. Touch is refused
 * while tweeningCamera is true. That flag starts true and only ShowDialog clears it. After that,
 * an empty allow list permits everything, and a non-empty list permits only objects whose names
 * match an entry. Subclasses override the virtual lifecycle methods and the RunState and
 * DialogueClosed hooks, and they may fill the allow list at runtime.
 */
using TorvaRa;
using Callarix;
using UnityEngine;

public class TutorialState : MonoBehaviour
{
	public bool isDialogueState;
	public bool lockScroll;
	public bool lockUI;
	public bool panToGame;
	public bool panFromFarRight;
	[SerializeField]
	protected bool launchNextStateInstantlyOnComplete;
	[SerializeField]
	protected bool hidesDialogueOnComplete;
	[SerializeField]
	private string analyticsName;
	public bool isReturningUserFTUState;
	public bool completeStateOnHubNextReturn;
	public bool completeStateOnBlindBagOpen;
	public bool completeStateOnGiftingComplete;
	public bool completeStateCollectionScreenClose;
	public bool showCollectionScreenOnShopkinUnlock;
	public bool iosOnlyState;
	public GameObject[] allowableInteractableObjects;
	protected Scenes targetGame;
	private bool hasCompletedGameBeforeHubReturn;
	/// <summary>
	/// Starts true, so every interaction is blocked until ShowDialog runs.
	/// </summary>
	private bool tweeningCamera = true;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void RunState()
	{

	}

	public virtual void DialogueClosed()
	{

	}

	private void ShowDialog()
	{
		tweeningCamera = false;
	}

	private GameObject GetCamFollowObject()
	{
		return GameObject.Find("CamFollowObject");
	}

	public bool AllowInteractionWithObject(GameObject targetObject)
	{
		if (tweeningCamera)
			return false;

		if (allowableInteractableObjects == null || allowableInteractableObjects.Length == 0)
			return true;

		foreach (GameObject go in allowableInteractableObjects)
		{
			// Matches by name rather than by reference, so any object with the same name also
			// passes. Null entries are skipped.
			if (go != null && go.name == targetObject.name)
				return true;
		}

		return false;
	}

	public void GameCompleteBeforeHubReturn()
	{
		// Nothing in this class sets the flag back to false.
		hasCompletedGameBeforeHubReturn = true;
	}

	public bool GetHasCompletedGameBeforeHubReturn()
	{
		return hasCompletedGameBeforeHubReturn;
	}

	public void OnCompleteAnalytics()
	{
		if (analyticsName != null && analyticsName != string.Empty)
		{
		}
	}

	public bool GetTweeningCamera()
	{
		return this.tweeningCamera;
	}
}
