/*
 * Keeps every panel found under the UI canvas, plus a stack of the panels currently shown, and
 * sets the game's pause from that stack. Panels report themselves through AddActivePanel when
 * shown and through RemoveActivePanel and PanelDidHide when hidden. Opening a new normal panel
 * hides the older normal ones, and after a normal panel hides, the most recent remaining one is
 * shown again a frame later. AlwaysShow and Modal panels sit on the stack but never displace
 * others or decide the pause. ReloadAllPanels must run before GetPanel returns anything.
 */
using UnityEngine;

using Callarix;
using Callarix.Constants;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PanelManager : PersistentSingleton<PanelManager>
{
	private Panel[] loadedPanels;
	private List<Panel> activePanels;

	private Camera uiCamera;
	public Camera UICamera
	{
		get
		{
			return uiCamera;
		}
	}

	protected override void Initialize()
	{
		// Expects a Canvas on the same object; the UI camera is that canvas's world camera.
		uiCamera = GetComponent<Canvas>().worldCamera;
		activePanels = new List<Panel>();
	}

	protected override void Deinitialize()
	{
		// Restores normal time so that a pause set by a panel does not outlive the manager.
		Time.timeScale = 1.0f;
	}

	public void ReloadAllPanels()
	{
		activePanels.Clear();

		List<Panel> panelsList = new List<Panel>();
		GetComponentsInChildren<Panel>(true, panelsList);
		panelsList.FindObjectsOfTypeAll();

		loadedPanels = panelsList.ToArray();

		foreach (Panel loadedPanel in loadedPanels)
		{
			// Every panel is reset to hidden first. Then AlwaysShow panels are shown, and
			// EnabledButHidden panels only get their GameObject turned on.
			loadedPanel.ForceHide();

			if (loadedPanel.panelShowType == Panel.PanelShowType.AlwaysShow)
			{
				loadedPanel.Show();
			}
			else if (loadedPanel.panelShowType == Panel.PanelShowType.EnabledButHidden)
			{
				loadedPanel.gameObject.SetActive(true);
			}
		}

		MasterController.Instance.UnlockUI();
	}

	public T GetPanel<T>() where T : Panel
	{
		if (loadedPanels == null)
			return null;
			
		// Returns the first loaded panel that carries a T component, in child order, or null if
		// none matches or panels were never loaded.
		return loadedPanels.Select(loadedPanel => loadedPanel.GetComponent<T>()).FirstOrDefault(panel => panel != null);
	}

	public Panel GetActivePanel()
	{
		return activePanels.LastOrDefault();
	}

	private Panel GetActiveNormalPanel()
	{
		// The topmost entry that is neither AlwaysShow nor Modal. This panel decides the pause and
		// is the one shown again after a hide.
		return activePanels.LastOrDefault(p => p.panelShowType != Panel.PanelShowType.AlwaysShow && p.panelShowType != Panel.PanelShowType.Modal);
	}

	public void AddActivePanel(Panel panel)
	{
		// Adding a panel that is already listed moves it to the top instead of listing it twice.
		if (activePanels.Contains(panel))
		{
			activePanels.Remove(panel);

		}

		if (panel.panelShowType != Panel.PanelShowType.AlwaysShow && panel.panelShowType != Panel.PanelShowType.Modal)
		{
			// A new normal panel hides every earlier normal panel, while AlwaysShow and Modal
			// overlays stay up.
			for (int i = activePanels.Count - 1; i >= 0; i--)
			{
				if (activePanels[i].panelShowType != Panel.PanelShowType.AlwaysShow
				    && activePanels[i].panelShowType != Panel.PanelShowType.Modal)
				{
					activePanels[i].Hide(false);
				}
			}
		}

		activePanels.Add(panel);
		UpdateTimeScale();
	}

	private void UpdateTimeScale()
	{
		var lastPanel = GetActiveNormalPanel();
		// Example: with the stack [HUD (AlwaysShow), Shop (PauseTime), Dialog (Modal)], the
		// topmost normal panel is Shop, so timeScale is 0 even though the dialog is on top.
		Time.timeScale = (lastPanel != null && lastPanel.PauseTime) ? 0 : 1;
	}

	public void ShowPanel<T>() where T : Panel
	{
		T panel = GetPanel<T>();
		if (panel != null)
		{
			panel.Show();
		}
		else
		{
			TorvaRa.MKLog.LogError("null on ShowPanel");
		}
	}

	public void ShowPanelDelayed<T>(float delay) where T : Panel
	{
		StartCoroutine(ShowPanelCoroutine(GetPanel<T>(), delay));
	}

	IEnumerator ShowPanelCoroutine(Panel panel, float delay)
	{
		// WaitForSeconds uses scaled time, so while a panel holds timeScale at 0 the delay does
		// not run out.
		yield return new WaitForSeconds(delay);
		panel.Show();
	}

	public void HidePanel<T>() where T : Panel
	{
		T panel = GetPanel<T>();
		if (panel != null)
		{
			panel.Hide();
		}
		else
		{
			TorvaRa.MKLog.LogError("null on HidePanel");
		}
	}

	public void RemoveActivePanel(Panel panel)
	{
		if (!activePanels.Contains(panel))
		{
			return;
		}

		activePanels.Remove(panel);
		UpdateTimeScale();
	}

	public void PanelDidHide(Panel panel)
	{
		// When a Modal panel hides, nothing underneath is shown again.
		if (panel.panelShowType == Panel.PanelShowType.Modal)
		{
			return;
		}

		StartCoroutine(PanelDidHideIE());
	}

	private IEnumerator PanelDidHideIE()
	{
		// Waits until the end of the frame so that removals made while hiding this frame are
		// applied before the panel to show is chosen.
		yield return new WaitForEndOfFrame();

		Panel lastPanel = GetActiveNormalPanel();
		if (lastPanel != null) lastPanel.Show();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Panel activePanel = GetActivePanel();
			// Escape, which is the Android back key, closes the topmost panel. It does nothing
			// during the blind-bag reveal or the details view, or while the VIP panel reports a
			// purchase.
			if(activePanel != null &&
			   activePanel != GetPanel<BlindBoxOpenPanel>() && 
			   activePanel != GetPanel<ShopkinDetailsPanel>() &&
			   !GetPanel<EnterVIPanel>().VipIAPPurchased)
			{
				activePanel.Close();
			}
		}
	}
}
