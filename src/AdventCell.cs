/*
 * Drives one advent calendar cell. Initialise sets the reward image, the open or closed door and
 * the day label. Open switches the cell to its opened look and turns on the reveal particle.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AdventCell : MonoBehaviour 
{
	[SerializeField] TMP_Text dayText = default;
	[SerializeField] GameObject doorOpen = default;
	[SerializeField] GameObject doorClosed = default;
	[SerializeField] Image rewardSprite = default;
	[SerializeField] GameObject revealParticle = default;
	[SerializeField] Animator animator = default;

	public TMP_Text DayText { get { return dayText; } }
	public Image RewardSprite { get { return rewardSprite; } }

	/// <summary>
	/// The day label's existing text is used as a format string, and its first placeholder receives
	/// day + 1, so day 0 shows as 1.
	/// </summary>
	public void Initialise(Sprite sprite, bool isOpen = false, int day = 0)
	{
		//Set prize sprite
		rewardSprite.sprite = sprite;
		rewardSprite.preserveAspect = true;
		rewardSprite.gameObject.SetActive(!isOpen);

		doorOpen.SetActive(isOpen);

		//Set cell state
		doorClosed.SetActive(!isOpen);

		//Set cell text
		dayText.text = string.Format(dayText.text, day + 1);

		//Reset state
		revealParticle.SetActive(false);
	}

	public void Open()
	{
		//Open cell state
		rewardSprite.gameObject.SetActive(false);
		doorOpen.SetActive(true);
		doorClosed.SetActive(false);
		revealParticle.SetActive(true);
	}
}
