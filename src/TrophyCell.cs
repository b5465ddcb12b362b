/*
 * Draws one trophy slot in the cabinet: which tier image shows, its top sprite and material, the
 * progress text, the gem reward, and whether the claim or the information button appears.
 * Initialize binds a TrophySlot and draws it. While enabled, the cell redraws whenever
 * TrophyController raises OnReloadSlots. Claiming goes through TrophyController.ClaimSlot and then
 * fires OnClaim. The information button opens a modal dialog with the slot's requirement text.
 */
using System;
using Callarix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TrophyCell : MonoBehaviour{
    [SerializeField]
    private Image[] trophyImages;
    [SerializeField]
    private Image[] trophyTops;
    [SerializeField]
    private Sprite[] trophyTopSprites;
    [SerializeField]
    private Sprite[] descriptionBackgroundSprites;
    [SerializeField]
    private GameObject descriptionPanel;
    [SerializeField]
    private TMP_Text descriptionText;
    [SerializeField]
    private GameObject rewardPanelIncomplete;
    [SerializeField]
    private GameObject rewardPanelComplete;
    [SerializeField]
    private TMP_Text rewardCompleteText;
    [SerializeField]
    private TMP_Text rewardIncompleteText;
    [SerializeField]
    private GameObject completePanel;
    [SerializeField]
    private GameObject descriptionUltimateSparkles;
    [SerializeField]
    private GameObject informationButton;
    [SerializeField]
    private GameObject completeButton;
    [SerializeField]
    private Material greyscaleMaterial;
    [SerializeField]
    private Material silhouetteMaterial;
    [SerializeField]
    private GameObject silhouetteObject;
	
    private TrophySlot trophySlot;

    public TrophySlot TrophySlot { get { return trophySlot; } }

    public Action OnClaim;

    public void Initialize (TrophySlot trophySlot) {
        this.trophySlot = trophySlot;

        Reload();
    }

    /// <summary>
    /// Paired with OnDisable so that hidden cells stop redrawing. If no controller exists at enable
    /// time, nothing is subscribed. Reload expects Initialize to have set trophySlot already.
    /// </summary>
    private void OnEnable () {
        if (TrophyController.Instance != null) {
            TrophyController.Instance.OnReloadSlots += Reload;
        }
    }

    private void OnDisable () {
        if (TrophyController.Instance != null) {
            TrophyController.Instance.OnReloadSlots -= Reload;
        }
    }

    public void Reload () {
        // An empty slot, whose tier index lies past the last tier, shows only the complete panel.
        // For a non-empty slot, the two reward panels are narrowed down further below.
        completePanel.SetActive(trophySlot.IsEmpty);
        descriptionPanel.SetActive(!trophySlot.IsEmpty);
        rewardPanelComplete.SetActive(!trophySlot.IsEmpty);
        rewardPanelIncomplete.SetActive(!trophySlot.IsEmpty);

        for (int i = 0; i < trophyTops.Length; i++) {
            Image trophyImage = trophyImages[i];
            Image trophyTop = trophyTops[i];

            // Shows the image one behind the stored index, floored at 0. Index 0 and index 1 both
            // show image 0, and index 3 shows image 2.
            int trophyIndex = Mathf.Max(0, trophySlot.TrophyTierIndex - 1 );

            bool enable = (i == trophyIndex);

            trophyImage.gameObject.SetActive(enable);

            if (enable == false) {
                continue;
            }

            trophyTop.sprite = GetTrophyTopSprite(trophySlot.TrophyID);

            if (trophyTop.sprite != null) {
                trophyTop.SetNativeSize();
            }

            Material material = null;

            // A hidden slot draws as a silhouette and an unclaimed first tier draws in greyscale.
            // Otherwise the material stays null, so the Image uses its default material.
            if (trophySlot.IsHidden) {
                material = silhouetteMaterial;
            } else {
                if (trophySlot.TrophyTierIndex == 0) {
                    material = greyscaleMaterial;
                }
            } 

            trophyImage.material = material;
            trophyTop.material = material;

            silhouetteObject.SetActive(trophySlot.IsHidden);

        }

        if (trophySlot.IsEmpty) {
            return;
        }

        descriptionText.text = trophySlot.ProgressString;
        // Indexed by the unshifted tier index, so descriptionBackgroundSprites needs at least one
        // entry per tier.
        descriptionPanel.GetComponent<Image>().sprite = descriptionBackgroundSprites  [trophySlot.TrophyTierIndex];   

        // Sparkles show only on the tier that uses the last background sprite, for example tier
        // index 4 with five sprites.
        descriptionUltimateSparkles.SetActive(trophySlot.TrophyTierIndex == descriptionBackgroundSprites.Length-1);         

        if (trophySlot.IsComplete) {
            rewardCompleteText.text = trophySlot.RewardString;
        } else {
            rewardIncompleteText.text = trophySlot.RewardString;
        }
        rewardPanelComplete.SetActive(trophySlot.IsComplete);
        rewardPanelIncomplete.SetActive(!trophySlot.IsComplete);

        completeButton.SetActive(trophySlot.IsComplete);
        informationButton.SetActive(!trophySlot.IsComplete);
                  

    }

    /// <summary>
    /// Finds a top sprite whose asset name equals the trophy ID. A miss logs an error and returns
    /// null, and Reload then skips SetNativeSize.
    /// </summary>
    private Sprite GetTrophyTopSprite (string trophyID) {
        Sprite sprite = Array.Find(trophyTopSprites, s => s.name == trophyID);

        if (sprite == null) {
            Debug.LogError("Could not find trophy top sprite: " + trophyID);
        }

        return sprite;
    }

    public void TestAddProgress (int progress) {
        // Reports 99 progress to QuestController for the current tier's objective type and scenes.
        QuestController.Instance.AddProgress(trophySlot.TrophyTier.ObjectiveType, trophySlot.TrophyTier.Scenes, 99);
    }

    /// <summary>
    /// The claim request goes to TrophyController before OnClaim listeners run.
    /// </summary>
    public void ClaimPressed () {
        TrophyController.Instance.ClaimSlot(trophySlot);

        if (OnClaim != null) {
            OnClaim();
        }
    }

    public void InformationPressed () {
        DialogPanel dialogPanel = PanelManager.Instance.GetPanel<DialogPanel>();
        dialogPanel.ShowDialog(
            title: string.Empty,
            bodyText: trophySlot.RequirementString,
            showType: Panel.PanelShowType.Modal);
    }
}
