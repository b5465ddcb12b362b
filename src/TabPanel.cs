/*
 * A panel made of sub-panels (TabSubPanel) of which one is shown at a time, each with a tab
 * (TabPanelTab) that switches to it. Sub-panels and tabs are the ones found under the panel, in
 * child order, and are paired by that order: the first tab shows the first sub-panel. ShowPanel<T>
 * opens the panel on the sub-panel T; a plain Show opens it on the sub-panel shown last, or on the
 * first one after a Close.
 */
using System.Collections.Generic;
using UnityEngine;

public class TabPanel : Panel
{
	private TabSubPanel[] subPanels;
	private TabPanelTab[] tabs;

	// The sub-panel on show, and the one the next Show should open on.
	private TabSubPanel currentSubPanel;
	private TabSubPanel requestedSubPanel;

	private TabSubPanel[] SubPanels
	{
		get
		{
			FindSubPanels();
			return subPanels;
		}
	}

	public T GetPanel<T>() where T : TabSubPanel
	{
		foreach (TabSubPanel subPanel in SubPanels)
		{
			T found = subPanel as T;
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Shows this panel, if it is not up yet, with the sub-panel T in front.
	/// </summary>
	public T ShowPanel<T>() where T : TabSubPanel
	{
		T subPanel = GetPanel<T>();
		if (subPanel == null)
		{
			Debug.LogError(GetType().Name + " has no sub-panel " + typeof(T).Name);
			return null;
		}

		ShowSubPanel(subPanel);
		return subPanel;
	}

	/// <summary>
	/// Closing forgets the sub-panel on show, so the next plain Show opens on the first one.
	/// </summary>
	public override void Close()
	{
		currentSubPanel = null;
		requestedSubPanel = null;
		base.Close();
	}

	/// <summary>
	/// Brings the sub-panel to the front; called by TabSubPanel.Show (tab clicks) and ShowPanel.
	/// </summary>
	internal void ShowSubPanel(TabSubPanel subPanel)
	{
		if (!isBeingPresented || !gameObject.activeSelf)
		{
			requestedSubPanel = subPanel;
			Show();
			return;
		}

		if (subPanel == currentSubPanel && subPanel.gameObject.activeSelf)
		{
			return;
		}

		foreach (TabSubPanel other in SubPanels)
		{
			if (other != subPanel && other.gameObject.activeSelf)
			{
				other.gameObject.SetActive(false);
			}
		}
		Present(subPanel);
	}

	private protected override void PrepareShow()
	{
		// Every sub-panel is turned off while the panel is still off, so that turning the panel on
		// wakes none of them; ShowContents then brings in the chosen one.
		foreach (TabSubPanel subPanel in SubPanels)
		{
			subPanel.gameObject.SetActive(false);
		}
	}

	private protected override void ShowContents()
	{
		TabSubPanel subPanel = requestedSubPanel;
		requestedSubPanel = null;

		if (subPanel == null)
		{
			subPanel = currentSubPanel;
		}
		if (subPanel == null && SubPanels.Length > 0)
		{
			subPanel = SubPanels[0];
		}

		if (subPanel != null)
		{
			Present(subPanel);
		}
	}

	private void Present(TabSubPanel subPanel)
	{
		FindSubPanels();
		currentSubPanel = subPanel;

		for (int i = 0; i < tabs.Length; i++)
		{
			if (i < subPanels.Length && subPanels[i] == subPanel)
			{
				tabs[i].SetTabActive();
			}
			else
			{
				tabs[i].SetTabInactive();
			}
		}

		subPanel.Present();
	}

	private void FindSubPanels()
	{
		if (subPanels != null)
		{
			return;
		}

		subPanels = GetComponentsInChildren<TabSubPanel>(true);
		tabs = GetComponentsInChildren<TabPanelTab>(true);

		int pairs = Mathf.Min(subPanels.Length, tabs.Length);
		for (int i = 0; i < pairs; i++)
		{
			tabs[i].Initialize(subPanels[i]);
		}
		foreach (TabSubPanel subPanel in subPanels)
		{
			subPanel.SetOwner(this);
		}
	}
}
