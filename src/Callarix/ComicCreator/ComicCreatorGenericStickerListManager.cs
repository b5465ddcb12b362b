/*
 * Routes requests for the shared sticker list either to the Obralio populator (teams, seasons,
 * rarities) or to the emoji populator (emote packs). It switches the title material and shows the
 * item count only for Obralio lists. currentListType remembers the last team or pack type so that
 * repeated requests skip rebuilding.
 */
using UnityEngine;
using TMPro;

namespace Callarix.ComicCreator
{
	public class ComicCreatorGenericStickerListManager : MonoBehaviour 
	{
		[SerializeField] private ComicCreatorEmojiPopulator emojiPopulator;
		[SerializeField] private ComicObralioListManager obralioPopulator;
		[SerializeField]private TextMeshProUGUI listTitle;
		[SerializeField]private Transform listItemCount;

		[SerializeField]private Material teamNameTitleMaterial;
		[SerializeField]private Material stickerPackTitleMaterial;

		
		/// <summary>
		/// Holds the last team name or pack type built, and null forces the next team or pack
		/// request to rebuild. Teams and pack types share this field and are compared as plain
		/// strings.
		/// </summary>
		private string currentListType;
		// Use this for initialization
		void Start () 
		{
		}

		/// <summary>
		/// Season and rarity lists always rebuild, and clear currentListType so the next team or pack request rebuilds.
		/// </summary>
		public void FillListForSeason (int season)
		{
			currentListType = null;
			obralioPopulator.FillListForSeason (season);
			listItemCount.gameObject.SetActive (true);
			listTitle.fontSharedMaterial = teamNameTitleMaterial;
		}

		public void FillListForRarity (string rarity)
		{
			currentListType = null;
			obralioPopulator.FillListForRarity (rarity);
			listItemCount.gameObject.SetActive (true);
			listTitle.fontSharedMaterial = teamNameTitleMaterial;
		}

		public void FillListForTeam (string team)
		{
			// For the same team as last time the list is already built, so nothing changes, not
			// even the title material.
			if (team.Equals (currentListType))
				return;

			currentListType = team;
			obralioPopulator.FillListForTeam (team);
			listItemCount.gameObject.SetActive (true);
			listTitle.fontSharedMaterial = teamNameTitleMaterial;
		}

        public void FillListForEmotes(string type)
        {
            if (type.Equals(currentListType))
                return;

            currentListType = type;
			// Pack lists hide the item count that Obralio lists show.
			listItemCount.gameObject.SetActive (false);

			emojiPopulator.FillList(type);
			listTitle.fontSharedMaterial = stickerPackTitleMaterial;
        }
	}
}
