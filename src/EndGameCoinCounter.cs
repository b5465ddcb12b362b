/*
 * Lights the first N coin images for an end-game result, where N is the absolute coin count capped
 * at the number of images. Disabling resets every image.
 */
using UnityEngine;

public class EndGameCoinCounter : MonoBehaviour
{
	[SerializeField]
	private EndGameCoinImage[] coinsObjects;

	private int coinEarned;

	public void DisplayCoins(int coins)
	{
		// -3 and 3 both light three coins; 12 with ten images lights all ten.
		int shownCoins = Mathf.Clamp(Mathf.Abs(coins), 0, coinsObjects.Length);
		for (int i = 0; i < shownCoins; i++)
		{
			coinsObjects[i].Earned(true);
		}
	}

	private void OnDisable()
	{
		Initialize();
	}

	private void OnEnable()
	{
	}

	private void Initialize()
	{
		for (int i = 0; i < coinsObjects.Length; i++)
		{
			coinsObjects[i].Earned(false);
		}
	}
}
