/*
 * Shows one QuestCell per quest slot: Initialize clones the first cell found under this object
 * until there are QuestController.NumberOfQuestSlots cells, and RefreshQuests binds each cell to
 * its slot. Every cell but the first is also listed as hidden, so while a tutorial quest is active
 * only the first cell is visible. The showing flag lets OnShow and OnEnable share the refresh
 * without running it twice.
 */
using System;
using I2.Loc;
using UnityEngine.UI;
using UnityEngine;


public class QuestSubPanel : TabSubPanel
{
	#region Inspector

	[SerializeField]
	private Sprite[] questGivers;

	#endregion Inspector

	#region Privates

    private QuestCell[] questCells;
    private QuestCell[] hiddenQuestCells; // To allow Label availability of quest tutorial

	private bool  showing;

	#endregion Privates

	#region Protected Methods

	protected override void Initialize()
	{
		// Includes inactive children, so the template may start hidden, but at least one QuestCell
		// must exist.
		var firstCell = GetComponentInChildren<QuestCell>(true);
		var parent = firstCell.transform.parent;

		questCells = new QuestCell[QuestController.NumberOfQuestSlots];
        // With 3 slots, questCells holds the template and two clones, and hiddenQuestCells holds
        // just the two clones.
        hiddenQuestCells = new QuestCell[QuestController.NumberOfQuestSlots - 1];

		questCells[0] = firstCell;
		for (int i = 1; i < QuestController.NumberOfQuestSlots; ++i)
        {
			questCells[i] = Instantiate(firstCell,
				parent, false);
            hiddenQuestCells[i-1] = questCells[i]; // Add to array
		}
	}

	protected override void OnShow()
	{
		QuestController.Instance.QuestPanelShown();
        
        if(TutorialManager.Instance.IsTutorialActive == true)
        {
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnQuestPanelOpened);
        }

        RefreshQuests();

		showing = true;
	}

	protected void OnEnable()
	{
		// Refreshes only if OnShow has not already done so since the last disable.
		if (!showing)
        {
			RefreshQuests();
		}

		showing = true;

	}

	protected void OnDisable()
	{
		showing = false;
	}
	#endregion Protected Methods

	#region Public Methods

	public void RefreshQuests()
	{
		for (int i = 0; i < questCells.Length; ++i)
        {
			questCells[i].Initialize(QuestController.Instance.GetQuestSlot(i));
		}
        bool noTutorialQuest = TutorialManager.Instance.GetCurrentTutorialQuestData() == null; // Safe to hide the tutorial cells

        for(int i = 0; i < hiddenQuestCells.Length; i++)
        {
            hiddenQuestCells[i].gameObject.SetActive(noTutorialQuest);
            
        }
      
	} 

	public Sprite GetQuestGiverSprite(ObjectiveCharacter giver)
	{
		var key = giver.ToString();
		// Matches sprite asset names to the enum name; a miss falls back to the first sprite and
		// logs an error.
		var sprite = Array.Find(questGivers, s => { return s.name == key; });

		if (sprite == null)
        {
			sprite = questGivers[0];
			Debug.LogError("Could not find quest giver sprite: " + key);
		}

		return sprite;
	}

	#endregion Public Methods
}
