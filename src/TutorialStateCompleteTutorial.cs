/*
 * Ends the tutorial: on any trigger it completes and hides the tutorial hand. The constructor,
 * OnValidate and Reset all write the same milestone and analytics names, so edits to them in the
 * inspector are reverted.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TutorialStateCompleteTutorial", menuName = "Callarix/TutorialState/CompleteTutorial", order = 1)]
public class TutorialStateCompleteTutorial : TutorialStateBase {

    public TutorialStateCompleteTutorial() {
        milestone = "CompleteTutorial";
        analytic = "CompleteTutorial";
    }

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        Complete();
        TutorialManager.Instance.GetTutorialHandHub.Hide();
    }

    void OnValidate() {
        Reset();
    }

    void Reset() {
        milestone = "CompleteTutorial";
        analytic = "CompleteTutorial";
    }
}
