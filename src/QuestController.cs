/*
 * Assigns, advances and pays out quests held in a fixed row of slots: three regular slots (the
 * first persistent, the others daily) and an event slot at the end. Each frame ReloadSlots refills
 * slots that need a quest from the loaded quest table, filtering by unlocks, conditions and
 * duplicates, and StartQuest sizes each quest's requirement from the player's level band and a
 * per-quest tier saved in prefs. Gameplay reports progress through the AddProgress overloads,
 * which fan common objectives out to game, street and sceneless slots. Start must run first,
 * because it builds the slots and sets the flag that progress and reload calls check.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorvaRa;
using I2.Loc;

public class QuestController : Singleton<QuestController> 
{
	/// <summary>
	/// Quest slots shown in the quest panel; the event slot comes after them.
	/// </summary>
	public const int NumberOfQuestSlots = 3;

	#region Private Properties
	/// <summary>
	/// Per-quest saved tier keyed by quest ID, defaulting to 0; StartQuest reads it, clamps it into
	/// the player's level band and stores the next tier back.
	/// </summary>
	private ObservablePrefDictionary<ObservablePrefInt, int> questTiers = new ObservablePrefDictionary<ObservablePrefInt, int>("Q_", 0);
	private Quests quests;
	/// <summary>
	/// Rebuilt on every ReloadSlots call from the quests currently in slots, so a slotted quest is
	/// never picked again.
	/// </summary>
	private List<QuestsData> excludedQuests;
	/// <summary>
	/// Scratch list refilled by GetAvailableQuests and read right after by ReloadSlots; it holds
	/// candidates for one slot category at a time.
	/// </summary>
	private List<QuestsData> availableQuests;
	private QuestSlot[] questSlots;
	/// <summary>
	/// Player-level thresholds: a level below the first entry is band 0, and a level at or above
	/// the last entry is band 5.
	/// </summary>
	private int[] questLevelTiers = new int[] {11, 26, 40, 56, 71};
	private const int tiersPerLevelRange = 3;
	private const int skipGemCost = 10;
	/// <summary>
	/// Defaults to today, so a first launch neither adds to nor breaks a streak.
	/// </summary>
	private ObservablePrefDateTime lastOpenDate;
	private bool initialized = false;
	private bool eventSlotActive = true;

	private Observable<int> notificationCount = new Observable<int>();
	private Observable<int> totalNotificationCount = new Observable<int>();
	
	#endregion

	#region Public Properties
	public         Observable<int>       NotificationCount        { get { return notificationCount; } }
	public         Observable<int>       TotalNotificationCount   { get { return totalNotificationCount; } }

	public         Action<ObjectiveType, Scenes, float>           OnAddProgress        { get; set; }
	public         Action<ObjectiveResetType>           OnResetProgress        { get; set; }
	public         Action                               OnReloadSlots          { get; set; }
	#endregion

	#region Life cycle

	protected override void Initialize()
	{            
		quests = Resources.LoadAll<Quests>("QuickSheet/")[0];
		EventController.Instance.MissedEventQuests = new ObservablePrefInt("EventController.Instance.MissedEventQuests", 0);
		// One extra entry past the regular slots holds the event slot.
		questSlots = new QuestSlot[NumberOfQuestSlots + 1];

		lastOpenDate = new ObservablePrefDateTime("LastDateOpened", DateTime.Today.Date);

		availableQuests = new List<QuestsData>();
		excludedQuests = new List<QuestsData>();
	}

	private void Start()
	{
		for(int i = 0; i < questSlots.Length - 1; i++)
		{
			// Slot 0 keeps persistent quests; the remaining regular slots take daily quests.
			questSlots[i] = new QuestSlot(i, i == 0 ? ObjectiveCategory.Persistent : ObjectiveCategory.Daily);
		}

		questSlots[questSlots.Length - 1] = new QuestSlot(questSlots.Length - 1, ObjectiveCategory.Event);

		foreach(QuestSlot slot in questSlots)
		{
			// Replaces duplicate or invalid givers left over from earlier sessions.
			if (NeedsNewQuestGiver(slot))
			{
				slot.QuestGiver = GetAvailableQuestGiver(slot.ObjectiveCategory);
			}
		}


		// Both the quest count and the trophy count feed the combined total.
		NotificationCount.AddObserver(TotalNotificationCountChanged);
		TrophyController.Instance.NotificationCount.AddObserver(TotalNotificationCountChanged);
		
		StartCoroutine(UpdateStreaks());

		// Set last so ReloadSlots and ObjectiveAddProgress refuse to run against slots not yet
		// built.
		initialized = true;
	}
	
	/// <summary>
	/// Swaps in a newly constructed slot of the same category at that index, then refills and
	/// notifies listeners.
	/// </summary>
	public void ReloadSlotFormPlayerPrefs(int slot)
	{
		questSlots[slot] = new QuestSlot(slot, questSlots[slot].ObjectiveCategory);
		ReloadSlots();
		if(OnReloadSlots != null) OnReloadSlots();
	}

	/// <summary>
	/// Runs one second after Start so the streak check happens once per launch. A stored date
	/// exactly one day before today adds NewDay progress; a same-day reopen changes nothing, and
	/// any other gap resets consecutive-day quests.
	/// </summary>
	private IEnumerator UpdateStreaks()
	{
		yield return new WaitForSeconds(1f);
		
		var dayAfterLastOpen = lastOpenDate.Value.Date.AddDays(1);
		
		if(dayAfterLastOpen == DateTime.Today.Date){
			Debug.Log("Streak incremented!");
			QuestController.Instance.AddProgress(ObjectiveType.Common_NewDay, Scenes.None);
		}else if(lastOpenDate.Value.Date != DateTime.Today.Date){
			Debug.Log("Streak broken!");
			QuestController.Instance.ResetProgress(ObjectiveResetType.ConsecutiveDays);
		}
		
		// Storing today means a second launch on the same day takes the no-change branch.
		lastOpenDate.Value = DateTime.Today.Date;
		lastOpenDate.Save();
	}
	
	private void Update()
	{
		// Runs the refill check every frame; slots that don't need a reload cost only the
		// exclusion rebuild.
		ReloadSlots();
	}
	#endregion

	/// <summary>
	/// Debug coroutine that starts every quest in the table in slot 0, one per frame, refreshing
	/// listeners each time.
	/// </summary>
	public IEnumerator TestQuests()
	{
		Debug.Log("Testing Quests");
		Debug.Log("------------------------------------");
		foreach(QuestsData quest in quests.dataArray)
		{
			yield return new WaitForEndOfFrame();

			StartQuest(questSlots[0], quest);
			if(OnReloadSlots != null) OnReloadSlots();
			CalculateNotifications();
		}
		Debug.Log("------------------------------------");
	}

	#region Private Methods
	private void ReloadSlots()
	{
		if(!initialized)
		{
			MKLog.LogError("Not ready for ReloadSlots, wait for Start()");
			return;
		}

		// The exclusion list is filled before any slot is refilled, so quests started in this same
		// pass are not in it; QuestAlreadyInSlots covers those.
		excludedQuests.Clear();
		foreach(var slot in questSlots)
		{
			if (slot.Quest != null)
			{
				excludedQuests.Add(slot.Quest);
			}
		}

		bool shouldReloadSlot = false;
		foreach(var slot in questSlots)
		{
			if(slot.NeedsReload)
			{
				GetAvailableQuests(GetQuests(slot.ObjectiveCategory));

				// No candidate leaves the slot as it is until a later frame finds one.
				if(availableQuests.Count == 0)
					continue;				
				
				QuestsData quest;
				if(slot.ObjectiveCategory != ObjectiveCategory.Event || (slot.ObjectiveCategory == ObjectiveCategory.Daily && slot.UnlimitedQuestsActive && slot.QuestStatus == QuestStatus.Claimed))
				{
					quest = availableQuests.RandomItem();
					Debug.Log("New quest");
				}
				else
				{
					if(EventController.Instance.EventState != EventState.Active)
						continue;

					if(slot.TimeLeft > TimeSpan.Zero && slot.IsComplete) // Don't reload if the current quest isn't done
						continue;

					if(slot.TimeLeft <= TimeSpan.Zero && !slot.IsComplete) // The event quest isn't complete, increase the missed quests count
						EventController.Instance.MissedEventQuests ++;

					// The event quest is chosen by position rather than at random: index is event
					// level plus missed quests, clamped to the last entry; with level 3, two
					// missed and five candidates, index 5 clamps to 4.
					quest = availableQuests[Mathf.Clamp(EventController.Instance.EventLevel + EventController.Instance.MissedEventQuests, 0, Mathf.Min(availableQuests.Count, availableQuests.Count - 1))];		
					MKLog.Log("Picked event quest: " + quest, "green");
				}

				StartQuest(slot, quest);
				shouldReloadSlot = true;
			}
		}

		// Listeners and notification counts update once per pass, only when a slot actually
		// changed.
		if(shouldReloadSlot)
		{
			if(OnReloadSlots != null) OnReloadSlots();
			CalculateNotifications();
		}
	}

	private void GetAvailableQuests(IEnumerable<QuestsData> quests)
	{
		availableQuests.Clear();
		foreach(QuestsData quest in quests)
		{
			// Event quests skip the scene unlock test; all other quests need their scene unlocked.
			if(!IsUnlocked(quest.Scenes) && quest.ObjectiveCategory != ObjectiveCategory.Event)
				continue;

			if(!CheckCondition(quest))
				continue;

			if(excludedQuests.Contains(quest) || QuestAlreadyInSlots(quest))
				continue;
			
			if(!TutorialManager.Instance.IsTutorialActive && !(bool)MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked && quest.Scenes != Scenes.None && !StoreSettingsController.IsStreet(quest.Scenes) && StoreSettingsController.Instance.GetStreetStoreIsOn(quest.Scenes) == Scenes.LilSecretsStreet)
			 	continue; // don't pick quests from locked stores until LilS is unlocked

			availableQuests.Add(quest);
		}
	}

	/// <summary>
	/// Sceneless and Cafe quests are always unlocked; a game needs its store unlocked, a street
	/// needs at least one unlocked store on it.
	/// </summary>
	private bool IsUnlocked(Scenes scene)
	{
		return scene == Scenes.None || scene == Scenes.Cafe || (StoreSettingsController.IsGame(scene) && StoreSettingsController.Instance.IsStoreUnlocked(scene)) || (StoreSettingsController.IsStreet(scene) && StoreSettingsController.Instance.StoresUnlockedOnStreetCount(scene) > 0);
	}

	private bool CheckCondition(QuestsData quest)
	{
		// Any condition not listed rejects the quest.
		switch(quest.ObjectiveCondition)
		{
			case ObjectiveCondition.GameUnplayed:
				return !PlayerController.Instance.HasGameBeenPlayed(quest.Scenes);
			case ObjectiveCondition.None:
				return true;
			case ObjectiveCondition.GamesLockedLeft:
				// Passes only while the number of still-locked stores covers the quest's largest
				// tier; with 10 stores, 4 unlocked and a top tier of 5, 6 >= 5 passes.
				return (StoreSettingsController.Instance.StoreCount - StoreSettingsController.Instance.StoresUnlockedCount >= quest.Tiers.Max());
			case ObjectiveCondition.FurnitureUnboughtLeft:
            	return (98 >= quest.Tiers.Max());
			default:
				return false;
		}
	}

	private bool QuestAlreadyInSlots(QuestsData quest)
	{
		foreach(var slot in questSlots)
		{
			if(slot.IsEmpty) continue;

			// A sceneless quest clashes with any slotted quest of the same objective type,
			// whatever its scene; a scened quest clashes only on the same scene and type.
			if((quest.Scenes == Scenes.None && quest.ObjectiveType == slot.Quest.ObjectiveType) ||
				(quest.Scenes != Scenes.None && quest.Scenes == slot.Quest.Scenes && quest.ObjectiveType == slot.Quest.ObjectiveType))
				return true;
		}

		return false;
	}

	private IEnumerable<QuestsData> GetQuests(ObjectiveCategory objectiveCategory)
	{
		// During a tutorial with current tutorial data, at most one matching tutorial quest is
		// returned, whatever category was asked for.
		if(!TutorialManager.Instance.IsTutorialActive)
			return quests.Where(q => q.ObjectiveCategory == objectiveCategory);

		var tutorialData = TutorialManager.Instance.GetCurrentTutorialQuestData();
		if (tutorialData != null){
			return quests.Where(q => q.ObjectiveCategory == ObjectiveCategory.Tutorial && q.Scenes == tutorialData.scene && q.ObjectiveType == tutorialData.objectiveType).Take(1);
		}

		return quests.Where(q => q.ObjectiveCategory == objectiveCategory);
	}

	/// <summary>
	/// Returns null when no quest in that category has the ID.
	/// </summary>
	public QuestsData GetQuest(ObjectiveCategory category, string questID)
	{
		return GetQuests(category).FirstOrDefault(quest => quest.ID == questID);
	}

	/// <summary>
	/// Returns the index of the first threshold above the player's level; level 30 against 11, 26,
	/// 40 stops at index 2.
	/// </summary>
	private int GetPlayerLevelTierIndex ()
	{
		int level = PlayerLevelController.Instance.CurrentLevel;
		int tierIndex = 0;

		for (; tierIndex < questLevelTiers.Length; tierIndex++)
		{
			if (level < questLevelTiers[tierIndex])
				break;
		}

		return tierIndex;
	}

	/// <summary>
	/// Rounds to two significant digits for values of 100 and up: 1234 uses a step of 100 and gives
	/// 1200, while 57 uses a step of 1 and stays 57.
	/// </summary>
	private int PrettyRound(float f)
	{
		var orderOfMagnitude = Mathf.Pow(10, Mathf.Max(0, Mathf.Floor(Mathf.Log10(f)) - 1));
		return Mathf.RoundToInt(f / orderOfMagnitude) * (int) orderOfMagnitude;
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// With player band 2 the tier is clamped to 6..8; tier 7 reads Tiers[4] and Tiers[5] as min
	/// and max, spread 0.5, so min 100 and max 260 give 100 + 80 = 180. Tier arrays shorter than
	/// two give a requirement of 0.
	/// </summary>
	public void StartQuest(QuestSlot slot, QuestsData quest)
	{			
		int tierOffset = GetPlayerLevelTierIndex() * tiersPerLevelRange;
		int questTier = Mathf.Clamp((int) questTiers[quest.ID], tierOffset, tierOffset + tiersPerLevelRange - 1);

		// Get requirement based on current quest tier, quest data, and player level
		int rangeStart = Mathf.Min((questTier / tiersPerLevelRange) * 2, quest.Tiers.Length - 2);
		int min = rangeStart < 0 ? 0 : quest.Tiers[rangeStart];
		int max = rangeStart < 0 ? 0 : quest.Tiers[rangeStart + 1];
		float tierSpread = (questTier % tiersPerLevelRange) / 2f; // tierSpread will be 0% using tier slot 0 and 100% for last tier slot (2)
		int result = PrettyRound(min + Mathf.Ceil((max - min) * tierSpread));
		// Saves the following tier, so repeating this quest climbs within the band and then stays
		// at its top until the player's band changes.
		questTiers[quest.ID].Value = questTier + 1;

		slot.StartQuest(quest, result, GetAvailableQuestGiver(slot.ObjectiveCategory));
		slot.StartQuest(quest, result, GetAvailableQuestGiver(quest.ObjectiveCategory));
		// Consecutive-day quests count the day they start as day one.
		if(!slot.IsEmpty && !slot.IsComplete && quest.ObjectiveResetType == ObjectiveResetType.ConsecutiveDays)
			slot.Progress = 1;
	}

	private ObjectiveCharacter GetAvailableQuestGiver(ObjectiveCategory category)
	{
		if(category == ObjectiveCategory.Event)
			return EventController.Instance.ObjectiveCharacter;

		// Picks at random among characters not held by any filled slot.
		return Enum<ObjectiveCharacter>.Values.Where(giver => !questSlots.Any(slot => !slot.IsEmpty && slot.QuestGiver == giver)).ToList().RandomItem();
	}

	private bool NeedsNewQuestGiver(QuestSlot slot)
	{
		foreach(var otherSlot in questSlots)
		{
			int value;
			// A giver whose name prints as a number is not a defined character, so it also needs
			// replacing.
			if((slot != otherSlot && slot.QuestGiver == otherSlot.QuestGiver) || int.TryParse(slot.QuestGiver.ToString(), out value))
				return true;
		}

		return false;
	}

	/// <summary>
	/// Sceneless progress; the float overload below credits the current game instead.
	/// </summary>
	public void AddProgress(ObjectiveType type, int progress = 1)
	{
		AddProgress(type, Scenes.None, progress);
	}	

	public void AddProgress(ObjectiveType type, float progress)
	{
		ObjectiveAddProgress(type, MasterController.Instance.currentGame, progress);
	}	

	public void AddProgressCurrentGame(ObjectiveType type, int progress = 1)
	{
		AddProgress(type, MasterController.Instance.currentGame, progress);
	}

	public void AddProgress(ObjectiveType type, Scenes scene, int progress = 1)
	{
		ObjectiveAddProgress(type, scene, progress);
	}

	/// <summary>
	/// Rejects None types, and scene-less progress for non-common types, before touching any slot.
	/// </summary>
	private void ObjectiveAddProgress(ObjectiveType type, Scenes scene, float progress)
	{
		if(!initialized)
		{
			MKLog.LogError("Not ready for ObjectiveAddProgress, wait for Start()");
			return;
		}

		if(type == ObjectiveType.None)
			throw new ArgumentException("Type cannot be None", "type");

		// Relies on enum order: values below Bowling_Candy, the first minigame type, are common
		// types, which may have no scene.
		bool isCommonType = type < ObjectiveType.Bowling_Candy;
		if(scene == Scenes.None && !isCommonType)
			throw new ArgumentException("Scene cannot be None for type: " + type, "scene");	
		
		AddProgressInternal(type, scene, progress);

		// A common objective in a game scene credits the game, its street and the sceneless slot;
		// in a street scene it credits the street and the sceneless slot.
		if(isCommonType)
		{
			if(StoreSettingsController.IsGame(scene))
				AddProgressInternal(type, StoreSettingsController.Instance.GetStreetStoreIsOn(scene), progress);

			if(scene != Scenes.None)
				AddProgressInternal(type, Scenes.None, progress);
		}

		// Completed quests may flag a reload, and completion changes notification counts.
		ReloadSlots();
		CalculateNotifications();
	}

	/// <summary>
	/// Matches slots on exact type and scene; analytics fire only when a slot crosses into
	/// completion, and OnAddProgress fires even if no slot matched.
	/// </summary>
	private void AddProgressInternal(ObjectiveType type, Scenes scene, float progress)
	{
		foreach(var slot in questSlots)
		{
			if(slot == null)
			{
				Debug.LogError("Null slot in quest slots. Skipping....");
				continue;
			}

			if(slot.IsEmpty || slot.Quest.ObjectiveType != type || slot.Quest.Scenes != scene)
				continue;

			bool wasComplete = slot.IsComplete;

			// Update slot progress
			slot.Progress = QuestController.GetNewProgress(
			                                               slot.Quest.ObjectiveResetType, 
			                                               slot.Progress, 
			                                               progress);
			
			if(slot.IsComplete && !wasComplete)
				CallarixAnalytics.QuestCompleted(slot.QuestID, slot.RequirementString, slot.Quest.GemReward);
		}
		
		if(OnAddProgress != null)
			OnAddProgress(type, scene, progress);
	}

	/// <summary>
	/// Resets the progress of the specified reset type.
	/// </summary>
	/// <param name="resetType">The reset type (SingleRun or ConsecutiveDays). Cumulative and Ongoing not allowed.</param>
	public void ResetProgress(ObjectiveResetType resetType)
	{
		if(resetType == ObjectiveResetType.Cumulative || resetType == ObjectiveResetType.Ongoing)
			throw new ArgumentException("Reset type cannot be Cumulative or Ongoing", "resetType");
		
		foreach(var slot in questSlots)
		{
			if(slot == null)
				continue;
			
			// Completed quests keep their progress; consecutive-day quests restart at 1, others at
			// 0.
			if(!slot.IsEmpty && !slot.IsComplete && slot.Quest.ObjectiveResetType == resetType)
				slot.Progress = (slot.Quest.ObjectiveResetType == ObjectiveResetType.ConsecutiveDays ? 1 : 0);
		}
		
		if(OnResetProgress != null)
			OnResetProgress(resetType);
	}

	/// <summary>
	/// Zeroes unfinished quests of one objective type without raising OnResetProgress.
	/// </summary>
	public void ResetProgress(ObjectiveType type)
	{
		foreach(var slot in questSlots)
		{
			if(!slot.IsEmpty && !slot.IsComplete && slot.Quest.ObjectiveType == type)
				slot.Progress = 0;
		}
	}

	public QuestSlot GetQuestSlot(int i)
	{
		return questSlots[i];
	}

	public QuestSlot GetQuestSlotByScene(Scenes scene)
	{
		return questSlots.FirstOrDefault(o => GetSlotByScenePredicate(o, scene));
	}

	public QuestSlot GetActiveQuestSlotByScene(Scenes scene)
    {
		// Prefers a completed but unclaimed slot for the scene, then any unclaimed one; null if
		// neither exists.
		return questSlots.FirstOrDefault(o => GetSlotByScenePredicate(o, scene) && o.IsComplete && o.QuestStatus != QuestStatus.Claimed) ?? questSlots.FirstOrDefault(o => GetSlotByScenePredicate(o, scene) && o.QuestStatus != QuestStatus.Claimed);
    }

	public QuestSlot GetActiveQuestSlotByStreet(Scenes scene)
    {
		return questSlots.FirstOrDefault(o => o.IsComplete && o.QuestStatus != QuestStatus.Claimed && GetSlotByStreetPredicate(o, scene)) ?? questSlots.FirstOrDefault(o => o.QuestStatus != QuestStatus.Claimed && GetSlotByStreetPredicate(o, scene));
    }

    public QuestSlot[] GetActiveQuestSlotsByStreet(Scenes scene)
    {
		return questSlots.Where(o => o != null && (o.IsComplete || o.IsActive) && !o.IsEmpty && GetSlotByStreetPredicate(o, scene)).ToArray();
    }

    private bool GetSlotByScenePredicate(QuestSlot slot, Scenes scene)
    {
        if(slot.Quest == null)
            return false;

        return slot.Quest.Scenes == scene;
    }

	private bool GetSlotByStreetPredicate(QuestSlot slot, Scenes scene)
    {
        // Sceneless and Cafe quests belong to no street, so they never match.
        if(slot.Quest == null || slot.Quest.Scenes == Scenes.None || slot.Quest.Scenes == Scenes.Cafe)
            return false;

        return StoreSettingsController.Instance.GetStoreSettings(slot.Quest.Scenes).Street == scene;
    }


    public QuestSlot GetEventSlot()
    {
        return questSlots.FirstOrDefault(o => o != null && o.ObjectiveCategory == ObjectiveCategory.Event);
    }

	public void ClaimSlot(QuestSlot slot)
	{
		PlayerCurrency.Instance.AddGems(slot.Quest.GemReward);

		// The check uses the level before it is raised below; claiming at levels 4, 9 and 14 gives
		// 8, 5 and 10 keys, and later multiples of five give 0.
		if(slot.ObjectiveCategory == ObjectiveCategory.Event && (EventController.Instance.EventLevel + 1) % 5 == 0)
		{
			Debug.Log("Claiming gift"); 
			int keys = 0;
			switch(EventController.Instance.EventLevel + 1)
			{
				case 5:
					keys = 8;
					break;
				case 10:
					keys = 5;
					break;
				case 15:
					keys = 10;
					break;
				default:
					keys = 0;
					break;
			}

			// Keys are added only when the gift panel runs its callback.
			PanelManager.Instance.GetPanel<GiftOpenPanel>().ShowGift(() => {PlayerCurrency.Instance.AddKeys(keys);}, GiftOpenPanel.GiftType.Keys, keys);
		}

		PlayerLevelController.Instance.AddExperience(10);

		if(slot.ObjectiveCategory == ObjectiveCategory.Event){
			CallarixAnalytics.EventQuestCompleted();
			EventController.Instance.EventLevel++;

			if(EventController.Instance.EventLevel >= EventController.Instance.MaxEventLevel)
				EventController.Instance.UnlockEventReward(false);

			if(ProgressWalkManager.Instance != null)
				ProgressWalkManager.Instance.LevelChanged();
		}

		if(slot.ObjectiveCategory == ObjectiveCategory.Daily)
		{
			// Daily claims feed the common counters, which runs a progress pass and reload before
			// the slot expires.
			AddProgress(ObjectiveType.Common_CompleteDailyQuest);
			AddProgress(ObjectiveType.Common_TotalDailyQuestsCompleted);
		}
		
		slot.ExpireSlot();

		if(OnReloadSlots != null) OnReloadSlots();
		CalculateNotifications();

		if(TutorialManager.Instance.IsTutorialActive)
			TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnQuestClaimed);
	}

	public void SkipSlot(QuestSlot slot)
	{
		// Without enough gems the store panel opens and nothing is spent or changed.
		if(PlayerCurrency.Instance.Gems < skipGemCost)
		{
			PanelManager.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
			return;
		}

		CallarixAnalytics.QuestSkipped(slot.QuestID, slot.RequirementString, slot.Quest.GemReward);
		PlayerCurrency.Instance.SpendGems(new GemsSpentData(skipGemCost, "skip_quest"));
		slot.ExpireSlot();

		if(OnReloadSlots != null) OnReloadSlots();
		CalculateNotifications();
	}

	public void UnlimitedDailyQuests(QuestSlot slot, int unlockCost)
	{
		if(PlayerCurrency.Instance.Gems < unlockCost)
		{
			PanelManager.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
			return;
		}

		CallarixAnalytics.QuestPaidDaily(slot.TimeLeft);
		PlayerCurrency.Instance.SpendGems(new GemsSpentData(unlockCost, "unlocked_daily_slot"));
		slot.UnlimitedDailyQuests();

		if(OnReloadSlots != null) 
			{Debug.Log("Reload"); OnReloadSlots();}
		CalculateNotifications();
	}
	#endregion

	#region Static Public Methods
	public static string GetRequirementTerm(ObjectiveType type, Scenes scene, ObjectiveResetType resetType, ObjectiveCardinality cardinality, string postfix = "")
	{
		// Builds a localization key; scene Cafe, type Common_NewDay and reset ConsecutiveDays give
		// "Objectives/Cafe/Common_NewDay/ConsecutiveDays/" followed by the cardinality name and
		// postfix.
		return string.Format("Objectives/{0}/{1}/{2}/{3}{4}", 
		                     scene.ToString(), type.ToString(), resetType.ToString(), cardinality.ToString(), postfix);
	}
	
	public static string GetRequirementString(ObjectiveType type, Scenes scene, ObjectiveResetType resetType, ObjectiveCardinality cardinality, int requirement = 1, string postfix = "")
	{
		string reqTerm = QuestController.GetRequirementTerm(type, scene, resetType, cardinality, postfix);
		string reqString = ScriptLocalization.Get(reqTerm);

		// A missing translation yields an empty string; otherwise the requirement fills the {0}
		// placeholder.
		if(reqString == null)
			return String.Empty;
		
		return string.Format(reqString, requirement);
	}
	
	public static string GetProgressString(ObjectiveResetType resetType, int requirement, float progress)
	{
		string progressString;

		// Progress is truncated, not rounded, and both numbers get group separators: 2.7 against
		// 1500 gives "2/1,500" in an English culture.
		if(resetType == ObjectiveResetType.SingleRun)
			progressString = string.Format("{0:n0}/{1:n0}", Math.Truncate(progress), requirement);
		else
			progressString = string.Format("{0:n0}/{1:n0}", Math.Truncate(progress), requirement);

		return progressString;
	}

	public static string GetGemRewardString(int reward)
	{
		return string.Format("<sprite name=Gem> {0}", reward);
	}

	#endregion

	/// <summary>
	/// Returns the sum of old and new progress.
	/// </summary>
	public static float GetNewProgress(ObjectiveResetType resetType, float oldProgress, float newProgress)
	{
		return newProgress + oldProgress;
	}

	public void CalculateNotifications()
	{
		NotificationCount.Value = questSlots.Count(s => s.ShowNotification);
	}

	public void QuestPanelShown()
	{
		foreach(var slot in questSlots)
		{
			// Opening the panel zeroes unfinished single-run quests before marking every slot
			// seen.
			if(slot.Quest != null && slot.Quest.ObjectiveResetType == ObjectiveResetType.SingleRun && !slot.IsComplete)
			{
				slot.Progress = 0;
				QuestController.Instance.ResetProgress(ObjectiveResetType.SingleRun);
				QuestController.GetNewProgress(ObjectiveResetType.SingleRun, 0, 0);
			}
		}

		foreach(var slot in questSlots)
		{
			slot.SeeSlot();
		}

		CalculateNotifications();
	
	}

	private void TotalNotificationCountChanged()
	{
		// Sums the quest and trophy counts.
		TotalNotificationCount.Value = NotificationCount + TrophyController.Instance.NotificationCount;
	}

	public void CheckEventLevelForChristmas()
	{
		if(EventController.Instance.EventLevel >= EventController.Instance.MaxEventLevel)
			EventController.Instance.UnlockEventReward(false);
	}
}
