/*
 * Shows one quest slot in the quest list. Initialize binds the slot, finds the QuestSubPanel used
 * for quest giver sprites and calls Reload. While enabled, the cell subscribes to the controller's
 * slot reload event so it refreshes itself. Reload sets the visible state, texts and buttons from
 * the slot, and Update rewrites the countdown texts every frame. The button handlers forward to
 * QuestController or to MasterController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestCell : MonoBehaviour
{
    private QuestSubPanel questSubPanel;
    private QuestSlot questSlot;

    public Action OnClaim;

    [SerializeField]
    private bool isEventSlot = false;

    [SerializeField]
    private GameObject questActive = default;
    [SerializeField]
    private GameObject questInactive = default;
    [SerializeField]
    private GameObject questComplete = default;
    [SerializeField]
    private GameObject questIncomplete = default;

    [SerializeField]
    private GameObject dailyButtons = default;
    [SerializeField]
    private GameObject persistentButtons = default;
    [SerializeField]
    private BetterButton persistentSkipButton = default;

    [SerializeField]
    private TMP_Text descriptionText = default;
    [SerializeField]
    private TMP_Text expireTimeText = default;
    [SerializeField]
    private TMP_Text unlimitedTimeText = default;
    [SerializeField]
    private GameObject unlimitedMarker = default;
    [SerializeField]
    private TMP_Text nextTimeText = default;
    [SerializeField]
    private TMP_Text progressText = default;
    [SerializeField]
    private TMP_Text incompleteRewardText = default;
    [SerializeField]
    private TMP_Text completeRewardText = default;

    [SerializeField]
    private Image questGiverImage = default;
    [SerializeField]
    private TMP_Text questGiverText = default;

    public string DescriptionText { get => descriptionText.text; set => descriptionText.text = value; }

    public QuestSlot QuestSlot => questSlot;

    public void Initialize(QuestSlot questSlot)
    {
        if (unlimitedMarker != null)
        {
            unlimitedMarker.SetActive(false);
        }
        this.questSlot = questSlot;
        // Reload needs this reference, so a cell must be initialized before its first real reload.
        questSubPanel = PanelManager.Instance.GetPanel<QuestPanel>().GetPanel<QuestSubPanel>();

        Reload();
    }

    private void OnEnable()
    {
        // If the controller does not exist yet when the cell is enabled, no subscription is made
        // until the next enable.
        if (QuestController.Instance != null)
        {
            QuestController.Instance.OnReloadSlots += Reload;
        }
    }
    private void OnDisable()
    {
        // Unsubscribes so a disabled cell is not refreshed by slot reloads.
        if (QuestController.Instance != null)
        {
            QuestController.Instance.OnReloadSlots -= Reload;
        }
    }

    public void Reload()
    {
        // Reload events that arrive before Initialize do nothing.
        if (questSlot == null)
            return;

        questActive.SetActive(!questSlot.IsEmpty);
        questInactive.SetActive(questSlot.IsEmpty);

        if (questSlot.ObjectiveCategory == ObjectiveCategory.Event)
        {
            // The quest giver of an event slot is overwritten with the current event character on
            // every reload, before its sprite is looked up.
            questSlot.QuestGiver = EventController.Instance.ObjectiveCharacter;
        }
        questGiverImage.sprite = questSubPanel.GetQuestGiverSprite(questSlot.QuestGiver);
        // When the language is Chinese, the character name is left blank.
        questGiverText.text = I2.Loc.LocalizationManager.CurrentLanguage == "Chinese" ? string.Empty :
            I2.Loc.ScriptLocalization.Get("CharacterName/" + questSlot.QuestGiver.ToString());

        // An empty slot shows only the inactive view and the quest giver. Its description,
        // progress and reward texts keep whatever they held before.
        if (questSlot.IsEmpty)
            return;

        descriptionText.text = questSlot.RequirementString;

        progressText.text = questSlot.ProgressString;

        if (questSlot.IsComplete)
        {
            completeRewardText.text = questSlot.RewardString;
            questComplete.SetActive(true);
            questIncomplete.SetActive(false);
        }
        else
        {
            incompleteRewardText.text = questSlot.RewardString;
            questComplete.SetActive(false);
            questIncomplete.SetActive(true);
        }

        // Any category other than Persistent, such as daily or event, gets the daily buttons.
        dailyButtons.SetActive(questSlot.ObjectiveCategory != ObjectiveCategory.Persistent);
        persistentButtons.SetActive(questSlot.ObjectiveCategory == ObjectiveCategory.Persistent);

        if (questSlot.ObjectiveCategory == ObjectiveCategory.Persistent)
        {
            // Skipping is disabled while the tutorial reports current quest data.
            persistentSkipButton.Interactable = TutorialManager.Instance.GetCurrentTutorialQuestData() == null;
        }
    }

    private void Update()
    {
        //Update Timers
        if (questSlot == null || questSlot.ObjectiveCategory == ObjectiveCategory.Persistent)
        {
            //Ignore
            if (unlimitedMarker != null)
            {
                unlimitedMarker.SetActive(false);
            }
        }
        else if (questSlot.IsEmpty)
        {
            // An empty slot shows the countdown until its next quest. The branch order matters:
            // persistent and unbound slots are checked first, then empty slots, then unlimited
            // mode.
            nextTimeText.text = string.Format(I2.Loc.ScriptLocalization.QuestPanel.NextQuest, questSlot.TimeLeftString);
            if (unlimitedTimeText != null)
            {
                unlimitedTimeText.text = questSlot.TimeLeftString;
            }
        }
        else if (questSlot.UnlimitedQuestsActive)
        {
            // Unlimited mode uses its own localized format and shows the marker.
            expireTimeText.text = string.Format(I2.Loc.ScriptLocalization.Get("QuestPanel/UnlimitedTime"), questSlot.TimeLeftString);
            if (unlimitedMarker != null)
            {
                unlimitedMarker.SetActive(true);
            }
        }
        else
        {
            expireTimeText.text = string.Format(I2.Loc.ScriptLocalization.QuestPanel.ExpireTime, questSlot.TimeLeftString);
            if (unlimitedMarker != null)
            {
                unlimitedMarker.SetActive(false);
            }
        }
    }

    public void PlayPressed()
    {
        Scenes scenes = questSlot.Quest.Scenes;

        // The quest panel is hidden before any scene loads start.
        PanelManager.Instance.HidePanel<QuestPanel>();

        // Scene loading is skipped only when the tutorial is active and overrides the play button.
        // The tutorial trigger below fires in either case.
        if (!(TutorialManager.Instance.IsTutorialActive
            && TutorialManager.Instance.QuestPlayButtonOverride)) {
            MasterController.Instance.LoadGame(scenes);
            MasterController.Instance.LoadStreet(scenes);
            MasterController.Instance.LoadCafe(scenes);
        }

        if (TutorialManager.Instance.IsTutorialActive)
        {
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnQuestPlayButtonPressed);
        }
    }

    public void TestAddProgress()
    {
        // Adds 1000 progress to this quest's objective type and scenes.
        QuestController.Instance.AddProgress(questSlot.Quest.ObjectiveType, questSlot.Quest.Scenes, 1000);
    }

    public void ClaimPressed()
    {
        QuestController.Instance.ClaimSlot(questSlot);

        // Runs after the controller has processed the claim.
        if (OnClaim != null) OnClaim();

    }

    public void SkipPressed()
    {
        QuestController.Instance.SkipSlot(questSlot);
    }

    public void UnlimitedDailyQuests()
    {
        // Passes this slot and 10 to the controller.
        QuestController.Instance.UnlimitedDailyQuests(questSlot, 10);
    }
}
