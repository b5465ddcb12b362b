/*
 * Tutorial steps that speak and then wait for a button: the counter class counts None triggers,
 * the dialogue class shows its message terms and completes when they end, and the lock class
 * fences the UI to one pulsing button. For the customise step, the first None trigger shows the
 * messages and then locks all but the customise button. Opening the panel unlocks the UI and marks
 * the panel as seen, and closing it afterwards completes the step. Initialise must run first,
 * since it fetches the button that locking uses.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TutorialStateClickButtonCustomise", menuName = "Callarix/TutorialState/ClickButtonCustomise", order = 1)]
public class TutorialStateClickButtonCustomise : TutorialStateLockforUIInteraction
{
    protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
    {
        switch (trigger)
        {
            case TutorialManager.TutorialStateTriggers.None:
                {
                    // Only the first None trigger does any work. The counter is bumped after the
                    // messages are requested, and an empty message list calls LockAllButThisButton
                    // at once.
                    if (RunOnce())
                    {
                        return;
                    }

                    DisplayMessages(messageTerms, LockAllButThisButton);

                    IncrementCounter(trigger);

                    break;
                }
            case TutorialManager.TutorialStateTriggers.OnCustomisePanelOpened:
                {
                    // Opening the panel lifts the lock and stops the pulse and hand. The flag
                    // records that the panel was seen.
                    LockUI(false);

                    interactionRequirementsMet = true;
                    break;
                }

            case TutorialManager.TutorialStateTriggers.OnCustomisePanelClosed:
                {
                    /// interactionRequirementsMet is only set true after we have looked at the CustomisePanel. We can be sure that we have only closed the panel after looking at it                    

                    if (interactionRequirementsMet)
                    {
                        Debug.Log("interactionRequirementsMet true");

                        LockUI(false);
                        Complete();
                    }
                    else
                    {
                        Debug.Log("interactionRequirementsMet false");
                        // Closing before the panel was ever opened puts the lock and pulse back.
                        LockAllButThisButton();
                    }
                
                    break;
                }
        }
    }


    protected override GameObject GetButton()
    {
        return Singleton<PanelManager>.Instance.GetPanel<HUDPanel>().GetCustomiseButton();
    }

   

    /// <summary>
    /// Unlike the parent version, this leaves camera panning alone. In the cafe it also disables
    /// the cafe's panel objects while locked and restores them on unlock.
    /// </summary>
    protected override void LockUI(bool locked)
    {
        if (locked)
        {
            Singleton<MasterController>.Instance.LockUI(button);
        }
        else
        {
            Singleton<MasterController>.Instance.UnlockUI();
        }

        if (Singleton<MasterController>.Instance.currentGame == Scenes.Cafe)
        {
            Singleton<CafeController>.Instance.DisablePanelObjects(locked);
        }

        // Locking starts the pulse and hand, and unlocking stops both.
        ToggleButtonPulse(locked);
    }

}


public abstract class TutorialStateLockforUIInteraction : TutorialStateDialogue
{
    protected abstract GameObject GetButton();

    [System.NonSerialized]
    protected GameObject button;
    /// <summary>
    /// Pulsing shows the tutorial hand at the button's position, and stopping hides it. button must
    /// already be set by Initialise.
    /// </summary>
    protected virtual void ToggleButtonPulse( bool pulse )
    {
        button.GetComponent<BetterButton>().Pulsing = pulse;

        if ( pulse == true )
        {
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.Show(button.transform.position, null, string.Empty);
        }
        else
        {
            Singleton<TutorialManager>.Instance.GetTutorialHandHub.Hide(null, "OnHideComplete");
        }
    }

    [System.NonSerialized]
    protected bool interactionRequirementsMet = false;

    [SerializeField]
    protected bool mustInteractToComplete;

    protected virtual void LockAllButThisButton()
    {
        LockUI( true );
        ToggleButtonPulse( true );
    }

    public override void Initialise()
    {
        base.Initialise();
        // Fetched after the base setup, because LockUI and ToggleButtonPulse read it.
        button = GetButton();
    }

    /// <summary>
    /// Locking always disables panning. Unlocking falls back to disablePanning, so a state with it
    /// set to false lets the camera move again.
    /// </summary>
    protected override void LockUI(bool locked)
    {
        if ( locked )
        {
            Singleton<MasterController>.Instance.LockUI( button );
        }
        else
        {
            Singleton<MasterController>.Instance.UnlockUI();
        }

        DisableCameraPanning(locked || disablePanning);
    }


}


// just keep count when we hit run
public class TutorialStateCounter : TutorialStateBase
{
    int counter = 0;
    protected int Counter { get { return counter; } }

    public override void Initialise ()
    {
	    base.Initialise();
        counter = 0;
    }

    /// <summary>
    /// True once the counter is above zero, which means after the first run.
    /// </summary>
    protected bool RunOnce()
    {
        if (Counter > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only None triggers count, and other triggers leave the counter unchanged.
    /// </summary>
    protected void IncrementCounter(TutorialManager.TutorialStateTriggers trigger = TutorialManager.TutorialStateTriggers.None)
    {
        switch (trigger)
        {
            case TutorialManager.TutorialStateTriggers.None:
                {
                        ++counter;
                    break;
                }
        }
    }

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
    {
        IncrementCounter();
    }

}





[CreateAssetMenu(fileName = "TutorialStateDialogue", menuName = "Callarix/TutorialState/Dialogue", order = 1)]
public class TutorialStateDialogue : TutorialStateCounter
{
    [SerializeField]
    protected string[] messageTerms;
    

    public override void Initialise()
    {
        base.Initialise();
    }

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger)
    {
        switch (trigger)
        {
            case TutorialManager.TutorialStateTriggers.None:
                {
                    if (RunOnce())
                    {
                        return;
                    }

                    DisplayMessages(messageTerms, OnMessagesComplete);

                    IncrementCounter();
                    break;
                }
        }
    }

    // event for the message state
    private void OnMessagesComplete()
    {
        // Restores this state's panning setting, then Complete sends any analytic, saves any
        // milestone and updates progress.
        DisableCameraPanning(disablePanning);
        Complete();
    }

    protected void DisplayMessages(string[] messages,  SpeechBubblePanel.OnTutorialComplete callback)
    {
        // Zero messages call back at once. One message uses the single-message view and more use
        // the multiple view, all voiced as Poppette.
        if (messages.Length < 1)
        {
            callback();
        }
        else if (messages.Length == 1)
        {
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage(messages[0], ShopkinRendererController.RendererCharacter.Poppette, callback);
        }
        else
        {
            Singleton<PanelManager>.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(messages, ShopkinRendererController.RendererCharacter.Poppette, callback);
        }
    }
}
