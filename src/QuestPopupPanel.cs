/*
 * Popup for one quest slot, letting the player claim its reward or jump to the quest's game.
 * InitialiseShow fills the texts from the QuestSlot, rewires the button and shows the panel.
 * OnShow and OnHide turn camera panning off and back on in the overworld or the hub. Update
 * refreshes the time-left text every frame, so slot must be set before the panel is enabled.
 */
using System;
using Callarix.Hub;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuestPopupPanel : Panel
{
    [Header("Quest Popup")]
    [SerializeField] private TMP_Text shopkinName_TMP;
    [SerializeField] private TMP_Text progress_TMP;   
    [SerializeField] private TMP_Text description_TMP;
    [SerializeField] private TMP_Text reward_TMP;
    [SerializeField] private TMP_Text claimReward_TMP;
    [SerializeField] private TMP_Text expireTime_TMP;

    private string shopkinName;
    [SerializeField] private BetterButton button;
    [SerializeField] private GameObject activeQuest;
    [SerializeField] private GameObject completeQuest;

    private QuestSlot slot;
    
    public Action OnClosed;
    private QuestHolder currentQuestHolder;
    private OverworldCameraRayCaster overworldCamera;

    public void InitialiseShow(QuestHolder questHolder, QuestSlot questSlot, Sprite questGiverSprite)
    {
        currentQuestHolder = questHolder;
        slot = questSlot;
        // The giver's name is left blank when the language is "Chinese"; otherwise it comes from
        // the "CharacterName/" term for the giver.
        shopkinName_TMP.text = I2.Loc.LocalizationManager.CurrentLanguage == "Chinese" ? string.Empty : I2.Loc.ScriptLocalization.Get("CharacterName/" + questSlot.QuestGiver.ToString());
        progress_TMP.text = slot.ProgressString;
        description_TMP.text = slot.RequirementString;
        reward_TMP.text = slot.RewardString;
        claimReward_TMP.text = slot.RewardString;
        // The expiry text is hidden for Persistent quests but is still written and updated.
        expireTime_TMP.gameObject.SetActive(slot.Quest.ObjectiveCategory != ObjectiveCategory.Persistent);
        expireTime_TMP.text = slot.TimeLeftString;
        // Old listeners are removed so repeated opens do not stack handlers from earlier slots. If
        // the quest's scenes are not a game, the button gets no listener.
        button.OnClickHandler.RemoveAllListeners();

        if (StoreSettingsController.IsGame(slot.Quest.Scenes))
        {
            button.OnClickHandler.AddListener(() =>
            {
                Singleton<MasterController>.Instance.LoadGame(slot.Quest.Scenes);
            });
        }

        // A completed slot shows only the completed view; an active, incomplete slot shows the
        // active view.
        activeQuest.SetActive(slot.IsActive && !slot.IsComplete);
        completeQuest.SetActive(slot.IsComplete);

        overworldCamera = FindObjectOfType<OverworldCameraRayCaster>();

        // A popup that is already visible is hidden first and shown again once hidden.
        if (isActiveAndEnabled)
        {
            HideThenDo(() => { Show(); });
            return;
        }

        Show();
    }

    private void Update()
    {
        if(this.isActiveAndEnabled)
        {
            expireTime_TMP.text = slot.TimeLeftString;
        }
    }

    protected override void OnShow()
    {
        base.OnShow();
        
        if(overworldCamera != null)
        {
            overworldCamera.DisableCameraPanning(true);
        }

        if (Singleton<MasterController>.Instance.currentGame == Scenes.Shopville)
        {
            FindObjectOfType<OverworldCameraRayCaster>().DisableCameraPanning(true);
        }
        else
        {
            HubController.Instance.DisableCameraPanning(true);
        }
    }

    /// <summary>
    /// When an OverworldCameraRayCaster was found at initialisation, panning is restored on it and
    /// the method returns early, so OnClosed is invoked only when none was found.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();

        Singleton<PanelManager>.Instance.RemoveActivePanel(this);

        if (overworldCamera != null)
        {
            overworldCamera.DisableCameraPanning(false);
            return;
        }

        if (Singleton<MasterController>.Instance.currentGame == Scenes.Shopville)
        {
            FindObjectOfType<OverworldCameraRayCaster>().DisableCameraPanning(false);
        }
        else
        {
            HubController.Instance.DisableCameraPanning(false);
        }

        if (OnClosed != null) OnClosed();
    }

    /// <summary>
    /// Claims through QuestController first, then notifies the holder; the holder reference is
    /// dropped until the next InitialiseShow.
    /// </summary>
    public void CompleteQuest()
    {
        Singleton<QuestController>.Instance.ClaimSlot(slot);
        currentQuestHolder.CompleteQuest();
        currentQuestHolder = null;
        Close();
    }
}
