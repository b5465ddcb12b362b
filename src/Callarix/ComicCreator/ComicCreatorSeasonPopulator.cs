/*
 * On first enable only, fills its container with one button per season reported by ShopkinManager,
 * titled "Season N". A click goes to ComicCreatorController.ShowCallarixForSeason.
 */
using UnityEngine;
using Callarix;
using TMPro;

namespace Callarix.ComicCreator
{
	public class ComicCreatorSeasonPopulator : MonoBehaviour 
	{
		[SerializeField]private DelegateListButton seasonButtonPrefab;
		[SerializeField]private ComicCreatorController gameController;

		private bool filled;

		void OnEnable ()
		{
			if (!filled)
				FillList ();
		}

		private void FillList()
		{
			filled = true;
			foreach (Transform child in transform)
			{
				Destroy (child.gameObject);
			}

			bool blueRow = false;
			foreach (int season in Singleton<MasterController>.Instance.ShopkinManager.GetSeasons())
			{
				DelegateListButton item = Instantiate (seasonButtonPrefab);
				// Assigning parent keeps the world transform, so localScale is reset to one
				// afterwards.
				item.transform.parent = transform;
				item.transform.localScale = Vector3.one;
				item.name = "Season " + season;
				TextMeshProUGUI text = item.GetComponentInChildren<TextMeshProUGUI>();
				text.text = item.name;
				// Alternates text color per row: the odd rows turn blue.
				if (blueRow)
					text.color = Color.blue;

				blueRow = !blueRow;

				// Copied per iteration so each listener captures its own season number.
				int seasonNum = season;
				item.onClickEvent.AddListener(() => OnSeasonClick(seasonNum));
			}
		}

		public void OnSeasonClick(int season)
		{
			Debug.Log ("On Click " + season);
			gameController.ShowCallarixForSeason (season);
		}
	}

}
