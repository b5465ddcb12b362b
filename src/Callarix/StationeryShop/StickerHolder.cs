/*
 * Data assets for sticker packs: a collection holds its stickers along with a list order, a
 * purchase id and an icon. Each sticker builds its Resources path from the pack's id.
 */
using UnityEngine;
using System;

namespace Callarix.StationeryShop
{
	public class StickerCollection : ScriptableObject
	{
		public string id;
		public int orderInList;
		public string iapId;
		public Sprite packIcon;
		public StickerDef[] stickers;
	}

	[Serializable]
	public class StickerDef
	{
		public string id;
		public string category;
		public string packName;
		
		public bool alwaysUnlocked = false;

		
		/// <summary>
		/// Joins the pack id and the sticker id under Stickers; for example, pack "p" and sticker
		/// "s" give "Stickers/p/s".
		/// </summary>
		public string GetPath(StickerCollection pack)
		{
			return "Stickers/" + pack.id + "/" + id;
		}
	}

}
