/*
 * A tab header that switches its sub-panel through its button and swaps two visuals for the active
 * and inactive looks. Initialize must be called with the sub-panel before clicks do anything
 * useful.
 */
using UnityEngine;

public class TabPanelTab : MonoBehaviour
{

    [SerializeField]
    GameObject activeTab;

    [SerializeField]
    GameObject inactiveTab;

    [SerializeField]
    BetterButton button;

    public BetterButton Button
    {
        get
        {
            return button;
        }
    }

    TabSubPanel subPanel;

    public void Initialize(TabSubPanel subPanel)
    {
        this.subPanel = subPanel;
        // Adds a listener on each call, so calling Initialize twice makes one click call Show
        // twice.
        button.OnClickHandler.AddListener(OnClick);
    }

    public void OnClick()
    {
        // Tab switching is blocked while the tutorial runs, and the button's click sound is also
        // muted then.
        if (!TutorialManager.Instance.IsTutorialActive)
        {
            subPanel.Show();
        }
    }

    public void SetTabActive()
    {
        activeTab.SetActive(true);
        inactiveTab.SetActive(false);
    }

    public void SetTabInactive()
    {
        activeTab.SetActive(false);
        inactiveTab.SetActive(true);
    }
}
