/*
 * Waits for the player to open the quest panel for a specific quest in quest slot 0, and can also
 * require the quest to be claimed. Initialise checks that slot. If it holds a different quest, or
 * a finished quest when no interaction is needed, Initialise sends the tutorial to a configured
 * later state and street. RunState waits on the first trigger and shows messages after a dialogue
 * break. It unlocks when the panel opens and completes when the panel closes or play is pressed,
 * once the interaction rule is satisfied.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateOpenTheQuestPanel", menuName = "Callarix/TutorialState/OpenTheQuestPanel", order = 1)]
public class TutorialStateOpenTheQuestPanel : TutorialStateLockforUIInteraction {

    /// <summary>
    /// Compared with the quest ID in slot 0, both in Initialise and on every dialogue break.
    /// </summary>
    [SerializeField]
    private string targetQuest;

    [Header("Quest Contingencies")]
    [SerializeField]
    private TutorialStateBase stateToSkipTo;
    [SerializeField]
    private Scenes streetToSkipTo;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            TutorialManager.Instance.TutorialWait();
            break;
        case TutorialManager.TutorialStateTriggers.OnDialogueBreak:
            QuestSlot storeSlot = QuestController.Instance.GetQuestSlot(0);

            // The quest might be missing as a result of an unclean shutdown. Our contingency is to just pretend we were interacting
            // With the quest as well!
            if (storeSlot.QuestID != targetQuest || (!mustInteractToComplete && storeSlot.IsComplete)) {
                Debug.LogError("Quest mismatch, assuming complete");
                interactionRequirementsMet = true;
            }

            if (RunOnce()) {
                return;
            }
            DisplayMessages(messageTerms, LockAllButThisButton);
            IncrementCounter(trigger);
            break;
        case TutorialManager.TutorialStateTriggers.OnQuestPanelOpened:
            LockUI(false);
            ToggleButtonPulse(false);
            break;
        case TutorialManager.TutorialStateTriggers.OnQuestClaimed:
            Debug.LogError("Quest claimed");
            interactionRequirementsMet = true;
            break;
        case TutorialManager.TutorialStateTriggers.OnQuestPanelClosed:
        case TutorialManager.TutorialStateTriggers.OnQuestPlayButtonPressed:
            // If interaction is required and the quest has not been claimed, the player is locked
            // back onto the quest button. Otherwise closing the panel or pressing play finishes
            // the state and hides the hand.
            if (mustInteractToComplete && !interactionRequirementsMet) {
                LockAllButThisButton();
            } else {
                Complete();
                TutorialManager.Instance.GetTutorialHandHub.Hide();
            }
            break;
        case TutorialManager.TutorialStateTriggers.OnApplicationQuit:
            // On quit, the state completes only if interaction was required and has been done;
            // otherwise it stays incomplete here.
            if (mustInteractToComplete && interactionRequirementsMet) {
                Complete();
            }
            break;
        default:
            break;
        }
    }

    public override void Initialise() {
        base.Initialise();
        TutorialManager.Instance.QuestPlayButtonOverride = true;
        QuestSlot storeSlot = QuestController.Instance.GetQuestSlot(0);

        // The quest might be missing as a result of an unclean shutdown. Our contingency is to skip to a later state.
        if (storeSlot.QuestID != targetQuest
            || (!mustInteractToComplete && storeSlot.IsComplete)) {
            if (storeSlot.QuestID != targetQuest) {
                Debug.LogError("Quest is incorrect, got " + storeSlot.QuestID + " expected " + targetQuest);
            } else {
                // This branch is reached only when mustInteractToComplete is false, so the message
                // always ends with incomplete.
                Debug.LogError("Quest " + storeSlot.QuestID + " is in incorrect state. Expected " + (mustInteractToComplete ? " complete" : "incomplete"));
            }

            // The skip is requested from inside this state's Initialise, and the street load below
            // still runs after it.
            TutorialManager.Instance.SetTutorialState(stateToSkipTo);
            if (streetToSkipTo != Scenes.None) {
                if (MasterController.Instance.currentGame != streetToSkipTo) {
                    MasterController.Instance.LoadStreet(streetToSkipTo);
                }
            }
        }
    }

    protected override void ToggleButtonPulse(bool pulse) {
        Debug.Log("Add code to make the quest exclaimation button show");
        base.ToggleButtonPulse(pulse);
    }

    protected override GameObject GetButton() {
        return PanelManager.Instance.GetPanel<HUDPanel>().GetQuestButton();
    }
}
