/*
 * Tracks one tiered trophy: an ordered array of TrophiesData tiers, the index of the current tier
 * and the progress toward it. Both values are kept in ObservablePrefInt and ObservablePrefFloat
 * under keys built from the trophy ID. Load maps the index to TrophyTier, and ClaimSlot pays gems,
 * advances to the next tier and decides whether progress carries over. The string properties
 * format progress, requirement and reward text through QuestController.
 */
using System;
using Callarix;
using UnityEngine;

public class TrophySlot {
    /// <summary>
    /// The ID comes from tiers[0], so the array must be non-empty before the prefs are created.
    /// Both prefs start from 0.
    /// </summary>
    public TrophySlot (TrophiesData[] tiers) {
        this.tiers = tiers;

        trophyTierIndex = new ObservablePrefInt("TrophyController_TrophySlot_TierIndex_" + TrophyID, 0);
        trophyProgress = new ObservablePrefFloat("TrophyController_TrophySlot_Progress_" + TrophyID, 0);

        Load();          
    }

    TrophiesData[] tiers;
    public TrophiesData TrophyTier { get; private set; }

    ObservablePrefFloat trophyProgress;
    ObservablePrefInt trophyTierIndex;

    /// <summary>
    /// Any index outside the array, such as 3 for a three-tier trophy after its last claim, leaves
    /// TrophyTier null, so the slot reads as empty.
    /// </summary>
    public void Load () {
        if ((int)trophyTierIndex >= 0 && (int)trophyTierIndex < tiers.Length) {
            TrophyTier = tiers[(int)trophyTierIndex];
        } else {
            TrophyTier = null;
        }
    }

    public int TrophyTierIndex {
        get {
            // Clamped to 0 through tiers.Length inclusive, so after the final claim it equals
            // Length, one past the last tier.
            return Mathf.Clamp((int)trophyTierIndex, 0, tiers.Length);
        }
    }

    public string TrophyID {
        get {
            return tiers[0].TrophyID;
        }
    }

    /// <summary>
    /// The getter caps stored progress at the requirement, so 12 stored against 10 required reads
    /// 10. It needs a non-empty slot. The setter stores the raw value.
    /// </summary>
    public float Progress {
        get {
            return Mathf.Min((float)trophyProgress, (float)TrophyTier.Requirement);
        }
        set {
            trophyProgress.Value = value;
        }
    }

    public bool IsComplete {
        get {
            // Compares the raw stored value, so any overshoot still counts as complete.
            return TrophyTier != null && (float)trophyProgress >= TrophyTier.Requirement;
        }
    }

    public bool IsEmpty {
        get {
            return TrophyTier == null;
        }
    }

    public void ClaimSlot () {
        if (IsEmpty)
            return;

        // The reward comes from the tier being claimed, before the index moves on.
        PlayerCurrency.Instance.AddGems(TrophyTier.GemReward);

        trophyTierIndex.Value++;

        // TrophyTier still refers to the claimed tier until Load runs, so it is captured here for
        // the comparison below.
        TrophiesData currentTrophyData = TrophyTier;

        Load();

        // If the reset is ongoing and the next trophy is the same as the current one,
        // don't overwrite the progress (since that will be carried over).
        if (!IsEmpty && currentTrophyData.ObjectiveResetType == ObjectiveResetType.Ongoing &&
            currentTrophyData.ObjectiveType == TrophyTier.ObjectiveType &&
            currentTrophyData.Scenes == TrophyTier.Scenes &&
            currentTrophyData.ObjectiveResetType == TrophyTier.ObjectiveResetType) {
            return;
        }

        // Otherwise the next tier starts from zero, and this includes the case where the slot has
        // just become empty.
        trophyProgress.Value = 0;

    }

    public string RequirementString {
        get {
            if (IsHidden) {
                return I2.Loc.ScriptLocalization.QuestPanel.TrophyKeepPlaying;
            }

            // Unlike ProgressString, this passes an empty string as the last argument.
            return QuestController.GetRequirementString(
                    TrophyTier.ObjectiveType,
                    TrophyTier.Scenes,
                    TrophyTier.ObjectiveResetType,
                    TrophyTier.ObjectiveCardinality,
                    TrophyTier.Requirement,
                    string.Empty);
        }
    }

    /// <summary>
    /// Builds rich text: for requirements other than 1, a size-25 progress line, followed by the
    /// short requirement text. A hidden slot shows a size-30 "???" instead.
    /// </summary>
    public string ProgressString {
        get {
            if (IsHidden) {
                return "<size=30>???";
            }

            string progressString = string.Empty;

            // Only show progress for objectives that need more than one thing.
            if (TrophyTier.Requirement != 1) {

                // Streets go directly from 1 to N but don't accrue progress, so when you're
                // viewing a street at level 1 it would show you the progress 1/N and a requirement N STREETS.
                // Instead, it should show you 0 (for "inactive/incomplete), and N.
                if (TrophyTier.Requirement > Progress && TrophyTier.ObjectiveResetType == ObjectiveResetType.SingleRun && 
                    StoreSettingsController.IsStreet(MasterController.Instance.currentGame)) {
                    progressString += string.Format(
                        "<size=25>{0}</size>\n", 
                        QuestController.GetProgressString(TrophyTier.ObjectiveResetType, TrophyTier.Requirement, 0));
                }

                else {
                progressString += string.Format(
                    "<size=25>{0}</size>\n", 
                    QuestController.GetProgressString(TrophyTier.ObjectiveResetType, TrophyTier.Requirement, Progress));
            }
        }
            
            progressString += QuestController.GetRequirementString(
                    TrophyTier.ObjectiveType,
                    TrophyTier.Scenes,
                    TrophyTier.ObjectiveResetType,
                    TrophyTier.ObjectiveCardinality,
                    TrophyTier.Requirement,
                    "/Short");

            return progressString;
        }
    }

    public string RewardString {
        get {
            return QuestController.GetGemRewardString(TrophyTier.GemReward);
        }
    }

    /// <summary>
    /// True only for a mystery trophy on its first tier that is not yet complete. Once that tier
    /// completes, its real details show even before it is claimed.
    /// </summary>
    public bool IsHidden {
        get {
            return !IsEmpty && !IsComplete && tiers[0].IsMystery && TrophyTierIndex == 0;
        }
    }
}
