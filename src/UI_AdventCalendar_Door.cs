/*
 * Drives one advent calendar door: the write-only Open property shows either the open or the
 * closed visual, and Configure sets the localized day label and the rarity badge.
 */
using UnityEngine;

public class UI_AdventCalendar_Door : MonoBehaviour
{
    [SerializeField] private GameObject doorOpen;
    [SerializeField] private GameObject doorClosed;
    [SerializeField] private GameObject[] badges;
    [SerializeField] private BasicTextUpdater dayText;

    public bool Open
    {
        set
        {
            doorOpen.SetActive(value);
            doorClosed.SetActive(!value);
        }
    }

    public void Configure(int day, int rarity)
    {
        // The translated term is a format string whose {0} takes the day number.
        dayText.SetText(string.Format(I2.Loc.LocalizationManager.GetTermTranslation("AdventCalendar/Day"), day));

        // Only the badge at index rarity stays active, and a rarity outside the array's range
        // hides them all.
        for (int i = 0; i < badges.Length; ++i)
        {
            badges[i].SetActive(i == rarity);
        }
    }
}

public class UI_CustomDropDownItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
