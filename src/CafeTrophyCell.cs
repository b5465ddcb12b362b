/*
 * Shows one trophy slot from the trophy controller. It displays the image for the slot's current
 * tier and sets a top sprite matched by name to the slot's trophy ID. It turns the question mark
 * off once the slot is not hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CafeTrophyCell : MonoBehaviour {

	[SerializeField] private Image[] trophyImages; //trophy image at current tier
	[SerializeField] private Image[] trophyTops;
	[SerializeField] private Sprite[] trophyTopSprites; //top sprites for trophies
	[SerializeField] private GameObject questionMark; //Only displayed if the trophy is hidden

	private TrophySlot trophySlot;
	public TrophySlot TrophySlot {
		get {
			return trophySlot;
		}
	}

	public void Initialize(int i) {
		Reload (i);
	}

	public void Reload(int i) {
		int tier = Singleton<TrophyController>.Instance.GetTrophySlot (i).TrophyTierIndex;
		// The tier index picks the entry in both arrays, so each must hold at least tier+1 images;
		// tier 2 shows trophyImages[2] and trophyTops[2].
		Image trophyImg = trophyImages [tier];
		Image trophyTop = trophyTops [tier];

		trophyImg.gameObject.SetActive (true);

		// Only trophyImages are toggled here; the other trophyTops keep their active state.
		foreach (Image image in trophyImages) {
			if (image != trophyImg) {
				image.gameObject.SetActive(false);
			}
		}

		trophyTop.sprite = GetTrophyTopSprite(Singleton<TrophyController>.Instance.GetTrophySlot (i).TrophyID);
		trophyTop.preserveAspect = true;
		CheckHidden (i);
	}

	private Sprite GetTrophyTopSprite(string name) {
		// Matches by sprite asset name. With no match, the error is logged and null is returned
		// and assigned as the sprite.
		Sprite t = System.Array.Find (trophyTopSprites, s => s.name == name);
		if (t == null) {
			Debug.LogError ("Could not find trophy top sprite: " + name);
		}
		return t;
	}

	private void CheckHidden(int i) {
		if (!Singleton<TrophyController>.Instance.GetTrophySlot (i).IsHidden) {
			questionMark.SetActive (false);
		}
	}

}
