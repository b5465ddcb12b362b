/*
 * Routes list choices to either the character populator or the emoji populator, shows or hides the
 * item count, and for season and rarity lists sets the title material. Team and emote requests
 * share currentListType and are ignored when it matches the request. Season and rarity requests
 * always refill and clear currentListType.
 */
using UnityEngine;
using I2.Loc;
using TMPro;
using UnityEngine.UI;

namespace Callarix.StationeryShop
{
	public class StationeryShopGenericStickerListManager : MonoBehaviour
	{
		[SerializeField] StationeryShopEmojiPopulator emojiPopulator;
		[SerializeField] StationeryShopObralioManager obralioPopulator;

		[SerializeField] TextMeshProUGUI listTitle;
		[SerializeField] Transform listItemCount;

		[SerializeField] Material teamNameTitleMaterial;
		[SerializeField] Material stickerPackTitleMaterial;

		string currentListType;



		private void Start()
		{
		}

		public void FillListForSeason(int season)
		{
			currentListType = null;
			obralioPopulator.FillListForSeason(season);
			listItemCount.gameObject.SetActive(true);
			// Season and rarity lists use the team-name title material; team and emote lists leave
			// the material as it was.
			listTitle.fontSharedMaterial = teamNameTitleMaterial;
		}

		public void FillListForRarity(string rarity)
		{
			currentListType = null;
			obralioPopulator.FillListForRarity(rarity);
			listItemCount.gameObject.SetActive(true);
			listTitle.fontSharedMaterial = teamNameTitleMaterial;
		}


		public void FillListForTeam(string team)
		{
			// Choosing the same team twice in a row refills only once, because the type is
			// recorded before refilling.
			if (team.Equals(currentListType))
			{
				return;
			}
			currentListType = team;
			obralioPopulator.FillListForTeam(team);
			listItemCount.gameObject.SetActive(true);
		}

		public void FillListForEmotes(string type)
		{
			if (type.Equals(currentListType))
			{
				return;
			}
			currentListType = type;

			// Emote lists hide the item count that character lists show.
			listItemCount.gameObject.SetActive(false);
			emojiPopulator.FillList(type);

		}


	}
}
