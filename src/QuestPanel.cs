/*
 * Closes the quest tab panel, then notifies the tutorial manager that it closed.
 */
using UnityEngine;

public class QuestPanel : TabPanel
{
    public override void Close()
    {
        base.Close();
        Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnQuestPanelClosed);
    }
    
}
