/*
 * Starts the tutorial: on any trigger it notifies the tutorial manager and then completes. The
 * constructor, OnValidate and Reset keep the milestone and analytics names at StartTutorial.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateStartTutorial", menuName = "Callarix/TutorialState/StartTutorial", order = 1)]
public class TutorialStateStartTutorial : TutorialStateBase {

    public TutorialStateStartTutorial() {
        milestone = "StartTutorial";
        analytic = "StartTutorial";
    }

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        TutorialManager.Instance.OnTutorialStart();
        Complete();
    }

    void OnValidate() {
        Reset();
    }

    void Reset() {
        milestone = "StartTutorial";
        analytic = "StartTutorial";
    }
}
