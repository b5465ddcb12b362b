using UnityEngine;

[CreateAssetMenu(fileName = "TutorialStateCafePan", menuName = "Callarix/TutorialState/CafePan", order = 1)]
public class TutorialStateCafePan : TutorialStateBase
{
    /// <summary>
    /// checks if it's the click activated stuff, if so completes the state that was being requested.
    /// </summary>
    /// <param name="trigger"></param>
    protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
    {
        switch (trigger)
        {
            // Any other trigger is ignored; only None completes the state at once.
            case TutorialManager.TutorialStateTriggers.None:
                {
                    Complete();
                    break;
                }
        }      
    }
}
