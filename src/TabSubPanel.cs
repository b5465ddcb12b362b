/*
 * One page of a TabPanel. Show brings it to the front of its TabPanel, opening that panel first if
 * it is not up. Initialize runs once, before the page is first woken or shown; OnShow runs each
 * time the page comes to the front, before its object is turned on. The initialized flag belongs
 * to the subclasses: one whose set-up can fail leaves it false and tries again from OnShow.
 */
using UnityEngine;

public class TabSubPanel : MonoBehaviour
{
	protected bool initialized;

	private bool initializeCalled;
	private TabPanel owner;

	public void Show()
	{
		TabPanel tabPanel = Owner;
		if (tabPanel != null)
		{
			tabPanel.ShowSubPanel(this);
		}
		else
		{
			// A page with no TabPanel above it just shows itself.
			Present();
		}
	}

	protected virtual void Awake()
	{
		CallInitialize();
	}

	protected virtual void Initialize()
	{
	}

	protected virtual void OnShow()
	{
	}

	internal void SetOwner(TabPanel tabPanel)
	{
		owner = tabPanel;
	}

	/// <summary>
	/// Called by the TabPanel once the other pages are off.
	/// </summary>
	internal void Present()
	{
		CallInitialize();
		OnShow();
		gameObject.SetActive(true);
	}

	private TabPanel Owner
	{
		get
		{
			if (owner == null)
			{
				owner = GetComponentInParent<TabPanel>(true);
			}
			return owner;
		}
	}

	private void CallInitialize()
	{
		if (initializeCalled)
		{
			return;
		}
		initializeCalled = true;
		Initialize();
	}
}
