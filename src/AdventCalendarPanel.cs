/*
 * Shows the advent calendar grid and lets the player claim the next day's reward. Cells are set up
 * once, on first show, from the controller's reward types and unlock count. Claiming opens the
 * cell at index UnlockCount, plays a sound and disables the button; one second later it closes the
 * panel and tells the controller to claim.
 */
using System.Collections;
using I2.Loc;
using TorvaRa;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class AdventCalendarPanel : Panel
{
    [SerializeField]
    [Header("Advent Calendar")]
    private Sprite[] rewardSprites;
    [SerializeField] private AdventCell[] adventCells;

    [SerializeField] private BetterButton claimButton;

    [SerializeField] private AudioClip claimClip;

    private bool initialised;

    private void Initialise()
    {
        if (this.initialised)
            return;

        for (int i = 0; i < this.adventCells.Length; i++)
        {
            // The reward type's integer value indexes rewardSprites, and the flag is true only
            // below UnlockCount, so with UnlockCount 3 cells 0 to 2 receive true.
            this.adventCells[i].Initialise(
                rewardSprites[(int)Singleton<AdventCalendarController>.Instance.Rewards[i].Type], 
                i < Singleton<AdventCalendarController>.Instance.UnlockCount, i);
        }

        this.claimButton.Interactable = true;

        this.initialised = true;
    }

    protected override void OnShow()
    {
        base.OnShow();
        this.Initialise();
    }

    public void ClaimReward()
    {
        this.adventCells[Singleton<AdventCalendarController>.Instance.UnlockCount].Open();
        MKAudioManager.Play(this.claimClip, false, 1f, -1f, default(Vector3));
        StartCoroutine(ClaimRewardIE());
        this.claimButton.Interactable = false;
    }

    private IEnumerator ClaimRewardIE()
    {
        yield return new WaitForSeconds(1f);
        Close();
        Singleton<AdventCalendarController>.Instance.ClaimReward();
    }
}
