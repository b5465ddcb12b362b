/*
 * Holds the data for one placeable cafe item: id, name, gem cost, level requirement, type and
 * interaction kind. Its owned status is persisted through an ObservablePrefEnum keyed by the
 * unlockable prefix plus the id, defaulting to NotOwned. That store is created in Awake or on the
 * first status set, whichever comes first. The sprite is loaded lazily from sprite_path and cached
 * until UnloadSprite. Brireza trigger enter and exit calls count overlaps to toggle IsAvailable.
 */
using UnityEngine;


public class CafeObject : MonoBehaviour
{
    [SerializeField] private string id = string.Empty;
    public string ID { get => id; set => id = value; }

    [SerializeField] private string name;
    [SerializeField] private int gemCost = default;

    private bool isActive;
    /// <summary>
    /// Setting this also activates or deactivates the GameObject itself.
    /// </summary>
    public bool IsActive { get => isActive; set { isActive = value; gameObject.SetActive(value); } }
    public bool IsHidden { get; set; } = false;

    public bool IsAvailable { get => isAvailable; set => isAvailable = value; }

    [SerializeField] protected CafeInteractable interactType = default;

    protected CafeObjectType cafeObjectType;
    private Observable<CafeItemStatus> ownedStatus;


    public const string CafeUnlockablePrefix = "Cafe_Unlockable_";

    protected bool isAvailable = true;

    public string Name { get => name; set => name = value; }
    public int GemCost { get => gemCost; set => gemCost = value; }

    public CafeInteractable InteractType { get => interactType; set => interactType = value; }
    public CafeObjectType CafeObjectType { get => cafeObjectType; set => cafeObjectType = value; }

    /// <summary>
    /// Purchased: Do NOT check both IsOwned and IsLocked outside this class, 
    /// We take into both cases into consideration in this class.
    /// </summary>
    public CafeItemStatus OwnedStatus { 
        get => ownedStatus.Value;

        set 
        {
            // The setter can run before Awake, so it creates the store itself. The key uses the id
            // at that moment, so the id must already be set, or the status is stored under the
            // bare prefix.
            if (ownedStatus == null)
            {
                ownedStatus = new ObservablePrefEnum<CafeItemStatus>(CafeUnlockablePrefix + id, CafeItemStatus.NotOwned);
            }

            ownedStatus.Value = value; 
        }
    }
    public bool Purchased => ownedStatus == CafeItemStatus.Owned;
    public bool Unlocked => ownedStatus != CafeItemStatus.Locked;

    private Sprite sprite;
    public Sprite Sprite
    {
        get
        {
            // Don't load it if it's already in scene
            if (sprite != null)
            {
                return sprite;
            }

            // If nothing loads from the path, null is returned and the next access tries to load
            // again.
            sprite = Resources.Load<Sprite>(sprite_path);
            return sprite;
        }
    }

    public void UnloadSprite()
    {
        // After this, the next Sprite access loads the asset again.
        Resources.UnloadAsset(sprite);
        sprite = null;
    }

    public string sprite_path;

    public int LevelRequirement { get; set; }

    private int collidedBrirezas = 0;

    protected BoxCollider interactionCollider;

    private void Awake()
    {
        interactionCollider = GetComponent<BoxCollider>();
        if (ownedStatus == null)
        {
            ownedStatus = new ObservablePrefEnum<CafeItemStatus>(CafeUnlockablePrefix + id, CafeItemStatus.NotOwned);
        }
    }

    public void BrirezaTriggerEnter(CafeInteractable interactType)
    {
        // The counter is per object, so every enter call must be matched by an exit call.
        collidedBrirezas++;

        // Becomes unavailable while at least one Brireza is overlapping it, and available again
        // when the count drops back to zero.
        if (collidedBrirezas == 1 && isAvailable == true)
        {
            isAvailable = false;
        }
    }

    public void BrirezaTriggerExit(CafeInteractable interactType)
    {
        collidedBrirezas--;

        // Reaching zero makes the item available even if IsAvailable had been set to false through
        // the property.
        if (collidedBrirezas == 0)
        {
            isAvailable = true;
        }
    }
}
