/*
 * Shows or hides the earned-coin overlay for one end-game coin slot.
 */
using UnityEngine;

public class EndGameCoinImage : MonoBehaviour
{
	[SerializeField]
	private GameObject earnedCoin;

	public void Earned(bool earned)
	{
		earnedCoin.SetActive(earned);
	}
}
