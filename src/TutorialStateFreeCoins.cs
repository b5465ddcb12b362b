/*
 * Tutorial step that gives the player coins, with an optional short animation of coins flying from
 * the character to the bag. Unless iosOnlyState is set, RunState starts a coroutine that animates
 * when every scene reference is set and otherwise waits half a second. It then raises the coin
 * total, rechecks blind box progress and refreshes the blind box bar.
 */
using TorvaRa;
using System.Collections;
using UnityEngine;

public class TutorialStateFreeCoins : TutorialState
{
    [SerializeField]
    private int coinsToAdd;

    [SerializeField]
    private bool giveCoinsForBlindBoxPlusCloseToNext;

    [SerializeField]
    private Transform bagPosition;

    [SerializeField]
    private Transform characterPosition;

    [SerializeField]
    private GameObject coinPrefab;

    [SerializeField]
    private Transform coinParent;

    [SerializeField]
    private AudioClip coinSound;

    /// <summary>
    /// Runs the State
    /// </summary>
    public override void RunState()
    {
        base.RunState();

        if (iosOnlyState)
        {
            return;
        }

        StartCoroutine(RunCoinAdd());
    }

    /// <summary>
    /// check if we can animate
    /// </summary>
    /// <returns></returns>
    private bool AnimateCoins()
    {
        // The animation runs only when all four references are assigned, and missing any one of
        // them skips it.
        return coinPrefab != null && bagPosition != null && characterPosition != null && coinParent != null;
    }

    /// <summary>
    /// animates the coins flying to the button
    /// </summary>
    /// <returns></returns>
    private IEnumerator RunCoinAdd()
    {
        // add the coins to the bag
        if (AnimateCoins())
        {
            int coinCount = 4;
            var coinScale = coinPrefab.transform.localScale;

            GameObject[] coins = new GameObject[coinCount];

            // Four coins start 0.1 s apart. The last one starts at 0.3 s and is destroyed by about
            // 1.05 s, while the sound plays at 0.7 s as the first coin reaches the bag.
            for (int i = 0; i < coinCount; i++)
            {
                var coin = Instantiate(coinPrefab, characterPosition.position, Quaternion.identity);
                coin.transform.SetParent(coinParent);
                // Starts at zero scale so it stays hidden during its delay, and animateCoin scales
                // it in.
                coin.transform.localScale = Vector3.zero;
                coins[i] = coin;
                StartCoroutine(animateCoin(coin, i * 0.1f));
            }

            yield return new WaitForSeconds(0.7f);

            MKAudioManager.Play(coinSound);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (giveCoinsForBlindBoxPlusCloseToNext)
        {
            // With N as the unlock amount, the total becomes 2N - 3 whatever it was before. For
            // example, N = 100 with 20 coins gives 100 + 77 = 177 added, ending at 197.
            coinsToAdd = PlayerController.Instance.GetCoinAmountNeededForBlindBoxUnlock() + (PlayerController.Instance.GetCoinAmountNeededForBlindBoxUnlock() - 3 - PlayerController.Instance.TotalCoins);
        }

        // animate the coins to the bag and then add the coins
        PlayerController.Instance.SetPreviousProgress();
        PlayerController.Instance.IncreaseTotalCoins(coinsToAdd);
        PlayerController.Instance.CheckBlindBoxProgress(true);
        Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().SetBlindBoxBar(BlindBoxOpenPanel.ShopkinUnlockSources.Tutorial);

        yield return new WaitForSeconds(0.8f);

        yield return new WaitForSeconds(1f);
    }

    private IEnumerator animateCoin(GameObject coin, float delay)
    {
        yield return new WaitForSeconds(delay);

        var startScale = coinPrefab.transform.localScale;
        coin.transform.localScale = Vector3.zero;
        iTween.ScaleTo(coin, startScale, 0.2f);

        yield return new WaitForSeconds(0.1f);

        iTween.MoveTo(coin, bagPosition.position, 0.6f);

        yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(coin, Vector3.zero, 0.2f);

        yield return new WaitForSeconds(0.15f);

        Destroy(coin);
    }
}
