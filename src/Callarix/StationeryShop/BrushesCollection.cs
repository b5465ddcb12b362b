/*
 * An asset that lists brushes sold under one store id, each with an effect prefab, a button sprite
 * and an unlock flag.
 */
using UnityEngine;

namespace Callarix.StationeryShop
{
	public class BrushesCollection : ScriptableObject
	{
		public string id;
		public string iapId;
		public BrushDef[] brushes;

		[System.Serializable]
		public struct BrushDef
		{
			public string id;
			public GameObject effect;
			public Sprite buttonImage;
			public bool alwaysUnlocked;
		}
	}
}
