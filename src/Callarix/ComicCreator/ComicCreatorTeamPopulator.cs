/*
 * Builds one button per team for the team picker, labelled with how many of that team's characters
 * are unlocked, and forwards clicks, after a delay, to the game controller's team view. Outside
 * the tutorial the list is built once and reused on later enables; while any tutorial state is
 * active it is rebuilt on every enable. During the tutorial only the team holding the first
 * unlocked character gets a click listener and a glow. Reaching the SelectTeam step advances the
 * tutorial state by one.
 */
using Callarix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Callarix.ComicCreator
{
	public class ComicCreatorTeamPopulator : MonoBehaviour
	{	
		private bool filled;
		
		[SerializeField]
		private float delayTime = 0.5f;
		[SerializeField]
		private DelegateListButton teamButtonPrefab;
		[SerializeField]
		private ComicCreatorController gameController;
		
		private void OnEnable()
		{
			if (!filled || gameController.tutorialState != ComicCreatorController.TutorialStates.None)
			{
				FillList();
			}
		}

		private void FillList() {
			bool isTutorial = gameController.tutorialState != ComicCreatorController.TutorialStates.None;

			// isTutorial was captured before this advance, so the current pass is still built in
			// tutorial mode.
			if (gameController.tutorialState == ComicCreatorController.TutorialStates.SelectTeam)
			{
				gameController.tutorialState++;
			}
			else if (gameController.tutorialState == ComicCreatorController.TutorialStates.None)
			{
				filled = true;
			}
			
			// Destroy takes effect at the end of the frame, so old buttons can still be children
			// while the new ones are added.
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			// Only the first unlocked character across all teams marks a team;
			// firstUnlockedObralio is then consumed by that team's button.
			bool tutorialFoundFirstUnlocked = false;

			List<string> obralioTeams = MasterController.Instance.ShopkinManager.GetTeams();
			bool firstUnlockedObralio = false;
			foreach (string t in obralioTeams)
			{

				// Counts characters with at least one unlock; in the tutorial the first such
				// character across all teams marks the team being processed.
				int unlockedObralioCount = 0;
				List<Shopkin> callarix = MasterController.Instance.ShopkinManager.GetCallarixForTeam(t);
				foreach (Shopkin s in callarix)
				{
					 if (MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(s) > 0)
					{
						unlockedObralioCount++;
						if (isTutorial && !tutorialFoundFirstUnlocked)
						{
							tutorialFoundFirstUnlocked = true;
							firstUnlockedObralio = true;
						}
					}
				}

				DelegateListButton item = Instantiate(teamButtonPrefab);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one;
				item.name = t;


				var basicTextUpdater = item.GetComponentInChildren<BasicTextUpdater>();
				basicTextUpdater.SetTerm("Team/" + t);

				GameObject countBg = item.transform.Find("UI_Col_Child_CountBG").gameObject;
				// The label reads unlocked/total; e.g. 3 of 8 characters unlocked shows "3/8".
				countBg.transform.Find("UI_Col_Child_CountText").GetComponent<Text>().text = unlockedObralioCount + "/" + callarix.Count;

				// Copied to a local so each listener closure keeps its own team name.
				string teamName = t;
				// Outside the tutorial every team is clickable; inside it only the marked team is.
				if (!isTutorial || firstUnlockedObralio)
				{
					item.onClickEvent.AddListener(() =>
					{
						OnTeamClick(teamName);
					});

					if (firstUnlockedObralio)
					{
						item.transform.FindChild("Glow").gameObject.SetActive(true);
						// Clearing the flag keeps later teams unclickable and unglowing.
						firstUnlockedObralio = false;
					}
				}
			}
		}
		
		/// <summary>
		/// LeanTween runs the team view after delayTime seconds (0.5 by default) instead of at
		/// once.
		/// </summary>
		public void OnTeamClick(string team) {
			LeanTween.delayedCall(delayTime, () => 
			{
				gameController.ShowCallarixForTeam(team);
			});
		}
	}
}
