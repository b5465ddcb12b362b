/*
 * Passes one earned coin count to both the coin-image counter and the slider, so both show the
 * same result.
 */
using UnityEngine;

public class EndGameCoinReward : MonoBehaviour
{
	[SerializeField]
	private EndGameCoinSlider coinSlider;

	[SerializeField]
	private EndGameCoinCounter coinCounter;

	private int coins;

	public void SetCoinsEarned(int coins)
	{
		this.coins = coins;
		coinCounter.DisplayCoins(coins);
		coinSlider.SetValue(coins);
	}
}
