/*
 * One store of the streets, as a data asset under Resources/StoreSettings/: the minigame it opens,
 * the street it stands on, its key price, its difficulty (0 to 1, shown on the unlock panel) and
 * the score thresholds that each earn one more coin. Whether the player has unlocked it is saved in
 * the player's prefs; a store can start unlocked, and a running event can open it for its length.
 */
using System;
using UnityEngine;

namespace Callarix
{
	[CreateAssetMenu(fileName = "StoreSettings", menuName = "Callarix/StoreSettings", order = 1)]
	public class StoreSettings : ScriptableObject
	{
		public Scenes Game;
		public Scenes Street;
		public int KeyCost;
		[Range(0f, 1f)]
		public float Difficulty;
		/// <summary>
		/// Ascending scores; reaching each earns one coin more than the one before.
		/// </summary>
		public int[] CoinScores = new int[0];

		[SerializeField]
		private bool unlockedByDefault;

		/// <summary>
		/// Set while an event opens this store; not saved, so it lasts only this session.
		/// </summary>
		[NonSerialized]
		public bool eventUnlocked;

		private ObservablePrefBool unlocked;

		public string UnlockedPrefKey
		{
			get { return "StoreSettings_Unlocked_" + Game; }
		}

		/// <summary>
		/// Open to play: bought (or open from the start), or opened by a running event. Setting it
		/// saves the bought state; an event does not change it.
		/// </summary>
		public bool Unlocked
		{
			get
			{
				if (eventUnlocked)
				{
					return true;
				}
				return unlocked != null ? unlocked.Value : unlockedByDefault;
			}
			set
			{
				if (unlocked == null)
				{
					Initialize();
				}
				unlocked.Value = value;
			}
		}

		/// <summary>
		/// Reads the saved unlock state (the asset's default when nothing is saved).
		/// </summary>
		public void Initialize()
		{
			unlocked = new ObservablePrefBool(UnlockedPrefKey, unlockedByDefault);
		}
	}
}
