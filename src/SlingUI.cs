/*
 * HUD for the sling game, reached through a lazily found static instance. It keeps the shot
 * counter in step with its text and shows or hides the level transition panel.
 */
using Callarix;
using TMPro;
using UnityEngine;

public class SlingUI : InGameUI
{
    private static SlingUI instance;

    public static SlingUI Instance
    {
        get
        {
            // Looked up once and then cached. While no SlingUI exists, the search repeats on each
            // access.
            if (instance == null)
            {
                instance = FindObjectOfType<SlingUI>();
            }
            return instance;
        }
    }

    [SerializeField]
    MiniGolfTransitionPanel transitionPanel;
    [SerializeField]
    TMP_Text shotsLeft_TMP;

    private int shotsLeft;
    public int ShotsLeft
    {
        get { return shotsLeft; }
        set
        {
            shotsLeft = value;
            shotsLeft_TMP.text = shotsLeft.ToString();
        }
    }

    public void ShowTransition()
    {
        Debug.Log("Showing Trasnition");
        transitionPanel.gameObject.SetActive(true);
    }

    public void HideTranstition()
    {
        transitionPanel.gameObject.SetActive(false);
    }

    public void AttemptUsed()
    {
        shotsLeft--;
        shotsLeft_TMP.text = shotsLeft.ToString();
    }
}
