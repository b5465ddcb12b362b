/*
 * Tracks one slot's quest, target, progress, giver, status and start time in values keyed by the
 * slot number, so each slot index keeps its own set. The constructor builds them and calls Load,
 * which looks the quest up again by its stored ID. StartQuest fills the slot; SeeSlot, progress
 * and ExpireSlot move it along. IsComplete, IsEmpty, TimeLeft and NeedsReload tell the caller when
 * to put in a new quest.
 */
using UnityEngine;
using System;

public class QuestSlot
{
	private int slot;
	
	private QuestsData quest;
	private ObservablePrefString questID;
	private ObservablePrefInt questRequirement;
	private ObservablePrefFloat questProgress;
	private ObservablePrefDateTime questStartDate;
	private ObservablePrefEnum<QuestStatus> questStatus;
	private ObservablePrefEnum<ObjectiveCharacter> questGiver;
	private ObservablePrefDateTime unlimitedQuests;
	private bool slotDisabled;

	public QuestSlot(int slot, ObjectiveCategory objectiveCategory)
	{
		this.slot = slot;
		this.ObjectiveCategory = objectiveCategory;
		
		questID = new ObservablePrefString("Q_QuestSlot_ID_" + slot, string.Empty);
		questRequirement = new ObservablePrefInt("Q_QuestSlot_Requirement_" + slot, 0);
		questProgress = new ObservablePrefFloat("Q_QuestSlot_Progress_" + slot, 0);
		questStartDate = new ObservablePrefDateTime("Q_QuestSlot_StartDate_" + slot, DateTime.MinValue);
		questStatus = new ObservablePrefEnum<QuestStatus>("Q_QuestSlot_Status_" + slot, QuestStatus.None);
		questGiver = new ObservablePrefEnum<ObjectiveCharacter>("Q_QuestSlot_Giver_" + slot, ObjectiveCharacter.AppleBlossom);
		unlimitedQuests = new ObservablePrefDateTime("Q_QuestSlot_Unlimited_" + slot, DateTime.MinValue);

		Load();
	}

	public bool DisableSlot { get{ return slotDisabled;} set{ slotDisabled = value;} }
	
	/// <summary>
	/// Setting the start date to the minimum value makes TimeLeft negative for daily and event
	/// slots, so they time out at once.
	/// </summary>
	public void Skip()
	{
		questStartDate.Value = DateTime.MinValue;
	}

	public void Load()
	{
		Quest = Singleton<QuestController>.Instance.GetQuest(ObjectiveCategory, questID);
		
		if(Quest != null)
		{
			Debug.Log("LOADING QUEST SLOT " + slot + ": " + Quest.ObjectiveType);
		}
	}

	public void StartQuest(QuestsData quest, int requirement, ObjectiveCharacter giver)
	{
		// The requirement is stored before Progress is reset, so the completion check inside the
		// Progress setter sees the new target; a requirement of 0 already counts as complete.
		Quest = quest;
		questRequirement.Value = requirement;
		questGiver.Value = giver;

		Progress = 0;
		questStatus.Value = QuestStatus.None;
		questStartDate.Value = DateTime.Now;
	}

	public void UnlimitedDailyQuests()
	{
		questStartDate.Value = DateTime.Now;
		// The date is 04:00 tomorrow, and UnlimitedQuestsActive compares against its date part,
		// tomorrow's midnight. ExpireSlot then marks the current quest complete and claimed.
		unlimitedQuests.Value = DateTime.Now.Date + new TimeSpan(1, 4, 0, 0);
		ExpireSlot();
	}
	
	public QuestsData Quest
	{
		get { return quest; }
		set 
        {
            quest = value; 
            // Storing the ID alongside the quest lets Load find it again; a null quest stores an
            // empty ID.
            questID.Value = (quest != null) ? quest.ID : string.Empty;
        }
	}

	public string QuestID
	{
		get { return questID; }
	}

	public QuestStatus QuestStatus
	{
		get { return questStatus.Value; }
	}

	public ObjectiveCharacter QuestGiver
	{
		get { return questGiver; }
		set { questGiver.Value = value; }
	}
	
	public float Progress
	{
		// Clamped to the target: progress 7 with requirement 5 reads as 5.
		get  { return Mathf.Min(questProgress, questRequirement); }
		set 
		{ 
			questProgress.Value = value;

			if(Singleton<TutorialManager>.Instance.IsTutorialActive == false)
				return;
		
			if(IsComplete)
			{
				Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnQuestComplete);
			}
		}
	}

	public bool IsComplete
	{
		// Event slots can count as complete without a loaded quest.
		get { return (ObjectiveCategory == ObjectiveCategory.Event || Quest != null) && questProgress >= questRequirement; }
	}
	
	public bool IsActive
	{
		get { return Quest != null && questProgress < questRequirement; }
	}

	public QuestStatus Status
	{
		get { return questStatus; }
	}
	
	public bool IsEmpty
	{
		// Relies on the QuestStatus enum order: any status at or past Claimed counts.
		get { return Quest == null || (IsComplete && (QuestStatus >= QuestStatus.Claimed)); }
	}

	public bool NeedsReload
	{
		get 
		{
			if(DisableSlot)
				return false;
			// The whole expression is negated, so this is true when a tutorial quest is current,
			// when no quest is loaded, when a persistent quest is empty, when a daily or event
			// quest has run out of time unless it is complete and unclaimed, or when a claimed
			// daily quest sits under unlimited mode.
			return	(Singleton<TutorialManager>.Instance.GetCurrentTutorialQuestData() == null && Quest != null && 
				                   !(ObjectiveCategory == ObjectiveCategory.Persistent && IsEmpty) &&
				                   !(ObjectiveCategory == ObjectiveCategory.Daily && !(IsComplete && !IsEmpty) && TimeLeft <= TimeSpan.Zero) &&
				                   !(ObjectiveCategory == ObjectiveCategory.Event && !(IsComplete && !IsEmpty) && TimeLeft <= TimeSpan.Zero) &&
				                   !(ObjectiveCategory == ObjectiveCategory.Daily && QuestStatus == QuestStatus.Claimed && UnlimitedQuestsActive)) == false;
		}
	}

	public TimeSpan TimeLeft
	{
		get 
		{
			if(ObjectiveCategory == ObjectiveCategory.Persistent)
			{
				return TimeSpan.MaxValue;
			}
			
			if(ObjectiveCategory == ObjectiveCategory.Daily && UnlimitedQuestsActive)
			{
				return unlimitedQuests.Value - DateTime.Now;
			}
			
			// Midnight of the start day plus 28 hours: a quest started at 22:00 has 5 hours left
			// at 23:00.
			return questStartDate.Value.Date - DateTime.Now + new TimeSpan(1, 4, 0, 0);
		}
	}

	public bool UnlimitedQuestsActive{ get{ return DateTime.Now < unlimitedQuests.Value.Date;} }
		
	public string TimeLeftString
	{
		get
		{
			return TimeFormatter.GetString(TimeLeft, 3);
		}
	}

	public ObjectiveCategory ObjectiveCategory { get; private set; }
	
	public void SeeSlot()
	{
		if(questStatus < QuestStatus.Seen)
		{
			questStatus.Value = QuestStatus.Seen;
		}
	}

	public void ExpireSlot()
	{
		// With a quest loaded, this leaves the slot both complete and empty.
		if(questProgress < questRequirement)
		{
			questProgress.Value = questRequirement;
		}
		
		if(questStatus < QuestStatus.Claimed)
		{
			questStatus.Value = QuestStatus.Claimed;
		}
	}

    public bool ShowNotification
	{
		get { return IsEmpty == false && (IsComplete || (ObjectiveCategory == ObjectiveCategory.Daily && questStatus < QuestStatus.Seen)); }
	}

	public int Requirement
	{
		get { return questRequirement; }
	}
	
	public string RequirementString
	{
		get { return QuestController.GetRequirementString(quest.ObjectiveType, quest.Scenes, quest.ObjectiveResetType, quest.ObjectiveCardinality,Requirement,string.Empty); }
	}

	public string ProgressString
	{
		get { return QuestController.GetProgressString(quest.ObjectiveResetType, Requirement, Progress); }
	}

	public string RewardString
	{
		get { return QuestController.GetGemRewardString(quest.GemReward); }
	}
}
