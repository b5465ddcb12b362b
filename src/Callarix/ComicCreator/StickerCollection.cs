/*
 * Asset data for a sticker pack: its id, list order, iapId, icon and stickers.
 */
using UnityEngine;

namespace Callarix.ComicCreator
{
	public class StickerCollection : ScriptableObject
	{
		public string id;
		public int orderInList;
		public string iapId;
		public Sprite packIcon;
		public StickerDef[] stickers;
	}
}
