/*
 * Shows a closing message once no tutorial quest data remains. On the first trigger it shows the
 * messages unless the last played scene was the café. On returns and on panel or café events, it
 * shows them only when the tutorial manager has no current quest data. On quit, it completes
 * directly if no quest data remains.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateTutorialQuestsComplete", menuName = "Callarix/TutorialState/TutorialQuestsComplete", order = 1)]
public class TutorialStateTutorialQuestsComplete : TutorialStateDialogue {
    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch(trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            // When coming back from the café, the first trigger does nothing and the later
            // triggers show the messages.
            if (MasterController.Instance.LastPlayedScene == Scenes.Cafe) {
                return;
            }

            DisplayMessages(messageTerms, Complete);
            IncrementCounter(TutorialManager.TutorialStateTriggers.None);
            break;

        case TutorialManager.TutorialStateTriggers.OnReturnToOverworld:
        case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
        case TutorialManager.TutorialStateTriggers.OnQuestPanelClosed:
        case TutorialManager.TutorialStateTriggers.OnCafeOpened:
        case TutorialManager.TutorialStateTriggers.OnCustomisePanelClosed:
        // While a tutorial quest is still current, these triggers keep waiting.
        if (TutorialManager.Instance.GetCurrentTutorialQuestData() != null) {
            return;
        }

        if (RunOnce()) {
            return;
        }

        DisplayMessages(messageTerms, Complete);
        IncrementCounter(TutorialManager.TutorialStateTriggers.None);
        break;

        case TutorialManager.TutorialStateTriggers.OnApplicationQuit:
        // Quitting with no quest left completes the state without showing the messages.
        if (TutorialManager.Instance.GetCurrentTutorialQuestData() == null) {
            Complete();
        }
        break;
        }
    }
}
