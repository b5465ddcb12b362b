using System.Collections;
using UnityEngine;

public class TutorialStateGiftButton : TutorialState
{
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

        // Setting the last gift time to the year 2000 makes IsGiftReady true at once, so the
        // tutorial gift can be claimed straight away.
        Singleton<GiftController>.Instance.ResetGiftTime();

        StartCoroutine(ShowGiftDelay());
    }

    /// <summary>
    /// animation to reveal the gift button again
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowGiftDelay()
    {
        // The button is shown one short frame after the reset has taken effect.
        yield return new WaitForSeconds(0.1f);

        Singleton<GiftController>.Instance.ShowGiftButton();
    }
}
