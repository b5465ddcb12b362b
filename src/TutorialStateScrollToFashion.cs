/*
 * Tutorial step whose run, after the base run and unless iosOnlyState is set, starts a coroutine
 * that only waits one second. Disabling the component does nothing.
 */
using System.Collections;
using UnityEngine;

public class TutorialStateScrollToFashion : TutorialState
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

        StartCoroutine(OnCompleteScrollToWrappedPresentBuildingIE());
    }

    private IEnumerator OnCompleteScrollToWrappedPresentBuildingIE()
    {
        yield return new WaitForSeconds(1f);
    }

    void OnDisable()
    {
        
    }
}
