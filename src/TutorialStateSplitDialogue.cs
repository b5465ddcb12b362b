/*
 * A dialogue state with a second message list. On the first trigger it shows
 * messagesTermsForReturningPlayers to returning players and messageTerms to everyone else, and
 * completes after either. Other triggers are ignored.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateSplitDialogue", menuName = "Callarix/TutorialState/SplitDialogue", order = 1)]
public class TutorialStateSplitDialogue : TutorialStateDialogue {
    /// <summary>
    /// Used only when the tutorial manager reports a returning player; subclasses read it as well.
    /// </summary>
    [SerializeField]
    protected string[] messagesTermsForReturningPlayers;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            if (TutorialManager.Instance.IsReturningPlayer) {
                DisplayMessages(messagesTermsForReturningPlayers, Complete);
            }
            else {
                DisplayMessages(messageTerms, Complete);
            }
            IncrementCounter(TutorialManager.TutorialStateTriggers.None);
            break;
        }
    }
}
