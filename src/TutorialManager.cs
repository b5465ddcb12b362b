/*
 * Runs the first-time tutorial as an ordered array of states, storing the current index,
 * milestone, cap and path flags in player prefs. Launch calls Initialise, then
 * ResumeFromMileStone, then UpdateProgress. UpdateProgress moves the index forward and initialises
 * the next state, or completes the tutorial once the index passes the cap. Game events reach the
 * current state through TriggerTutorialStateUpdate. A short path lowers the cap at start, then
 * jumps to the last states. Steps, start and completion are reported to analytics, tagged short or
 * long.
 */
using System.Collections;
using System.Collections.Generic;
using TorvaRa;
using Callarix.Hub;
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    /// <summary>
    /// Pairs a quest objective with the scene it targets, for the quest the tutorial is currently
    /// showing.
    /// </summary>
    public class TutorialQuestData
    {
        public ObjectiveType objectiveType;
        public Scenes scene;

        public TutorialQuestData(ObjectiveType objectiveType, Scenes scene)
        {
            this.objectiveType = objectiveType;
            this.scene = scene;
        }
    }

    public bool showAds;

    public enum TutorialStateTriggers
    {
        None,
        OnReturnToOverworld,
        OnReturnToStreet,
        OnGameEntered,
        OnGameComplete,
        OnGameExited,
        OnEndGamePanelOpened,
        OnEndGamePanelClosed,
        OnQuestPanelOpened,
        OnQuestComplete,
        OnQuestClaimed,
        OnQuestPanelClosed,
        OnUnlockPanelOpened,
        OnUnlockClaimed,
        OnUnlockPanelClosed,
        OnLevelUp,
        OnLevelUpPanelClosed,
        OnCafeOpened,
        OnGetItemsPanelOpened,
        OnGetItemsPanelClosed,
        OnCustomisePanelOpened,
        OnCustomisePanelClosed,
        OnHUDPanelOpened,
        OnQuestPlayButtonPressed,
        OnGiftBoxOpened,
        OnGiftBoxClosed,
        OnDialogueBreak,
        OnApplicationLaunched,
        OnApplicationQuit
    }

    [SerializeField]
    TutorialHandHub tutorialHandHub;
    public TutorialHandHub GetTutorialHandHub { get { return tutorialHandHub; } }

    #region Constants

    public const string DefaultState_StartTutorial = "StartTutorial";
    public const string DefaultState_CompleteTutorial = "CompleteTutorial";

    const int CURRENT_TUTORIAL_VERSION = 5;
    const int NEW_WORLD_ORDER_TUTORIAL_VERSION = 3;

    const string PLAYER_PREFS_LAST_COMPLETED_TUTORIAL_VERSION = "TutorialVersionCompleted";

    const string PLAYER_PREFS_TUTORIAL_STATE_OLD = "TutorialState";
    const string PLAYER_PREFS_OLD_TUTORIAL_SHOWN = "tutorial_shown";

    const string PLAYER_PREFS_PLAYED_BEFORE_NEW_WORLD_ORDER = "PlayedBeforeCallarixWorld3.0.0";
    const string PLAYER_PREFS_LAST_RUN_TUTORIAL_VERSION = "TutorialVersionLastRun";

    #endregion

    [Header("New Tutorial Code")]
    [SerializeField]
    public TutorialStateBase[] tutorialStates;

    /// <summary>
    /// Names the last milestone state reached; resume looks it up by name, not by index.
    /// </summary>
    ObservablePrefString currentTutorialMilestone;
    ObservablePrefBool isReturningPlayer;
    /// <summary>
    /// Starts at -1 for a new player; UpdateProgress raises it to 0 for the first state.
    /// </summary>
    public ObservablePrefInt currentTutorialStateIndex;
    ObservablePrefInt lastRunTutorialVersion;

    /// <summary>
    /// Cap on the state index; reaching it counts as complete. The short path lowers it to
    /// ShorterTutorialEndStateIndex.
    /// </summary>
    ObservablePrefInt maxTutorialIndex;
    [SerializeField]
    int ShorterTutorialEndStateIndex;
    ObservablePrefBool shortTutorial;

    public bool IsTutorialComplete
    {
        get
        {
            // Complete when every state is done and the level has reached
            // maxLevelPossibleInTutorial, or when the index has reached a positive cap.
            return ((int)currentTutorialStateIndex >= tutorialStates.Length && PlayerLevelController.Instance.CurrentLevel >= maxLevelPossibleInTutorial) ||
                ((int)maxTutorialIndex > 0 && (int)currentTutorialStateIndex >= (int)maxTutorialIndex);
        }
    }

    public bool IsTutorialActive
    {
        get;
        protected set;
    }

    public bool IsReturningPlayer
    {
        get { return isReturningPlayer.Value; }
    }

    bool tutorialHasBeenLaunched;

    void Start()
    {
        Initialise();
    }

    public void Initialise()
    {
        // Guarded so that Start and ResumeTutorialOnLaunch can both call it in either order.
        if (initialised)
        {
            return;
        }
        initialised = true;

        currentTutorialMilestone = new ObservablePrefString("CurrentTutorialMilestone", string.Empty);
        currentTutorialStateIndex = new ObservablePrefInt("TutorialStateVersioned", -1);
        maxTutorialIndex = new ObservablePrefInt("MaxTutorialLevel", -1);

        shortTutorial = new ObservablePrefBool("IsShortTutorial", false);

        // With no stored cap, defaults to the state count, so the last state still runs. For
        // example, 30 states give a cap of 30.
        maxTutorialIndex.Value = (int)maxTutorialIndex == -1 ? tutorialStates.Length : (int)maxTutorialIndex;


        // Defaults to the current version, so an install with no stored value counts as the newest
        // version in the checks below.
        lastRunTutorialVersion = new ObservablePrefInt(PLAYER_PREFS_LAST_RUN_TUTORIAL_VERSION, CURRENT_TUTORIAL_VERSION);

        if (CheckForReturningPlayer(lastRunTutorialVersion))
        {
            ResetTutorial();
        }
        // Players at level 4 or above skip the tutorial: the index goes past the last state and
        // the final milestone is stored.
        if (PlayerLevelController.Instance.CurrentLevel >= 4)
        {
            currentTutorialStateIndex.Value = tutorialStates.Length;
            currentTutorialMilestone.Value = tutorialStates[tutorialStates.Length - 1].Milestone;
            IsTutorialActive = false;
            return;
        }
        else if (!IsTutorialComplete)
        {
            IsTutorialActive = true;
            GiftController.Instance.HideGiftButton();
            if (lastRunTutorialVersion.Value < CURRENT_TUTORIAL_VERSION)
            {
                switch (lastRunTutorialVersion.Value)
                {
                    case NEW_WORLD_ORDER_TUTORIAL_VERSION:
                        // Moves older version-3 saves at level 3 forward by two states when their
                        // index is 22 or below. For example, 20 becomes 22.
                        if ((int)currentTutorialStateIndex <= 22 && PlayerLevelController.Instance.CurrentLevel == 3)
                        {
                            currentTutorialStateIndex.Value += 2;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        InitialiseTutorialQuest();
        // Subscribed only when Initialise reaches this point, so level-4 players never get
        // level-up triggers.
        PlayerLevelController.Instance.OnPlayerLevelUp += PlayerLevelUpSubscriber;
    }

    public void SendAnalytics(string analyticEvent, int stepIndex)
    {
        if (string.IsNullOrEmpty(analyticEvent))
        {
            return;
        }

        switch (analyticEvent)
        {
            case DefaultState_StartTutorial:
                MKAnalytics.TutorialStart("FTU");
                break;
            case DefaultState_CompleteTutorial:
                MKAnalytics.TutorialComplete("FTU");
                break;
            default:
                // Any other event name is sent as a numbered step, together with the
                // returning-player flag.
                MKAnalytics.TutorialStep("FTU", stepIndex,
                    new Dictionary<string, object>()
                    { { "tutorial_step", analyticEvent }, { "returning_player", IsReturningPlayer } });
                break;
        }
    }

    public void SaveMileStone(string mileStone)
    {
        currentTutorialMilestone.Value = mileStone;
    }

    void SetTutorialStateIndex(int index)
    {
        currentTutorialStateIndex.Value = index;
    }

    public void SetTutorialState(TutorialStateBase state)
    {
        // If the state isn't found, the index is unchanged, and UpdateProgress still advances it
        // by one.
        for (int i = 0; i < tutorialStates.Length; i++)
        {
            if (tutorialStates[i] == state)
            {
                SetTutorialStateIndex(i);
                break;
            }
        }
        // Moves to the state after the one passed in. For example, passing state 6 starts state 7.
        UpdateProgress();
    }

    void ResetTutorial()
    {
        SetTutorialStateIndex(-1);
        SaveMileStone(string.Empty);
    }

    public void OnTutorialStart()
    {
        // The Unity Analytics decision chooses the path: true keeps the long path, false caps the
        // tutorial at ShorterTutorialEndStateIndex.
        if (UnityEngine.Analytics.TutorialManager.GetDecision())
        {
            MKLog.Log("playing normal tutorial", "yellow");
            MKAnalytics.TutorialType("long");
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialStart("long");
            shortTutorial.Value = false;
        }
        else
        {
            maxTutorialIndex.Value = ShorterTutorialEndStateIndex;
            maxTutorialIndex.Save();
            shortTutorial.Value = true;
            shortTutorial.Save();
            MKLog.Log("Playing shorter tutorial", "yellow");
            MKAnalytics.TutorialType("short");
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialStart("short");
        }

        shortTutorial.Save();

        Debug.Log(isReturningPlayer.Value ? "Is Returning Player" : "Is NOT a Returning Player");
    }

    bool CheckForReturningPlayer(int version)
    {
        bool hasOldSaveData = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount() > 0;
        bool isNewTutorialVersion = version >= NEW_WORLD_ORDER_TUTORIAL_VERSION;

        // The computed value is used as the default for the stored flag. It is true only for
        // players with unlocked callarix whose last-run version is below 3.
        isReturningPlayer = new ObservablePrefBool(PLAYER_PREFS_PLAYED_BEFORE_NEW_WORLD_ORDER, hasOldSaveData && !isNewTutorialVersion);
        return isReturningPlayer.Value;
    }

    void ResumeFromMileStone()
    {
        if (IsTutorialActive)
        {
            // Without a stored milestone, progress goes on from the saved index.
            if (string.IsNullOrEmpty(currentTutorialMilestone))
            {
                resumeFromMilestone = false;
            }
            else
            {
                // Matches only states marked as milestones, and the name must match exactly.
                int id = System.Array.FindIndex(tutorialStates, x => x.IsMileStone && x.Milestone == currentTutorialMilestone);
                if (id != -1)
                {
                    resumeFromMilestone = true;
                    SetTutorialStateIndex(id);
                }
                else
                {
                    resumeFromMilestone = false;
                }
                // From state 20 onward, ads and the gift button come back even though the tutorial
                // is still running.
                if ((int)currentTutorialStateIndex >= 20)
                {
                    showAds = true;
                    GiftController.Instance.ShowGiftButton();
                }
            }
        }
        else
        {
            resumeFromMilestone = false;
            showAds = true;
            GiftController.Instance.ShowGiftButton();
        }
    }

    bool resumeFromMilestone;

    bool initialised;

    public void UpdateProgress()
    {
        // Indexes -1 and 0 both count as a fresh start, and the version isn't updated in that
        // case.
        if ((int)currentTutorialStateIndex < 1)
        {
            Debug.Log("Start Tutorial From Scratch");
        }
        else if (resumeFromMilestone)
        {
            Debug.Log("Resuming from Milestone: " + (string)currentTutorialMilestone);
            resumeFromMilestone = false;
        }
        else
        {
            UpdateLastRunTutorialVersion();
        }

        // After a milestone resume, this step starts the state after the milestone. For example, a
        // milestone at 7 resumes at 8.
        currentTutorialStateIndex.Value++;

        if (shortTutorial.Value)
        {
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialStep(currentTutorialStateIndex.Value, "short");
        }
        else
        {
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialStep(currentTutorialStateIndex.Value, "long");
        }
        if (!IsTutorialComplete)
        {
            IsTutorialActive = true;
            // Each state is initialised once on entry and then given an empty trigger, so it can
            // act right away.
            tutorialStates[currentTutorialStateIndex].Initialise();
            TriggerTutorialStateUpdate(TutorialStateTriggers.None);
        }
        else
        {
            CompleteTutorial();
        }
    }

    void CompleteTutorial()
    {
        // The short path jumps to the closing states instead of finishing. For example, with 30
        // states and a cap of 12, reaching 12 sets the index to 28 and the cap to 30.
        // UpdateProgress then runs state 29, which is below both limits.
        if (shortTutorial.Value && (int)currentTutorialStateIndex < tutorialStates.Length - 3)
        {
            currentTutorialStateIndex.Value = tutorialStates.Length - 2;
            maxTutorialIndex.Value = tutorialStates.Length;
            Singleton<PanelManager>.Instance.ShowPanel<QuestPanel>();
            UpdateProgress();
            return;
        }

        var hubId = Singleton<MasterController>.Instance.currentGame;
        // Passes false to DisableCameraPanning on the controller for the current hub, Shopville or
        // a street or cafe hub.
        if (hubId == Scenes.Shopville)
        {
            Singleton<OverworldCameraRayCaster>.Instance.DisableCameraPanning(false);
        }
        else if (StoreSettingsController.IsStreet(hubId) || hubId == Scenes.Cafe)
        {
            HubController.Instance.DisableCameraPanning(false);
        }

        IsTutorialActive = false;
        // Stores the completed version and removes the older tutorial keys, so old saves don't
        // bring the tutorial back.
        MKPlayerPrefs.SetInt(PLAYER_PREFS_LAST_COMPLETED_TUTORIAL_VERSION, CURRENT_TUTORIAL_VERSION);
        if (shortTutorial.Value)
        {
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialComplete("short");
        }
        else
        {
            UnityEngine.Analytics.Experimental.AnalyticsEvent.TutorialComplete("long");
        }

        CleanUpOldTutorialPlayerPrefs();
        GiftController.Instance.ShowGiftButton();
        showAds = true;
        Singleton<AdventCalendarController>.Instance.CheckAventCalendar();
    }

    public void TriggerTutorialStateUpdate(TutorialStateTriggers trigger = TutorialStateTriggers.None)
    {
        // Before the launch runs the first state (index -1) there is no state to reach.
        if (!IsTutorialComplete && (int)currentTutorialStateIndex >= 0)
        {
            // The quest index moves forward before the state sees the claim, so the state reads
            // the next tutorial quest.
            if (trigger == TutorialStateTriggers.OnQuestClaimed)
            {
                IncrementTutorialQuestIndex();
            }
            tutorialStates[currentTutorialStateIndex].Trigger(trigger);
        }
    }

    public bool ResumeTutorialOnLaunch()
    {
        // Runs only once per session, and only below level 5. It returns whether the launch has
        // happened, including from an earlier call.
        if (!tutorialHasBeenLaunched && PlayerLevelController.Instance.CurrentLevel < 5)
        {
            Initialise();
            ResumeFromMileStone();
            if (IsTutorialActive || MKPlayerPrefs.GetInt(PLAYER_PREFS_LAST_COMPLETED_TUTORIAL_VERSION, 0) < CURRENT_TUTORIAL_VERSION)
            {
                UpdateProgress();
            }
            tutorialHasBeenLaunched = true;
            TriggerTutorialStateUpdate(TutorialStateTriggers.OnApplicationLaunched);
        }
        return tutorialHasBeenLaunched;
    }

    void ValidateTutorialState()
    {
        if (IsTutorialComplete)
        {
            return;
        }
    }

    void UpdateLastRunTutorialVersion()
    {
        lastRunTutorialVersion.Value = CURRENT_TUTORIAL_VERSION;
    }

    bool HasCompletedOlderVersionedTutorial()
    {
        return MKPlayerPrefs.HasKey(PLAYER_PREFS_LAST_COMPLETED_TUTORIAL_VERSION)
            && MKPlayerPrefs.GetInt(PLAYER_PREFS_LAST_COMPLETED_TUTORIAL_VERSION, 0) < CURRENT_TUTORIAL_VERSION;
    }

    void CleanUpOldTutorialPlayerPrefs()
    {
        MKPlayerPrefs.DeleteKey(PLAYER_PREFS_TUTORIAL_STATE_OLD);
        MKPlayerPrefs.DeleteKey(PLAYER_PREFS_OLD_TUTORIAL_SHOWN);
    }

    const string PLAYER_PREFS_TUTORIAL_QUEST_INDEX = "TutorialQuestIndex";

    ObservablePrefInt tutorialQuestIndex;
    public int TutorialQuestIndex { get { return tutorialQuestIndex; } }

    TutorialQuestData[] tutorialQuestdata;

    void InitialiseTutorialQuest()
    {
        // Index into the fixed tutorial quest list, stored across sessions. It moves forward on
        // each OnQuestClaimed trigger.
        tutorialQuestIndex = new ObservablePrefInt(PLAYER_PREFS_TUTORIAL_QUEST_INDEX, 0);
        tutorialQuestdata = new TutorialQuestData[]
        {
            new TutorialQuestData(ObjectiveType.Common_PlayGame, Scenes.CandyShop),
            new TutorialQuestData(ObjectiveType.Common_UnlockShop, Scenes.None),
            new TutorialQuestData(ObjectiveType.Common_BuyFurniture, Scenes.Cafe)
        };
    }

    public TutorialQuestData GetCurrentTutorialQuestData()
    {
        // Returns null outside the tutorial, before initialisation, and after all three quests
        // have been claimed.
        if (!IsTutorialActive || tutorialQuestIndex == null || tutorialQuestdata == null || (int)tutorialQuestIndex >= tutorialQuestdata.Length)
        {
            return null;
        }
        return tutorialQuestdata[tutorialQuestIndex];
    }

    public void IncrementTutorialQuestIndex()
    {
        tutorialQuestIndex.Value++;
    }

    void PlayerLevelUpSubscriber()
    {
        if (IsTutorialActive)
        {
            TriggerTutorialStateUpdate(TutorialStateTriggers.OnLevelUp);
        }
    }


    [SerializeField]
    int maxLevelPossibleInTutorial = 4;

    public int GetKeyCountForShopkinCount()
    {
        if (IsReturningPlayer)
        {
            var count = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount();

            // Reward tiers for returning players. For example, 260 unlocked callarix give 75 keys
            // and 120 give 10. New players always get 10.
            if (count >= 300)
            {
                return 100;
            }
            else if (count >= 250)
            {
                return 75;
            }
            else if (count >= 200)
            {
                return 50;
            }
            else if (count >= 150)
            {
                return 20;
            }
            else
            {
                return 10;
            }
        }
        else
        {
            return 10;
        }
    }

    public bool QuestPlayButtonOverride { get; set; }

    [SerializeField]
    float dialogueWaitTime = 1f;

    public void TutorialWait()
    {
        StartCoroutine(TutorialWaitIE());
    }

    IEnumerator TutorialWaitIE()
    {
        // Holds the UI lock for dialogueWaitTime, then releases it before sending the
        // dialogue-break trigger to the current state.
        Singleton<MasterController>.Instance.LockUI();
        yield return new WaitForSeconds(dialogueWaitTime);
        Singleton<MasterController>.Instance.UnlockUI();
        TriggerTutorialStateUpdate(TutorialStateTriggers.OnDialogueBreak);
    }

    void OnApplicationQuit()
    {
        TriggerTutorialStateUpdate(TutorialStateTriggers.OnApplicationQuit);
    }
}
