/*
 * A quest marker that hovers over a street shopkin and follows it every frame at a fixed offset.
 * Initialise stores the target, the shopkin and the quest giver, then calls Reload to decide
 * whether the marker is visible. Reload runs again whenever QuestController raises OnReloadSlots.
 * Opening the popup pans the camera to the marker, shows the popup when the pan finishes, and
 * stops the shopkin from interacting until the popup's OnClosed turns it back on. OnDestroy
 * removes the subscriptions that Start makes.
 */
using UnityEngine;
using Callarix.Hub;

public class QuestHolderStreet : QuestHolder
{
    //  panning
    private Transform followTarget;
    [SerializeField]
    Vector3 followOffset = new Vector3(0, 3f, 0);
    
    //  Camera
    private CameraPan cameraPan;
    private HubShopkin shopkin;

    private ObjectiveCharacter character;

    protected override void Awake()
    {
        base.Awake();

        cameraPan = FindObjectOfType<CameraPan>();
    }
    
    protected override void Start()
    {
        PanelManager.Instance.GetPanel<QuestPopupPanel>().OnClosed += OnClosePanel;

        QuestController.Instance.OnReloadSlots += Reload;
    }

    public override void Initialise(Transform target, QuestSlot questSlot, HubShopkin shopkin)
    {
        base.Initialise(target, questSlot, shopkin);

        followTarget = target;
        this.shopkin = shopkin;

        character = questSlot.QuestGiver;    

        Reload();
    }

    private void Update()
    {
        // animation is follow the shopkin
        this.transform.position = followTarget.position + followOffset;
    }

    public override void OpenQuestPopupPanel()
    {
        base.OpenQuestPopupPanel();

        // Camera effect - Drifting toward object
        DG.Tweening.TweenCallback showPopup =
            delegate
            {
                PanelManager.Instance.GetPanel<QuestPopupPanel>().InitialiseShow(this, slot, questSprite);
            };

        // Run tween and panel display
        if (cameraPan != null)
        {
            // The popup is shown from the pan's completion callback, so without a CameraPan no
            // popup appears.
            cameraPan.PanToPosition(transform.position, showPopup);
            shopkin.Interact(false);
        }
    }

    public void OnClosePanel()
    {
        shopkin.Interact(true);
    }

    public void Reload()
    {
        // A missing or empty slot hides the marker and skips the sprite and icon updates.
        if (QuestSlot == null || QuestSlot.IsEmpty)
        {
            gameObject.SetActive(false);
            return;
        }

        questSprite = PanelManager.Instance.GetPanel<QuestPanel>().GetPanel<QuestSubPanel>().GetQuestGiverSprite(slot.QuestGiver);

        questUpdateIcon.SetActive(slot.IsActive && !slot.IsComplete);
        // The complete icon stays visible until the quest is claimed.
        questCompleteIcon.SetActive(slot.IsComplete && slot.QuestStatus != QuestStatus.Claimed);

        // Visible only while the slot's giver is still the character captured in Initialise and
        // the quest has a shop (none for the cafe or no scene) on the street of the current game.
        gameObject.SetActive(QuestSlot.QuestGiver == character &&
            QuestSlot.Quest.Scenes != Scenes.None && QuestSlot.Quest.Scenes != Scenes.Cafe &&
            StoreSettingsController.Instance.GetStreetStoreIsOn(QuestSlot.Quest.Scenes) == MasterController.Instance.currentGame);
    }

    protected override void OnDestroy()
    {
        if (PanelManager.Instance.GetPanel<QuestPopupPanel>().OnClosed != null)
        {
            PanelManager.Instance.GetPanel<QuestPopupPanel>().OnClosed -= OnClosePanel;
        }

        if (QuestController.Instance.OnReloadSlots != null)
            QuestController.Instance.OnReloadSlots -= Reload;
    }
}
