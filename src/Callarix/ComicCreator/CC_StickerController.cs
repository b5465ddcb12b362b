/*
 * Builds two lookup tables from the serialized sticker collections when the component wakes. Each
 * sticker is appended to a list keyed by its category. Each distinct pack name gets one pack entry
 * whose id and display name are both that name. Both tables are created anew in Awake, so they
 * reflect only the collections assigned at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Callarix.ComicCreator
{
	[System.Serializable]
	public class StickerDef
	{
		public string id;
		public string category;
		public string packName;
		public bool alwaysUnlocked;
		
		/// <summary>
		/// The path is built from the given pack's id, not from this sticker's packName; e.g. pack
		/// id "animals" and sticker id "cat" give "Stickers/animals/cat".
		/// </summary>
		public string GetPath(StickerCollection pack)
		{
			return "Stickers/" + pack.id + "/" + id;
		}
	}	

	[System.Serializable]
	public class StickerPackDef
	{
		public string id;
		public string displayName;
	}

	public class ComicCreatorStickerPackManager : MonoBehaviour
	{
		public StickerCollection[] collections;
		
		private Dictionary<string, StickerPackDef> stickerPacks;
		private Dictionary<string, List<StickerDef>> stickerCategories;
		
		private void Awake()
		{
			stickerPacks = new Dictionary<string, StickerPackDef>();
			stickerCategories = new Dictionary<string, List<StickerDef>>();

			foreach(StickerCollection col in collections)
			{
				foreach(StickerDef s in col.stickers)
				{
					if(!stickerCategories.ContainsKey(s.category))
					{
						stickerCategories.Add(s.category, new List<StickerDef>());
					}
					stickerCategories[s.category].Add(s);

					// The first sticker seen with a given packName creates the pack entry; later
					// stickers with the same name leave it unchanged.
					if(!stickerPacks.ContainsKey(s.packName))
					{
						stickerPacks.Add(s.packName, new StickerPackDef{id = s.packName, displayName = s.packName});
					}
				}
			}
		}
	}
}
