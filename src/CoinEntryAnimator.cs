using UnityEngine;
using System.Collections;
using TorvaRa;

/// <summary>
/// Controls the coins animation in the blind bag can.
/// </summary>
public class CoinEntryAnimator : MonoBehaviour
{
    /// <summary>The animator for the coins as a group.</summary>
    [SerializeField]
    private Animator coinAnimator;

    /// <summary>The animator for the coin in the middle.</summary>
    [SerializeField]
    private Animator coinMiddle;

    /// <summary>The animator for the left coin.</summary>
    [SerializeField]
    private Animator coinLeft;

    /// <summary>The animator for the right coin.</summary>
    [SerializeField]
    private Animator coinRight;


    /// <summary>The camera.</summary>
    [SerializeField]
    private Camera camera;

    /// <summary>The coin appear sound.</summary>
    [SerializeField]
    private AudioClip coinAppearSound;

    /// <summary>The coin fly sound.</summary>
    [SerializeField]
    private AudioClip coinFlySound;

    /// <summary>Indicates if the coins have landed.</summary>
    private bool landed;


    /// <summary>The number of coins to animate. For debugging.</summary>
    [SerializeField]
    private int coins;

    /// <summary>Start the coin enter animation.</summary>
    [SerializeField]
    private bool debugEnter;

    /// <summary>Start the coin exit animation.</summary>
    [SerializeField]
    private bool debugExit;

    /// <summary>The blind bag.</summary>
    [SerializeField]
    private GameObject blindBag;

    /// <summary>The render texture.</summary>
    [SerializeField]
    private GameObject renderTex;

    /// <summary>
    /// Triggers the coins enter animation.
    /// </summary>
    /// <param name="numCoins">The number of coins to spawn.</param>
    public void TriggerCoinsEnter(int numCoins)
    {
        renderTex.transform.localPosition = Vector3.zero;
        camera.gameObject.SetActive(true);
        coinAnimator.enabled = true;
        coinAnimator.SetTrigger("enter");
        // The count is also stored so that the exit animation and the land logic can use it.
        coinAnimator.SetInteger("numCoins", numCoins);
        this.coins = numCoins;
    }

    /// <summary>
    /// Triggers the coins exit animation.
    /// </summary>
    public void TriggerCoinsExit()
    {
        landed = false;
        coinAnimator.enabled = true;
        coinAnimator.SetTrigger("exit");
        coinAnimator.SetInteger("numCoins", coins);
        // The offset is a fixed local distance from the blind bag. The render texture moves there
        // over 0.9s after a 0.2s delay.
        var targ = blindBag.transform.localPosition - new Vector3(754, 502);
        Hashtable args = new Hashtable();
        args["movetopath"] = false;
        args["position"] = targ;
        args["islocal"] = true;
        args["delay"] = .2f;
        args["time"] = .9f;
        args["easetype"] = "easeInQuad";
        // iTween is driven by a Hashtable of named options, so the key names must match exactly.
        iTween.MoveTo(renderTex, args);
    }

    /// <summary>
    /// Triggers a coin to fall.
    /// </summary>
    /// <param name="num">The ID of the coin to fall.</param>
    public void TriggerCoinFallAnim(int num)
    {
        landed = false;
        // Only IDs 0, 1 and 2 map to coins. Any other ID only resets the landed flag.
        switch (num)
        {
            case 0:
                coinMiddle.gameObject.SetActive(true);
                coinMiddle.SetBool("idle", false);
                coinMiddle.SetTrigger("fall");
                break;
            case 1:
                coinLeft.gameObject.SetActive(true);
                coinLeft.SetBool("idle", false);
                coinLeft.SetTrigger("fall");
                break;
            case 2:
                coinRight.gameObject.SetActive(true);
                coinRight.SetBool("idle", false);
                coinRight.SetTrigger("fall");
                break;
        }
    }

    /// <summary>
    /// Triggers a coin to land.
    /// </summary>
    /// <param name="num">The ID of the coin to land.</param>
    public void TriggerCoinLandAnim(int num)
    {
        // Landed is set before the switch, so idle posing can start even if the ID matches no
        // coin.
        landed = true;
        switch (num)
        {
            case 0:
                coinMiddle.SetTrigger("land");
                break;
            case 1:
                coinLeft.SetTrigger("land");
                break;
            case 2:
                coinRight.SetTrigger("land");
                break;
        }
        // With three coins, landing any one coin takes the side coins out of idle.
        if (coins == 3)
        {
            coinLeft.SetBool("idle", false);
            coinRight.SetBool("idle", false);
        }
    }

    /// <summary>
    /// Plays the coin appear sound.
    /// </summary>
    public void PlayCoinAppearSound()
    {
        MKAudioManager.Play(coinAppearSound);
    }

    /// <summary>
    /// Plays the coin fly sound.
    /// </summary>
    public void PlayCoinFlySound()
    {
        MKAudioManager.Play(coinFlySound);
    }

    /// <summary>
    /// Plays the blind bag.
    /// </summary>
    public void PlayBlindBag()
    {
    }

    /// <summary>
    /// Handles the debug triggers and randomly plays a pose on a landed coin.
    /// </summary>
    public void Update()
    {
        if (debugEnter)
        {
            // Each debug toggle is reset right after use, so it fires once per Inspector tick.
            debugEnter = false;
            TriggerCoinsEnter(coins);
        }

        if (debugExit)
        {
            debugExit = false;
            TriggerCoinsExit();
        }

        // There is about a 1 in 15 chance each frame, so poses happen at a rate that depends on
        // frame rate.
        if (landed && (Random.Range(0, 15) == 0))
        {
            // The upper bounds are exclusive, so coin is 0 to 2 and pose is 0 to 4.
            int coin = Random.Range(0, 3);
            int pose = Random.Range(0, 5);

            switch (coin)
            {
                case 0:
                    // Coins that have not fallen yet stay inactive and never pose.
                    if (coinMiddle.gameObject.activeSelf)
                    {
                        coinMiddle.SetTrigger("idle");
                        coinMiddle.SetTrigger("pose");
                        coinMiddle.SetInteger("poseNum", pose);
                    }
                    break;
                case 1:
                    if (coinLeft.gameObject.activeSelf)
                    {
                        coinLeft.SetTrigger("idle");
                        coinLeft.SetTrigger("pose");
                        coinLeft.SetInteger("poseNum", pose);
                    }
                    break;
                case 2:
                    if (coinRight.gameObject.activeSelf)
                    {
                        coinRight.SetTrigger("idle");
                        coinRight.SetTrigger("pose");
                        coinRight.SetInteger("poseNum", pose);
                    }
                    break;
            }
        }
    }
}
