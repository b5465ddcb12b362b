/*
 * Runs the daily advent calendar, storing the number of opened doors and the last unlock date in
 * PlayerPrefs. CheckAndShow loads both and activates the screen only when doors remain and today's
 * date is later than the stored one. Activation then runs OnEnable with the loaded count. OnEnable
 * reopens doors already claimed, or shows the background reward once every door is open. Claiming
 * opens the next door and unlocks its character. It saves the new count and date, then hides the
 * screen after the animations.
 */
using System;
using System.Collections;

using UnityEngine;

public class UI_AdventCalendar_Screen: MonoBehaviour
{
	public const string LAST_UNLOCK_DATE = "advent_calendar_last_unlock_date";
	public const string UNLOCK_COUNT = "advent_calendar_unlock_count";

	[SerializeField]
	private RectTransform doorsContainer;
	[SerializeField]
	private UI_AdventCalendar_Door doorPrefab;
	[NonSerialized]
	private UI_AdventCalendar_Door[] doors;

	[SerializeField]
	private GameObject obralioUnlockScreen;
	[SerializeField]
	private GameObject backgroundUnlockScreen;

	[SerializeField]
	private string[] obralioIDs;
    [SerializeField]
    private int[] obralioRarities;

	[SerializeField]
	private AudioClip openDoorSound;

	[SerializeField]
	private GameObject openDoorParticle;

	private DateTime lastUnlockDate;
	private DateTime currentUnlockDate;

	private int unlockCount;

	private void OnEnable()
	{
		doors = doorsContainer.GetComponentsInChildren<UI_AdventCalendar_Door>(true);
		openDoorParticle.gameObject.SetActive(false);

		// Uses the count loaded by CheckAndShow, which runs before the screen is activated.
		if (unlockCount >= doors.Length) {
			obralioUnlockScreen.SetActive (false);
			backgroundUnlockScreen.SetActive (true);
		} else {
			obralioUnlockScreen.SetActive (true);
			backgroundUnlockScreen.SetActive (false);

			for( int i = 0; i < doors.Length; i++)
			{
				// Opens the doors already claimed. Example: a count of 3 opens doors 0, 1 and 2.
				if (i >= unlockCount)
					break;

				doors [i].Open = true;
			}
		}
	}

	public bool CheckAndShow()
	{
		if (doors == null) {
			doors = doorsContainer.GetComponentsInChildren<UI_AdventCalendar_Door> (true);
		}

		unlockCount = PlayerPrefs.GetInt (UNLOCK_COUNT, 0);

		// On first run the stored string is empty, parsing fails and the date becomes
		// DateTime.MinValue, so the first day always counts as new.
		DateTime.TryParse(PlayerPrefs.GetString (LAST_UNLOCK_DATE, ""), out lastUnlockDate);

		currentUnlockDate = DateTime.Now;

		if (unlockCount < 0 || unlockCount >= doors.Length) {
			// No more days
			return false;
		} else {
			// Compares calendar dates only. Example: last unlock late on the 3rd and now early on
			// the 4th shows the screen, while any time on the 3rd does not.
			if (currentUnlockDate.Date > lastUnlockDate.Date) {
                gameObject.SetActive (true);
				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Uses doors and unlockCount set earlier by CheckAndShow or OnEnable.
    /// </summary>
    public void CheckAndShowBackgroundReward()
    {
		if (unlockCount >= doors.Length) {
			gameObject.SetActive (true);
        } else if (unlockCount == 1) {
            PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("AdventCalendar/Message", ShopkinRendererController.RendererCharacter.Poppette, null);
        }
    }

	public void OnBackgroundClaimed()
	{
		Callarix.Hub.HubController.Instance.cameraPanner.PanToGame(Scenes.StationeryShop);
	}

	public void ButtonPressed()
	{
		StartCoroutine (ClaimRewardRoutine ());
	}

	protected IEnumerator ClaimRewardRoutine()
	{
		// Analytics gets a 1-based day number, while arrays use the 0-based count.
		CallarixAnalytics.ClaimChristmasReward( unlockCount + 1 );
		
		// The next unopened door; obralioIDs needs at least as many entries as there are doors.
		var door = doors [unlockCount];
		door.Open = true;

		AudioController.Instance.PlayOneShotClip (openDoorSound, false);

		openDoorParticle.transform.position = door.transform.position;
		openDoorParticle.SetActive (true);
		yield return new WaitForSeconds (1f);

		var canvasControl= GetComponent<UI_Canvas_Controller> ();
		if (canvasControl != null) {
			canvasControl.CloseAll ();
		}

		ShopkinUnlockController.Instance.UnlockCallarixAdventCalendar( obralioIDs[unlockCount] );

		unlockCount++;
		// The background reward is granted only when the last door is claimed.
		if (unlockCount >= doors.Length) {
			Debug.Log ("Unlock all");

			PlayerController.Instance.UnlockBackground ("Christmas2016");
			PlayerController.Instance.SavePreferences ();
		}

		// Saves the date captured in CheckAndShow, not the time of the claim.
		lastUnlockDate = currentUnlockDate;

		PlayerPrefs.SetInt (UNLOCK_COUNT, unlockCount);
		// Stored with the current culture's date format and read back by TryParse in CheckAndShow.
		PlayerPrefs.SetString (LAST_UNLOCK_DATE, lastUnlockDate.ToString());
		PlayerPrefs.Save ();

        yield return new WaitForSeconds(1.5f);

		gameObject.SetActive (false);
	}
}
