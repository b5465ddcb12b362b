/*
 * Base behaviour for a scene-bound object that shows a quest. It looks up its active quest slot
 * from QuestController at Start and again on every OnReloadSlots event, and it hides itself while
 * the tutorial is active. Subclasses override the virtual hooks, and OpenQuestPopupPanel is empty
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestHolder : MonoBehaviour
{
	[SerializeField]
	protected Scenes scene;

	protected Sprite questSprite = null;

	[SerializeField]
	protected GameObject questUpdateIcon = null;

	[SerializeField]
	protected GameObject questCompleteIcon = null;

	[SerializeField]
	protected QuestSlot slot = null;

	protected BetterButton button;

	public Scenes Scene
	{
		get { return scene; }
		set { scene = value; }
	}

	public QuestSlot QuestSlot
	{
		get { return slot; }
	}

	protected virtual void Awake()
	{
		// Awake caches the button because Initialise may disable it.
		button = GetComponent<BetterButton>();
	}

	protected virtual void Start()
	{
		// Subscribes before the first Initialise. OnDestroy unsubscribes, and skips this when the
		// controller or the event is missing.
		Singleton<QuestController>.Instance.OnReloadSlots += Initialise;		
		Initialise();
	}

	public virtual void Initialise()
	{
        // During the tutorial the button is disabled and the object hidden, but the slot lookup
        // below still runs.
        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            button.Interactable = false;
            this.gameObject.SetActive(false);
        }

		// Streets and games use different lookups, and a scene that is neither keeps the slot it
		// already had.
		if (StoreSettingsController.IsStreet(scene))
		{
			slot = Singleton<QuestController>.Instance.GetActiveQuestSlotByStreet(scene);
		}
		else if (StoreSettingsController.IsGame (scene))
		{
			slot = Singleton<QuestController>.Instance.GetActiveQuestSlotByScene (scene);
		}
	}

    /// <summary>
    /// The target is not used, and the call behaves like Initialise().
    /// </summary>
    public virtual void Initialise(Transform target)
    {
        
        Initialise();
        
    }

    /// <summary>
    /// The given slot is replaced by the scene lookup whenever the scene is a street or a game.
    /// </summary>
    public virtual void Initialise(QuestSlot questSlot)
    {
        slot = questSlot;
        Initialise();
    }

    /// <summary>
    /// Unlike the other overloads, this one keeps the given slot without any scene lookup.
    /// </summary>
    public virtual void Initialise(Transform target, QuestSlot questSlot, HubShopkin shopkin)
    {
        if (Singleton<TutorialManager>.Instance.IsTutorialActive)
        {
            button.Interactable = false;
            this.gameObject.SetActive(false);
        }
        
        slot = questSlot;
    }
    
    public virtual void OpenQuestPopupPanel ()
    {
	}

	public virtual void CompleteQuest ()
	{
		// Completing a quest only refreshes the slot, so the next active slot is picked up.
		Initialise();
        
	}

    protected virtual void OnDestroy()
    {
        if (Singleton<QuestController>.Instance && Singleton<QuestController>.Instance.OnReloadSlots != null)
        {
            Singleton<QuestController>.Instance.OnReloadSlots -= Initialise;
        }
    }
}
