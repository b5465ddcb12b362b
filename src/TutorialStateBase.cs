using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Orginal base class for the TutorialState *** This is a base class not to be used directly, the child classes are the ones specified in
/// TutorialManager that we are using, see: TutorialStateCafePan for example.
/// The purpose is to allow us the ability to setup more descriptive custom functionality for our tutorial that sort of compartmentalizes differnt aspects and behaviours.
/// </summary>
public abstract class TutorialStateBase : ScriptableObject
{
    [SerializeField]
    public string milestone = string.Empty;
    [SerializeField]
    protected string analytic = string.Empty;
    [SerializeField]
    protected bool disablePanning = true;
    /// <summary>
    /// Marked non-serialized so the completion flag is not saved into the asset and starts false
    /// each time it is loaded.
    /// </summary>
    [System.NonSerialized]
    bool complete = false;
    [SerializeField]
    protected int stepIndex;

    public bool IsComplete { get { return complete; } }
    public bool IsMileStone { get { return !string.IsNullOrEmpty(milestone); } }
    public string Milestone { get { return milestone; } }
    public bool IsAnalytic { get { return !string.IsNullOrEmpty(analytic); } }

    protected void Complete()
    {
        // Because complete was just set, the IsComplete check below is always true.
        complete = true;

        if (IsComplete)
        {
            if (IsAnalytic)
            {
                Singleton<TutorialManager>.Instance.SendAnalytics(analytic, stepIndex);
            }


            // Analytics are sent before the milestone is saved, and both come before
            // UpdateProgress moves the tutorial on.
            if (IsMileStone)
            {
                Singleton<TutorialManager>.Instance.SaveMileStone(milestone);
            }

            Singleton<TutorialManager>.Instance.UpdateProgress();
        }
    }

    protected abstract void RunState(TutorialManager.TutorialStateTriggers trigger);

    /// <summary>
    /// calls the runstate, sort of has an explicit call although we could also do the run state.
    /// </summary>
    /// <param name="trigger"></param>
    void Tick(TutorialManager.TutorialStateTriggers trigger)
    {
        if (IsComplete)
        {
            // A run after completion is logged but not blocked; the state still runs.
            Debug.Log("Tutorial Status Triggered Called after Completed. Check Logic");
        }

        RunState(trigger);
    }

    /// <summary>
    /// Called by the State Machine, Trigger allows us to once again trigger a method above?
    /// </summary>
    /// <param name="trigger"></param>
    public void Trigger(TutorialManager.TutorialStateTriggers trigger = TutorialManager.TutorialStateTriggers.None)
    {
        Tick(trigger);
    }

    /// <summary>
    /// Does some setup, we have a LockOnStart thing as well.
    /// </summary>
    public virtual void Initialise()
    {
        // The serialized flag decides whether the camera is locked as each state starts.
        DisableCameraPanning(disablePanning);
    }

    /// <summary>
    /// called when a state may need to lock the camera for one of the derived tutorials
    /// </summary>
    /// <param name="disable"></param>
    protected virtual void DisableCameraPanning(bool disable)
    {
        Scenes game = Singleton<MasterController>.Instance.currentGame;

        // Only the overworld, street and cafe scenes handle this; in any other scene the call does
        // nothing.
        if ( game == Scenes.Shopville )
        {
            Singleton<OverworldCameraRayCaster>.Instance.DisableCameraPanning(disable);
        }
        else if(StoreSettingsController.IsStreet(game) || game == Scenes.Cafe )
        {
            Callarix.Hub.HubController.Instance.DisableCameraPanning(disable);    
        }
    }

    /// <summary>
    /// locked the ui for the state, may be different per the derived classes.
    /// </summary>
    /// <param name="locked"></param>
    protected virtual void LockUI(bool locked)
    {
        if (locked)
        {
            // A null list is passed, so no object is kept interactive.
            Singleton<MasterController>.Instance.LockUI((IEnumerable<Object>)null);
        }
        else
        {
            Singleton<MasterController>.Instance.UnlockUI();
        }
    }

}
