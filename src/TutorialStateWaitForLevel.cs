/*
 * Waits until the player reaches a configured level. Returning to the overworld or street, or
 * closing the level-up panel, sets the quest play-button override. Closing the quest panel,
 * pressing play or quitting completes the state once the current level is at least the target.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForLevel", menuName = "Callarix/TutorialState/WaitForLevel", order = 1)]
public class TutorialStateWaitForLevel : TutorialStateBase {
    [SerializeField]
    private int level;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.OnReturnToOverworld:
        case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
        case TutorialManager.TutorialStateTriggers.OnLevelUpPanelClosed:
            TutorialManager.Instance.QuestPlayButtonOverride = true;
            break;
        case TutorialManager.TutorialStateTriggers.OnQuestPanelClosed:
        case TutorialManager.TutorialStateTriggers.OnQuestPlayButtonPressed:
        case TutorialManager.TutorialStateTriggers.OnApplicationQuit:
            // Example: with level set to 5, a player at level 5 or higher completes here. At level
            // 4 the state waits for a later check.
            if (PlayerLevelController.Instance.CurrentLevel >= level) {
                Complete();
            }
            break;
        }
    }

    public override void Initialise() {
        base.Initialise();
    }
}
