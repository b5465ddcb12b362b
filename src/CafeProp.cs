/*
 * Reports whether a cafe prop is unlocked: the trophy slot named by trophyID must exist and have
 * reached tier index 4 or higher, otherwise the answer is false.
 */
using UnityEngine;

public class CafeProp : MonoBehaviour {

	[SerializeField] private string trophyID;
	private int requirement = 4; //Tier 5, index 4

	public bool IsPropUnlocked() {
		TrophySlot slot = Singleton<TrophyController>.Instance.FindTrophySlotByName(trophyID);
		if (slot != null) {
			if (slot.TrophyTierIndex >= requirement) {
				return true;
			}
		}
		return false;
	}
}
