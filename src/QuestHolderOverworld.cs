/*
 * An overworld quest marker. Initialise shows it only when its slot exists and is not disabled,
 * sets its sprite from the quest giver and sets the update and complete icons. During the tutorial
 * the button is made non-interactable. Start and OnDestroy are overridden as empty methods without
 * calling base, so the base versions never run. Opening the popup pans the overworld camera to a
 * point 4 units past the marker on z and shows the popup when the pan finishes.
 */
using UnityEngine;
using DG.Tweening;

public class QuestHolderOverworld : QuestHolder
{
    private OverworldCameraRayCaster overworldCamera;

    [SerializeField]
    private SpriteRenderer spriteRenderer;

    protected override void Awake()
    {
        base.Awake();

        overworldCamera = FindObjectOfType<OverworldCameraRayCaster>();
    }

    protected override void Start()
    {

    }

    protected override void OnDestroy()
    {
        
    }

    public override void Initialise()
    {
        // The tutorial hides the marker first, but a valid slot below reactivates the object while
        // the button stays non-interactable.
        if (TutorialManager.Instance.IsTutorialActive)
        {
            button.Interactable = false;
            gameObject.SetActive(false);
        }

        if (slot != null && !slot.DisableSlot)
        {
            gameObject.SetActive(true);

            questSprite = PanelManager.Instance.GetPanel<QuestPanel>().GetPanel<QuestSubPanel>().GetQuestGiverSprite(slot.QuestGiver);

            if (spriteRenderer != null)
            {
                spriteRenderer.sprite = questSprite;
            }

            questUpdateIcon.SetActive(slot.IsActive && !slot.IsComplete);
            // The complete icon stays visible even after the quest is claimed.
            questCompleteIcon.SetActive(slot.IsComplete);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public override void Initialise(QuestSlot questSlot)
    {
        slot = questSlot;

        Initialise();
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
        if (overworldCamera != null)
        {
            Vector3 target = new Vector3(transform.position.x, transform.position.y, transform.position.z + 4f);
            overworldCamera.PanToPosition(target, showPopup);
        }
    }
}
