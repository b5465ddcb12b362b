/*
 * Fills the sticker list with one ObralioListItem per character of a season, a rarity or a team,
 * taken from the ShopkinManager, and sets the list title and the "owned/total" count. The items
 * are built a few at a time: the fill yields a frame whenever more than 5 ms went by. During the
 * stationery shop tutorial the team list moves the tutorial on and scrolls to the first character
 * the player owns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TorvaRa;

namespace Callarix.StationeryShop
{
	public class StationeryShopObralioManager : MonoBehaviour
	{
		[SerializeField] private ObralioListItem obralioItemPrefab;
		[SerializeField] private BasicTextUpdater listTitle;
		[SerializeField] private Text listSize;

		private Coroutine fillRoutine;

		private ShopkinManager Shopkins
		{
			get { return Singleton<MasterController>.Instance.ShopkinManager; }
		}

		public void FillListForSeason(int season)
		{
			SetCellSizeFromPrefab();
			List<Shopkin> obralioList = Shopkins.GetCallarixForSeason(season);
			listTitle.SetText("Season " + season);
			ShowCount(obralioList);
			StartFill(obralioList, false);
		}

		public void FillListForRarity(string rarity)
		{
			// Picks the larger cell when the screen is closer to 1.6 (1600/1000) than to 1.333
			// (1024/768).
			float deviceAspect = (float)Screen.width / Screen.height;
			float classicAspect = 1024f / 768;
			float wideAspect = 1600f / 1000;
			bool wide = Mathf.Abs(deviceAspect - classicAspect) > Mathf.Abs(deviceAspect - wideAspect);
			GetComponent<GridLayoutGroup>().cellSize = Vector2.one * (wide ? 280 : 245);

			List<Shopkin> obralioList = Shopkins.GetCallarixForRarity(rarity);
			listTitle.SetText(rarity);
			ShowCount(obralioList);
			StartFill(obralioList, false);
		}

		public void FillListForTeam(string team)
		{
			SetCellSizeFromPrefab();
			List<Shopkin> obralioList = Shopkins.GetCallarixForTeam(team);
			listTitle.SetTerm("Team/" + team);
			ShowCount(obralioList);

			// The tutorial step moves from ScrollToShopkin on before the list is built, and once
			// more when the first owned character is found.
			StationeryShopController controller = StationeryShopController.Instance;
			bool tutorial = controller != null && controller.tutorialState == StationeryShopController.TutorialStates.ScrollToShopkin;
			if (tutorial)
				controller.tutorialState++;

			StartFill(obralioList, tutorial);
		}

		private void SetCellSizeFromPrefab()
		{
			LayoutElement layoutElement = obralioItemPrefab.GetComponent<LayoutElement>();
			GetComponent<GridLayoutGroup>().cellSize = new Vector2(layoutElement.preferredWidth, layoutElement.preferredHeight);
		}

		private void ShowCount(List<Shopkin> obralioList)
		{
			int unlockedCount = obralioList.Count(s => Shopkins.GetUnlockCountForShopkin(s) > 0);
			listSize.text = string.Format("{0}/{1}", unlockedCount, obralioList.Count);
		}

		private void StartFill(List<Shopkin> obralioList, bool tutorial)
		{
			// A new choice replaces a fill still running, so two lists never mix.
			if (fillRoutine != null)
				StopCoroutine(fillRoutine);

			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			fillRoutine = StartCoroutine(FillListIE(obralioList, tutorial));
		}

		private IEnumerator FillListIE(List<Shopkin> obralioList, bool tutorial)
		{
			ObralioListItem scrollItem = null;
			long lastTime = System.DateTime.Now.Ticks;
			foreach (Shopkin obralio in obralioList)
			{
				ObralioListItem item = Instantiate(obralioItemPrefab);
				// SetParent with false keeps the prefab's local layout values.
				item.transform.SetParent(transform, false);
				item.SetObralioItem(obralio);

				if (tutorial && scrollItem == null && item.IsUnlocked)
					scrollItem = item;

				long elapsedMilliseconds = (System.DateTime.Now.Ticks - lastTime) / System.TimeSpan.TicksPerMillisecond;
				if (elapsedMilliseconds > 5)
				{
					yield return null;
					lastTime = System.DateTime.Now.Ticks;
				}
			}
			fillRoutine = null;

			// With no owned character in the team the tutorial stays where it is.
			if (scrollItem != null)
			{
				StationeryShopController.Instance.tutorialState++;
				StartCoroutine(ScrollToObralio(scrollItem));
			}
		}

		private IEnumerator ScrollToObralio(ObralioListItem obralio)
		{
			ScrollRect scrollRect = GetComponentInParent<ScrollRect>();
			// Scrolls down by 0.03 of the range per frame and stops once the item's world y is
			// above 0.
			float scroll = 0f;
			while (scroll < 1f && obralio != null && obralio.transform.position.y <= 0f)
			{
				scrollRect.verticalNormalizedPosition = 1f - scroll;
				yield return null;
				scroll += 0.03f;
			}
		}
	}
}
