/*
 * Base of every UI screen under the PanelManager's canvas. Show turns the panel's object on,
 * reports it to PanelManager.AddActivePanel (which hides the earlier normal panels and sets the
 * pause from PauseTime) and then runs OnShow. Hide takes it off the stack (RemoveActivePanel),
 * plays the hide animation and, once that has finished, DidHide turns the object off, runs
 * OnHide, the hide action and reports PanelDidHide, after which the PanelManager shows the panel
 * underneath again a frame later. Showing a panel that is already up does nothing; hiding one that
 * is not up only takes it off the stack.
 */
using System;
using UnityEngine;

public class Panel : MonoBehaviour
{
	/// <summary>
	/// How a panel sits among the others. Normal panels replace each other: showing one hides the
	/// previous normal panel, which comes back when the new one closes. Modal panels (dialogs)
	/// cover the panel underneath without hiding it. AlwaysShow panels (HUD pieces) are shown when
	/// the panels are loaded and never displace others. EnabledButHidden panels keep their object
	/// on while hidden, so their scripts keep running.
	/// </summary>
	public enum PanelShowType
	{
		Normal,
		Modal,
		AlwaysShow,
		EnabledButHidden
	}

	[Header("Panel")]
	public PanelShowType panelShowType = PanelShowType.Normal;

	/// <summary>
	/// While this is the topmost normal panel, the game's time is stopped.
	/// </summary>
	[SerializeField]
	private bool pauseTime = false;

	/// <summary>
	/// Plays the "Show" and "Hide" triggers. An Animator on the panel's own object is preferred;
	/// the field is only used when the object has none.
	/// </summary>
	[SerializeField]
	protected Animator panelAnimator;

	/// <summary>
	/// Runs once when the panel is closed (hidden and taken off the stack), then is cleared. It is
	/// kept when a newer panel only covers this one.
	/// </summary>
	protected Action hideAction;

	/// <summary>
	/// True from Show until Hide.
	/// </summary>
	protected bool isBeingPresented;

	// A hide is under way: set by Hide, cleared by DidHide (or by Show when the panel is shown
	// again first).
	private bool hiding;
	// The hide under way also takes the panel off the stack (a close, not a cover).
	private bool closing;
	// Run after the hide under way has finished (HideThenDo).
	private Action afterHideAction;

	public bool PauseTime
	{
		get
		{
			return pauseTime;
		}
	}

	protected virtual void Awake()
	{
		FindAnimator();
	}

	public void Show()
	{
		if (isBeingPresented && gameObject.activeSelf)
		{
			return;
		}

		hiding = false;
		closing = false;
		afterHideAction = null;
		isBeingPresented = true;

		PrepareShow();
		gameObject.SetActive(true);

		PanelManager manager = Singleton<PanelManager>.Instance;
		if (manager != null)
		{
			manager.AddActivePanel(this);
		}

		FindAnimator();
		if (panelAnimator != null && panelAnimator.isActiveAndEnabled)
		{
			panelAnimator.ResetTrigger("Hide");
			panelAnimator.SetTrigger("Show");
		}

		ShowContents();
		OnShow();
	}

	/// <summary>
	/// removeActive false is used by the PanelManager when a newer normal panel covers this one:
	/// the panel is hidden but stays on the stack, to be shown again when the newer one closes.
	/// </summary>
	public virtual void Hide(bool removeActive = true)
	{
		PanelManager manager = Singleton<PanelManager>.Instance;
		if (removeActive && manager != null)
		{
			manager.RemoveActivePanel(this);
		}

		// A panel turned on directly (StartSceneController does so with the information panel)
		// hides like a shown one, so its OnHide runs.
		if (!isBeingPresented && removeActive && !hiding && gameObject.activeSelf
		    && panelShowType != PanelShowType.EnabledButHidden)
		{
			isBeingPresented = true;
		}

		if (!isBeingPresented)
		{
			if (removeActive && !hiding)
			{
				// Closing a panel that a newer one had covered: it is already hidden, so only its
				// close callbacks are left to run.
				RunCloseActions();
			}
			return;
		}

		isBeingPresented = false;
		hiding = true;
		closing = removeActive;

		// The hide state's PanelHideBehaviour calls DidHide when the animation ends; with no
		// animator running, nothing is played and the hide ends here.
		FindAnimator();
		if (panelAnimator != null && panelAnimator.isActiveAndEnabled)
		{
			panelAnimator.ResetTrigger("Show");
			panelAnimator.SetTrigger("Hide");
		}
		else
		{
			DidHide();
		}
	}

	/// <summary>
	/// The back key and the panels' close buttons come here.
	/// </summary>
	public virtual void Close()
	{
		Hide();
	}

	/// <summary>
	/// Turns the panel off at once, with no callbacks and no report to the PanelManager, which
	/// calls this on every panel when it reloads them.
	/// </summary>
	public void ForceHide()
	{
		isBeingPresented = false;
		hiding = false;
		closing = false;
		hideAction = null;
		afterHideAction = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Ends the hide under way. Called at the end of the hide animation (PanelHideBehaviour, on
	/// every update of that state) or by Hide when no animator runs; only the first call after a
	/// Hide does anything.
	/// </summary>
	public void DidHide()
	{
		if (!hiding)
		{
			return;
		}
		hiding = false;

		if (panelShowType != PanelShowType.EnabledButHidden)
		{
			gameObject.SetActive(false);
		}

		OnHide();

		if (closing)
		{
			closing = false;
			RunCloseActions();
		}

		PanelManager manager = Singleton<PanelManager>.Instance;
		if (manager != null)
		{
			manager.PanelDidHide(this);
		}
	}

	/// <summary>
	/// Closes the panel and runs the action once it is hidden; a panel that is not up runs it
	/// straight away.
	/// </summary>
	public void HideThenDo(Action action)
	{
		if (!isBeingPresented)
		{
			Hide();
			if (action != null)
			{
				action();
			}
			return;
		}

		afterHideAction = action;
		Hide();
	}

	protected virtual void OnShow()
	{
	}

	protected virtual void OnHide()
	{
	}

	/// <summary>
	/// For the panel kinds of this file (TabPanel): runs before the object is turned on, whatever
	/// the subclass's OnShow does.
	/// </summary>
	private protected virtual void PrepareShow()
	{
	}

	/// <summary>
	/// For the panel kinds of this file (TabPanel): runs once the panel is on the stack, just
	/// before OnShow.
	/// </summary>
	private protected virtual void ShowContents()
	{
	}

	private void RunCloseActions()
	{
		// Both are cleared before they run, so an action that shows this panel again with new
		// callbacks keeps those.
		Action onHide = hideAction;
		Action after = afterHideAction;
		hideAction = null;
		afterHideAction = null;

		if (onHide != null)
		{
			onHide();
		}
		if (after != null)
		{
			after();
		}
	}

	private void FindAnimator()
	{
		Animator own = GetComponent<Animator>();
		if (own != null)
		{
			panelAnimator = own;
		}
	}
}
