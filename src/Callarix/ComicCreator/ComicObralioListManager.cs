/*
 * Fills a grid of character items for one of three filters: a team, a rarity or a season. Each
 * public entry stops running coroutines, so a new fill cancels one still in progress, and each
 * coroutine destroys the old children before instantiating one item per character. The team and
 * season fills set a title and an unlocked/total count, and they yield a frame only after more
 * than 5 ms of work; the rarity fill yields after every item. The team fill also advances a
 * tutorial step, then scrolls to the first unlocked item and shows speech bubbles.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Callarix.ComicCreator
{
	public class ComicObralioListManager : MonoBehaviour
	{	
		[SerializeField]
		private ObralioListItem obralioItemPrefab;
		[SerializeField]
		private BasicTextUpdater listTitle;
		[SerializeField]
		private Text listSize;

		public void FillListForTeam(string team) {
			GridLayoutGroup gridLayout = GetComponent<GridLayoutGroup>();
			LayoutElement layoutElement = obralioItemPrefab.GetComponent<LayoutElement>();
			// Cell size comes from the prefab's preferred size; FillListTeamIE later sets the
			// height again while keeping this width.
			gridLayout.cellSize = new Vector2(layoutElement.preferredWidth, layoutElement.preferredHeight);
			
			StopAllCoroutines();
			StartCoroutine(FillListTeamIE(team));
		}

		public void FillListForRarity(string rarity)
		{
			// Chooses the cell size by whichever reference aspect the screen is closer to, 4:3
			// (1.333) or 16:10 (1.6). E.g. 1920x1080 gives 1.778, which is 0.178 from wide and
			// 0.444 from classic, so cells are 280.
			float deviceAspect = (float)Screen.width/Screen.height;
			float classicAspect = 1024f/768;
			float wideAspect = 1600f/1000;
			if (Mathf.Abs(deviceAspect - classicAspect) > Mathf.Abs(deviceAspect - wideAspect)) {
				GetComponent<GridLayoutGroup>().cellSize = Vector2.one * 280;
			} else {
				GetComponent<GridLayoutGroup>().cellSize = Vector2.one * 245;
			}

			StopAllCoroutines();
			StartCoroutine(FillListRarityIE(rarity));
		}
		
		/// <summary>
		/// The grid's cell size stays as the previous fill left it.
		/// </summary>
		public void FillListForSeason(int season)
		{		
			StopAllCoroutines();
			StartCoroutine(FillListSeasonIE(season));
		}

		private IEnumerator FillListRarityIE(string rarity)
		{
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			List<Shopkin> obralioList = null;
			switch(rarity)
			{
				case "Limited Edition": obralioList = MasterController.Instance.ShopkinManager.GetLimitedEditionCallarix(false); break;
				case "Rare": obralioList = MasterController.Instance.ShopkinManager.GetRareCallarix(false); break;
				case "Brireza Exclusive": obralioList = MasterController.Instance.ShopkinManager.GetBrirezaExclusiveCallarix(false); break;
				case "Special Edition": obralioList = MasterController.Instance.ShopkinManager.GetSpecialEditionCallarix(false); break;
				case "Ultra Rare": obralioList = MasterController.Instance.ShopkinManager.GetUltraRareCallarix(false); break;
				// default shares the Common case, so any unrecognised rarity string shows the
				// common list.
				default: 
				case "Common": obralioList = MasterController.Instance.ShopkinManager.GetCommonCallarix(false); break;
			}
			foreach (Shopkin obralio in obralioList)
			{
				ObralioListItem item = Instantiate(obralioItemPrefab);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one;
				item.SetObralioItem(obralio);
				// Yields after every item, adding one item per frame.
				yield return null;
			}
		}

		private IEnumerator FillListTeamIE(string team)
		{
			GridLayoutGroup gridLayout = GetComponent<GridLayoutGroup>();
			LayoutElement layoutElement = obralioItemPrefab.GetComponent<LayoutElement>();			
			gridLayout.cellSize = new Vector2(gridLayout.cellSize.x, layoutElement.preferredHeight);
			
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}
			
			List<Shopkin> obralioList = MasterController.Instance.ShopkinManager.GetCallarixForTeam(team);
			// The tutorial applies only at ScrollToObralio; that state advances at once and again
			// when an unlocked item is found.
			bool tutorial = FindObjectOfType<ComicCreatorController>().tutorialState == ComicCreatorController.TutorialStates.ScrollToObralio;
			if (tutorial)
			{
				var comicCreator = FindObjectOfType<ComicCreatorController>();
				comicCreator.tutorialState++;
			}

			listTitle.SetTerm("Team/" + team);
			int unlockedObralioCount = obralioList.Where(x => MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(x) > 0).Count();
			listSize.text = string.Format("{0}/{1}", unlockedObralioCount, obralioList.Count);
			
			long lastTime = System.DateTime.Now.Ticks;
			
			var scrollItem = default(ObralioListItem);
			foreach (Shopkin obralio in obralioList)
			{
				ObralioListItem item = Instantiate(obralioItemPrefab);
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one;
				item.SetObralioItem(obralio);


				// Time-slices the build: if e.g. 7 ms have passed since lastTime, it yields a
				// frame and restarts the clock; at 5 ms or less it keeps instantiating in the same
				// frame.
				long elapsedTime = System.DateTime.Now.Ticks - lastTime;
				long elapsedMilliseconds = elapsedTime / System.TimeSpan.TicksPerMillisecond;
				if (elapsedMilliseconds > 5)
				{
					yield return null;
					lastTime = System.DateTime.Now.Ticks;
				}

				// Only the first unlocked item is kept, because clearing tutorial stops later
				// items from replacing it.
				if (tutorial)
				{
					if (!item.isLocked)
					{
						tutorial = false;
						scrollItem = item;
					}
				}
			}

			// If no item is unlocked, no scroll or bubbles happen and the state stays one step
			// past ScrollToObralio.
			if (scrollItem != default(ObralioListItem))
			{
				StartCoroutine(ScrollToObralio(scrollItem));
				var comicCreator = FindObjectOfType<ComicCreatorController>();
				var speechBubble = PanelManager.Instance.GetPanel<SpeechBubblePanel>();
				speechBubble.ShowMultipleMessages(new string[] {"IntroText/StationaryShop4", "IntroText/StationaryShop5"}, comicCreator.TutorialCharacter, null);
				comicCreator.tutorialState++;
			}

		}

		/// <summary>
		/// Moves verticalNormalizedPosition from 1 (top) down by 0.03 per frame, which takes 34
		/// frames for the full range, and stops early once the item's world y is above 0.
		/// </summary>
		private IEnumerator ScrollToObralio(ObralioListItem obralio)
		{
			var scrollRect = GetComponentInParent<ScrollRect>();
			float scroll = 0;
			while (scroll < 1f)
			{
				if (obralio.transform.position.y > 0f)
					break;

				scrollRect.verticalNormalizedPosition = 1 - scroll;
				yield return null;
				scroll += 0.03f;
			}
		}

		private IEnumerator FillListSeasonIE(int season)
		{
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}
			
			List<Shopkin> obralioList = MasterController.Instance.ShopkinManager.GetCallarixForSeason(season);
			
			listTitle.SetText("Season " + season);
			int unlockedObralioCount = obralioList.Where(x => MasterController.Instance.ShopkinManager.GetUnlockCountForShopkin(x) > 0).Count();
			listSize.text = string.Format("{0}/{1}", unlockedObralioCount, obralioList.Count);
			
			long lastTime = System.DateTime.Now.Ticks;
			foreach (Shopkin obralio in obralioList)
			{
				ObralioListItem item = Instantiate(obralioItemPrefab);
				// SetParent with false keeps the prefab's local transform, so no scale reset
				// follows, unlike the other fills.
				item.transform.SetParent(transform, false);
				item.SetObralioItem(obralio);
				
				long elapsedTime = System.DateTime.Now.Ticks - lastTime;
				long elapsedMilliseconds = elapsedTime / System.TimeSpan.TicksPerMillisecond;
				if (elapsedMilliseconds > 5)
				{
					yield return null;
					lastTime = System.DateTime.Now.Ticks;
				}
			}
		}
	}
}
