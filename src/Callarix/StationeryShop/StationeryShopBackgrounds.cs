/*
 * An asset listing the selectable backdrops. Each entry has an id, an unlock id that is checked
 * against the player's unlocks, and an image name loaded from Resources under Backgrounds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.StationeryShop
{
	public class StationeryShopBackgrounds : ScriptableObject
	{
		[System.Serializable]
		public struct BackgroundDef
		{
			public string id;
			public string unlockID;
			public string imageName;
		}

		public List<BackgroundDef> backgrounds;
	}
}
