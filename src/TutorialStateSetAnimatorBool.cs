/*
 * Tutorial step that, after the base run and unless iosOnlyState is set, sets the animator bool
 * parameter named by stateName to stateSet.
 */
using UnityEngine;

public class TutorialStateSetAnimatorBool : TutorialState
{
    [SerializeField]
    private Animator blindBagAnimator;

    [SerializeField]
    private string stateName;

    [SerializeField]
    private bool stateSet;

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

        blindBagAnimator.SetBool(stateName, stateSet);
    }
}
