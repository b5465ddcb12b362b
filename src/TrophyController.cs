using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds trophy slots from the sheet and advances them as quest progress comes in.
/// </summary>
public class TrophyController : Singleton<TrophyController>
{
    /// <summary>
    /// The player's trophies.
    /// </summary>
    List<TrophySlot> trophySlots;

    /// <summary>
    /// Action called when slots need to be reloaded.
    /// </summary>
    public System.Action OnReloadSlots { get; set; }

    protected override void Initialize()
    {

        // Initialise

        Trophies trophies = Resources.LoadAll<Trophies>("QuickSheet/")[0];

        trophySlots = new List<TrophySlot>();
        // Rows are grouped by trophy ID and sorted by tier, one slot per trophy.
        var trophyTiers =
            trophies
            .GroupBy(t => t.TrophyID)
            .Select(g => g.OrderBy(t => t.TrophyTierType).ToList());

        foreach (var trophyTierList in trophyTiers)
        {
            TrophiesData[] tiers = new TrophiesData[4];
            for (int i = 0; i < tiers.Length; ++i)
            {
                // A tier list must run 0..3 with no gaps; otherwise the error is logged and the
                // remaining tiers stay null.
                if (i >= trophyTierList.Count || trophyTierList[i].TrophyTierType != (TrophyTierType)i)
                {
                    Debug.LogError(string.Format("Trophy ({0}) is invalid", trophyTierList[0].TrophyID));
                    break;
                }
                tiers[i] = trophyTierList[i];
            }

            trophySlots.Add(new TrophySlot(tiers));
        }
    }

    Observable<int> notificationCount = new Observable<int>();
    public Observable<int> NotificationCount { get { return notificationCount; } }

    private void Start()
    {
        QuestController.Instance.OnAddProgress += AddProgress;
        Singleton<QuestController>.Instance.OnResetProgress += ResetProgress;
    }

    private string GetTierName(int currentTier)
    {
        TrophyTierType trophyTier = (TrophyTierType)currentTier;
        return trophyTier.ToString();
    }

    private void AddProgress(ObjectiveType type, Scenes scene, float progress = 1)
    {
        // Progress earned while the tutorial is active never counts toward trophies.
        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
            return;

        foreach (var slot in trophySlots)
        {
            if (!slot.IsEmpty && slot.TrophyTier.ObjectiveType == type && slot.TrophyTier.Scenes == scene)
            {
                bool wasComplete = slot.IsComplete;

                // The reset type decides how the new amount combines with the stored progress.
                slot.Progress = QuestController.GetNewProgress(slot.TrophyTier.ObjectiveResetType, slot.Progress, progress);

                // Analytics fire only on the transition to complete, not on every update after it.
                if (slot.IsComplete && !wasComplete)
                    CallarixAnalytics.TrophyCompleted(slot.RequirementString, slot.TrophyTierIndex);
            }
        }

        if (OnReloadSlots != null)
            OnReloadSlots();

        CalculateNotifications();
    }
    
    /// <summary>
    /// Function to reset progress.
    /// </summary>
    /// <param name="resetType">Reset type of the trophies to reset.</param>
    public void ResetProgress(ObjectiveResetType resetType)
    {
        // Completed slots keep their progress, so an unclaimed trophy survives a reset.
        foreach (var slot in trophySlots.Where(s => !s.IsEmpty && !s.IsComplete && s.TrophyTier.ObjectiveResetType == resetType))
        {
            slot.Progress = 0;
        }

        if (OnReloadSlots != null)
            OnReloadSlots();
    }

    public void ResetProgress(ObjectiveType objectiveType)
    {
        foreach (var slot in trophySlots.Where(s => !s.IsEmpty && !s.IsComplete && s.TrophyTier.ObjectiveType == objectiveType))
        {
            slot.Progress = 0;
        }

        if (OnReloadSlots != null)
            OnReloadSlots();
    }

    /// <summary>
    /// Function to claim a slot.
    /// </summary>
    /// <param name="slot">Slot to claim.</param>
    public void ClaimSlot(TrophySlot slot)
    {
        slot.ClaimSlot();
        if (OnReloadSlots != null)
            OnReloadSlots();

        CalculateNotifications();
    }

    /// <summary>
    /// Get trophy slot.
    /// </summary>
    /// <param name="i">Index of the trophy to get.</param>
    /// <returns></returns>
    public TrophySlot GetTrophySlot(int i)
    {
        return trophySlots[i];
    }

    /// <summary>
    /// Get trophy slot by scene.
    /// </summary>
    /// <param name="scene">Scene of the trophy to get.</param>
    /// <returns></returns>
    public TrophySlot GetTrophySlotByScene(Scenes scene)
    {
        // Slots with no current tier are skipped; returns null when none match.
        return trophySlots.FirstOrDefault(o => o.TrophyTier != null && o.TrophyTier.Scenes == scene);
    }

    public TrophySlot GetTrophySlotByID(string id)
    {
        return trophySlots.FirstOrDefault(o => o.TrophyID == id);
    }


    /// <summary>
    /// Find trophy by it's ID.
    /// </summary>
    /// <param name="ID">ID to search for.</param>
    /// <returns></returns>
    public TrophySlot FindTrophySlotByName(string ID)
    {
        foreach (TrophySlot trophySlot in trophySlots)
        {
            if (trophySlot.TrophyID == ID)
            {
                return trophySlot;
            }
        }
        
        // Returns null when no slot has the given ID.
        Debug.Log("Unable to find trophy with ID: " + ID);
        return null;
    }

    /// <summary>
    /// Gets the amount of trophies under the player's possesion.
    /// </summary>
    public int TrophyCount
    {
        get
        {
            if (trophySlots == null)
            {
                TorvaRa.MKLog.Log("Trophy Slots null");
            }

            return trophySlots.Count;
        }
    }

    // ------------------------------------------------------

    /// <summary>
    /// Calculates the amount of notifications for the trophy panel.
    /// </summary>
    void CalculateNotifications()
    {
        // Counts completed slots, which drives the badge shown on the trophy panel.
        notificationCount.Value = trophySlots.Count(s => s.IsComplete);
    }
}
