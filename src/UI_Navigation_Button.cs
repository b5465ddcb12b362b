/*
 * Makes a UI button that, after a completed press, plays its click animation and sound, waits for
 * the animation, then enables and disables the configured objects and runs its click actions.
 * Awake wires pointer down, exit and click to EventTrigger entries. pressed tracks a press in
 * progress, and beingClicked blocks input while navigation runs. beingClicked is also set on the
 * buttons in buttonsToLock, so they ignore presses meanwhile.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using TorvaRa;

[RequireComponent(typeof(EventTrigger), typeof(Touchable))]
public class UI_Navigation_Button : MonoBehaviour{
	public bool debugText;

	[Header("Navigation")]
	[SerializeField]
	private GameObject[] scenesToDisable;
	[SerializeField]
	private GameObject[] scenesToEnable;
	[SerializeField]
	private UI_Navigation_Button[] buttonsToLock;
	[SerializeField]
	private bool interactable = true;
	[SerializeField]
	private bool waitForClickButtonTriggerToClear = true;
	[SerializeField]
	private bool closeOnClick = false;
	[SerializeField]
	private bool disableOnClick = false;


	/// <summary>
	/// Setting this while a press is held fires the ClickButton trigger, whatever the new value is.
	/// </summary>
	public bool Interactable {
		get{ return interactable; }
		set { 
			interactable = value; 
			if (pressed && buttonAnimator != null) {
				buttonAnimator.SetTrigger ("ClickButton");
			}
		}
	}

	[Header("Animation")]
	[SerializeField]
	private Animator buttonAnimator;
	[SerializeField]
	private AnimationClip buttonAnimation;
	[SerializeField]
	private float animationTime = 0f;

	/// <summary>
	/// Editor menu helper that copies the clip length into animationTime.
	/// </summary>
	[ContextMenu ("Update Animation Time")]
	protected void UpdateAnimTime() {
		if (buttonAnimation != null) {
			animationTime = buttonAnimation.length;
		}
	}

	[Header("Audio")]
	[SerializeField]
	private AudioClip clickSound;

	[Header("OnClickActions")]
	[SerializeField]
	private EventTrigger.TriggerEvent onClickActions;

	/// <summary>
	/// pressed spans pointer down to click or exit; beingClicked spans the Navigate coroutine and
	/// any lock set by another button.
	/// </summary>
	private bool pressed;
	private bool beingClicked;

	protected void Awake () {
		if (buttonAnimator == null) {
			buttonAnimator = GetComponent<Animator> ();
		}

		ConfigureListener ();
	}

	protected void OnEnable () {
		if (debugText) {
			Debug.Log ("OnEnable: " + name);
		}

		// Deactivating an object stops its coroutines, so this reset keeps a button that was
		// switched off during Navigate usable when it is shown again.
		beingClicked = false;
	}

	protected void OnDisable () {
		if (debugText) {
			Debug.Log ("OnDisable: " + name);
		}
	}

	/// <summary>
	/// Adds new entries every time it runs; Awake calls it once per button.
	/// </summary>
	protected void ConfigureListener() {
		EventTrigger trigger = GetComponent<EventTrigger> ();
		EventTrigger.Entry entry = new EventTrigger.Entry ();

		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener ((eventData) => {
			OnPointerDown();
		});
		trigger.triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerExit;
		entry.callback.AddListener ((eventData) => {
			OnPointerExit ();
		});
		trigger.triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener ((eventData) => {
			OnPointerClick ();
		});
		trigger.triggers.Add (entry);
	}

	protected virtual void OnPointerDown () {
		if (!Interactable || beingClicked) {
			if (debugText) {
				Debug.Log ("Pressed failed on " + name);
			}
			return;
		}

		// Locks the listed buttons while this one is held; releasing through OnPointerExit unlocks
		// them again.
		foreach (UI_Navigation_Button lb in buttonsToLock) {
			lb.beingClicked = true;
		}

		pressed = true;
		if (buttonAnimator != null) {
			buttonAnimator.SetTrigger ("Pressed");
		}

		if (debugText) {
			Debug.Log ("Pressed " + name);
		}
	}

	protected virtual void OnPointerExit () {
		if (!pressed) {
			return;
		}

		pressed = false;
		foreach (UI_Navigation_Button lb in buttonsToLock) {
			lb.beingClicked = false;
		}
		if (buttonAnimator != null) {
			buttonAnimator.SetBool ("Pressed", false);
			buttonAnimator.SetTrigger ("Release");
		}

		if (debugText) {
			Debug.Log ("mouseExit " + name);
		}
	}

	/// <summary>
	/// A click needs an earlier pointer down on this button unless fakeClick is passed; an exit in
	/// between clears pressed and cancels the click.
	/// </summary>
	public virtual void OnPointerClick (bool fakeClick = false) {
		if (!Interactable || beingClicked || (!pressed && !fakeClick)) {
			if (debugText) {
				Debug.Log ("click failed " + name + " :" + Interactable + " : " + beingClicked + " : " + pressed + ": " + fakeClick);
			}
			return;
		}

		if(buttonAnimator != null && !closeOnClick)
			buttonAnimator.SetTrigger("ClickButton");
		pressed = false;
		// Coroutines cannot start on an inactive object, so an inactive button only clears pressed
		// and plays its sound.
		if (gameObject.activeInHierarchy) {
			StartCoroutine (Navigate ());
		}
		MKAudioManager.Play (clickSound);

		if (debugText) {
			Debug.Log ("click " + name);
		}
	}

	/// <summary>
	/// Waits for the larger of animationTime and the clip length (for example, 0.3 and a 0.5 s clip
	/// give 0.5 s), measured in real time so that a timeScale of 0 does not stall it.
	/// </summary>
	protected IEnumerator Navigate () {
		beingClicked = true;

		float time = animationTime;
		if (buttonAnimation != null) {
			time = Mathf.Max(time, buttonAnimation.length);
		}

		if(closeOnClick)
		{
			foreach (GameObject g in scenesToDisable) {
				UI_Canvas_Controller ac = g.GetComponent<UI_Canvas_Controller> ();
				if (ac != null) {
					ac.CloseAll ();
				}
			}
		}
		// Holds navigation until the animator clears CloseMe or ClickButton, depending on
		// closeOnClick.
		if (waitForClickButtonTriggerToClear && buttonAnimator != null) {
			if(closeOnClick)
			{
				while (buttonAnimator.GetBool("CloseMe"))
				{
					yield return 0;
				}
			}
			else
			{
				while (buttonAnimator.GetBool("ClickButton"))
				{
					yield return 0;
				}
			}
		}
		

		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}

		if (buttonAnimator != null) {
			buttonAnimator.SetBool ("Pressed", false);
		}

		// Enabling runs before disabling, so an object in both arrays ends up disabled.
		foreach (GameObject g in scenesToEnable) {
			if (debugText) {
				Debug.Log ("Enable: " + g.name);
			}
			g.SetActive (true);
		}
		foreach (GameObject g in scenesToDisable) {
			if (debugText) {
				Debug.Log ("Disable: " + g.name);
			}
			g.SetActive (false);
		}

		if (onClickActions != null) {
			#pragma warning disable
			onClickActions.Invoke(null);
			#pragma warning restore
		}

		// With disableOnClick, this button and the ones it locked stay blocked until OnEnable
		// resets this button's flag.
		if(!disableOnClick)
		{
			beingClicked = false;
			foreach (UI_Navigation_Button lb in buttonsToLock) {
				lb.beingClicked = false;
			}
		}
	}
}
