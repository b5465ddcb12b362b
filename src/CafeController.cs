/*
 * Runs the cafe hub scene: it places furniture, brireza and callarix objects into fixed slots,
 * handles taps on them, and switches the scene between normal play and a customising mode. Start
 * builds everything from saved slot IDs and the catalogues, and adds every configurable item to
 * cafeItems, which the customisation panel later filters by type. Taps in customising mode send
 * the pressed object's candidates to CafeCustomisationPanel, which calls back into ChangeSlot to
 * swap the object, save every slot and re-highlight. Slot contents persist through MKPlayerPrefs
 * keys made of a prefix plus the slot's list index. Objects move between the SecondaryCollision
 * and SelectedFurniture layers to show which ones are highlighted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;

using Callarix.Hub;

/// <summary>
/// Controller for cafe.
/// </summary>
public class CafeController : Singleton<CafeController>, IPointerClickHandler
{
    /// <summary>
    /// Values for CustomiseState; the property setter reacts to each one by toggling the back
    /// button or refreshing slot and VIP visibility.
    /// </summary>
    public enum CustomisationState
    {
        None,
        All,
        Single
    }
    /// <summary>
    /// Backing field for CustomiseState; assign through the property so that its side effects run.
    /// </summary>
    private CustomisationState customiseState;

    /// <summary>
    /// Shown while customising and hidden otherwise; it may be left unassigned, because
    /// ChangeCustomiseState checks it for null.
    /// </summary>
    [SerializeField]
    private GameObject blocker;

    //Whether the cafe can be customised.
    private bool customising;

    /// <summary>
    /// Shown on entering the Single state and hidden on entering All; entering None leaves it as it
    /// is.
    /// </summary>
    [SerializeField]
    private GameObject backButton;

    /// <summary>
    /// vipLocked and vipUnlocked are toggled as a pair by VipAreaVisibility, so exactly one of them
    /// is active after each refresh.
    /// </summary>
    [SerializeField, Header("VIP")]
    private GameObject vipLocked;

    [SerializeField]
    private GameObject vipUnlocked;

    /// <summary>
    /// Parent of the VIP area's furniture; it is active only while the player holds at least one
    /// VIP code.
    /// </summary>
    [SerializeField]
    private Transform vipFurnitureParent;

    //List of all of the items in the cafe.
    private List<CafeObject> cafeItems = new List<CafeObject>();

    //List of active furniture.
    private List<CafeObject> activeFurniture = new List<CafeObject>();

    /// <summary>
    /// After any ChangeSlot replaces an object, every cell in this list gets Selected set to false.
    /// </summary>
    public List<CustomiseCell> cells = new List<CustomiseCell>();

    [Header("Furniture")]
    [SerializeField]
    private List<FurnitureSlot> furnitureSlots;
    /// <summary>
    /// Filled from FurnitureManager in InitialiseFurniture; each item's prefab CafeObject is set up
    /// from it and added to cafeItems.
    /// </summary>
    private List<FurnitureItem> allFurniture;

    /// <summary>
    /// The slot's index in furnitureSlots is appended to this prefix, giving the key
    /// Cafe_Furniture_Slot_0 for the first slot.
    /// </summary>
    private const string FurnitureSlotPrefix = "Cafe_Furniture_Slot_";

    [Header("Brirezas")]
    [SerializeField]
    private List<BrirezaSlot> brirezaSlots;
    [SerializeField]
    private List<CafeObject> allBrirezas;
    /// <summary>
    /// Holds the spawned brireza instances, not the prefabs in allBrirezas; it is created in
    /// Initialize and filled by SpawnBrireza.
    /// </summary>
    private List<CafeObject> activeBrirezas;

    private const string BrirezaSlotPrefix = "Cafe_Brireza_Slot_";

    [Header("Callarix")]
    [SerializeField]
    private List<CafeObject> allCallarix;
    [SerializeField]
    private List<CallaRixlot> callaRixlots;
    /// <summary>
    /// Holds spawned callarix instances; AddShopkin adds to it and ChangeSlot removes the replaced
    /// ones.
    /// </summary>
    private List<CafeObject> activeCallarix;

    /// <summary>
    /// Prefix for the keys of callaRixlots, with the slot's list index appended, as for the other
    /// slot lists.
    /// </summary>
    private const string CallaRixlotPrefix = "Cafe_Shopkin_Slot_";

    [Header("Props")]
    [SerializeField]
    private CafeProp[] props = new CafeProp[5];
    [SerializeField]
    private CafeTrophyCell cafeCell;
    [SerializeField]
    private Transform canvasContentParent;
    /// <summary>
    /// One cell per trophy, created on the first InitialiseProps call; later calls reuse these
    /// cells.
    /// </summary>
    private List<CafeTrophyCell> cafeTrophyCells = new List<CafeTrophyCell>();
    /// <summary>
    /// Set once the trophy cells exist, so that later InitialiseProps calls only refresh them
    /// through ReloadProps.
    /// </summary>
    private bool trophiesInitialised;

    [SerializeField]
    private GameObject cafeSelectionObjects;

    [SerializeField]
    private Transform tutorialCafePanTarget;

    //Customisation state of cafe.
    public CustomisationState CustomiseState
    {
        get
        {
            return customiseState;
        }
        set
        {
            customiseState = value;

            // Single shows the back button without refreshing slots; None and All both rerun
            // ChangeSlotVisibility, which reads the customising flag rather than this state.
            if (customiseState == CustomisationState.Single)
                backButton.SetActive(true);
            else if (customiseState == CustomisationState.None)
                ChangeSlotVisibility();
            else
            {
                ChangeSlotVisibility();

                backButton.SetActive(false);
            }
        }
    }

    public List<CafeObject> CafeItems { get { return cafeItems; } }

    public List<CafeObject> ActiveFurniture { get { return activeFurniture; } }

    public List<CafeObject> ActiveBrirezas { get { return activeBrirezas; } }

    public List<CafeObject> ActiveCallarix { get { return activeCallarix; } }

    public Transform GetTutorialCafePanTarget { get { return tutorialCafePanTarget; } }

    /// <summary>
    /// Setting CustomiseState to None through the property runs ChangeSlotVisibility here, before
    /// Start; the active lists are created here so that Start's slot loading can add to them.
    /// </summary>
    protected override void Initialize()
    {
        this.CustomiseState = CustomisationState.None;
        this.activeCallarix = new List<CafeObject>();
        this.activeBrirezas = new List<CafeObject>();
    }

    void Start()
    {
        // Furniture must be initialised first so that cafeItems holds the furniture entries before
        // brirezas and callarix are added to it.
        InitialiseFurniture();
        InitialiseBrirezas();
        InitialiseCallarix();
        InitialiseProps();

        ChangeSlotVisibility();

        // Removing before adding keeps only one subscription even when OnEnable has already added
        // the handler.
        Singleton<TrophyController>.Instance.OnReloadSlots -= InitialiseProps;
        Singleton<TrophyController>.Instance.OnReloadSlots += InitialiseProps;
        // These subscriptions are removed in Deinitialize.
        Singleton<QuestController>.Instance.OnAddProgress += OnTrophyProgress;
        // Adding a VIP code reruns InitialiseCallarix to fill newly available shopkin slots, then
        // refreshes slot and VIP visibility.
        Singleton<MasterController>.Instance.UnlockManager.OnAddVipCode += InitialiseCallarix;
        Singleton<MasterController>.Instance.UnlockManager.OnAddVipCode += ChangeSlotVisibility;
    }

    protected override void Deinitialize()
    {
        //Unsubscribe
        Singleton<TrophyController>.Instance.OnReloadSlots -= InitialiseProps;
        Singleton<QuestController>.Instance.OnAddProgress -= OnTrophyProgress;
        Singleton<MasterController>.Instance.UnlockManager.OnAddVipCode -= InitialiseCallarix;
        Singleton<MasterController>.Instance.UnlockManager.OnAddVipCode -= ChangeSlotVisibility;
    }

    public void OnPointerClick(PointerEventData data)
    {
        if (customising)
        {
            // Components on the raycast hit are read directly, so a tap on a child collider
            // without its own CafeObject does nothing in customising mode.
            CafeObject pressedObject = data.pointerCurrentRaycast.gameObject.GetComponent<CafeObject>();
            if (pressedObject != null)
            {
                CafeObjectType type = CafeObjectType.None;

                switch(pressedObject.InteractType)
                {
                    case CafeInteractable.Brireza:
                    type = CafeObjectType.Brireza;
                    break;

                    // The pressed object's InteractType picks the catalogue type; any other value
                    // leaves type as None and the furniture path is taken.
                    case CafeInteractable.Shopkin:
                    type = CafeObjectType.Shopkin;
                    break;
                }

                // Brirezas and callarix are offered by their own type; anything else is treated as
                // furniture, and its type and selection target come from the FurnitureSlot on its
                // parent.
                if (type != CafeObjectType.None)
                    Singleton<PanelManager>.Instance.GetPanel<CafeCustomisationPanel>().
                        CafeObjectPressed(GetAllObjectsOfType(type), pressedObject.gameObject);
                else
                {
                    // The furniture instance's direct parent is taken to be its FurnitureSlot; the
                    // slot, not the instance, is what the panel receives as the object to change.
                    FurnitureSlot pressedFurnitureSlot = pressedObject.transform.
                        parent.gameObject.GetComponent<FurnitureSlot>();
                    Singleton<PanelManager>.Instance.GetPanel<CafeCustomisationPanel>().
                        CafeObjectPressed(GetAllObjectsOfType(pressedFurnitureSlot.furnitureType), pressedFurnitureSlot.gameObject);
                }

                //Highlight the custom object.
                CustomiseSingleObjectSelected(pressedObject.gameObject);
            }
        }
        else
        {
            // Taps made while the pointer is moving are ignored, so dragging across the scene does
            // not trigger characters or panels.
            if (data.IsPointerMoving())
                return;

            CafeObject pressedObject = data.pointerCurrentRaycast.gameObject.GetComponent<CafeObject>();
            if (pressedObject != null)
            {
                CafeObjectType type = CafeObjectType.None;

                switch (pressedObject.InteractType)
                {
                    case CafeInteractable.Brireza:
                        // Outside customising mode, tapping a brireza or a shopkin runs its own
                        // Interact behaviour instead of opening the customisation panel.
                        pressedObject.gameObject.GetComponent<HubInteractableBrireza>().Interact();
                        break;

                    case CafeInteractable.Shopkin:
                        type = CafeObjectType.Shopkin;
                        pressedObject.gameObject.GetComponent<HubInteractableObralio>().Interact();
                        break;
                }
            }
            else
            {
                // Hits without a CafeObject are matched by GameObject name to open a panel; any
                // other name is ignored.
                switch (data.pointerCurrentRaycast.gameObject.name)
                {
                    case "CheckoutSelection":
                        CheckoutSelected();
                        break;
                    case "CollectionSelection":
                        CollectionSelected();
                        break;
                    case "TrophySelection":
                        TrophySelected();
                        break;
                }
            }
        }
    }

    void OnEnable()
    {
        // TrophyController may not exist yet when this object is enabled, so the subscription is
        // skipped here and added again in Start.
        if (Singleton<TrophyController>.Instance != null)
        {
            Singleton<TrophyController>.Instance.OnReloadSlots -= InitialiseProps;
            Singleton<TrophyController>.Instance.OnReloadSlots += InitialiseProps;
        }
    }

    void OnDisable()
    {
        // Every slot's current ID is written to prefs whenever the controller is disabled, as well
        // as after each ChangeSlot.
        SaveAllObjects();

        if (Singleton<TrophyController>.Instance != null)
            Singleton<TrophyController>.Instance.OnReloadSlots -= InitialiseProps;
    }

    /// <summary>
    /// Progress events are reused as a signal that slot counts may have grown: VIP codes add
    /// brireza slots and collected callarix add shopkin slots.
    /// </summary>
    void OnTrophyProgress(ObjectiveType type, Scenes scene, float value)
    {
        // The scene and value arguments are not used, and any other objective type is ignored.
        if(type == ObjectiveType.Common_VIPCode)
            LoadBrirezaSlots();
        else if(type == ObjectiveType.Common_CollectShopkin)
            LoadCallaRixlots();
    }

    /// <summary>
    /// Initialise all furniture items.
    /// </summary>
    void InitialiseFurniture()
    {
        allFurniture = Singleton<FurnitureManager>.Instance.GetFurnitureItems();

        foreach (FurnitureSlot slot in furnitureSlots)
        {
            // If no ID is saved, the slot keeps the furnitureID set on it in the scene. Keys come
            // from IndexOf, so reordering furnitureSlots changes which saved ID each slot gets.
            string furnitureID = TorvaRa.MKPlayerPrefs.GetString
                (FurnitureSlotPrefix + furnitureSlots.IndexOf(slot), string.Empty);
            if (furnitureID != null && furnitureID != string.Empty)
                slot.furnitureID = furnitureID;

            // Slots are filled before the catalogue loop below, with no highlight.
            AddFurniture(slot, false);
        }

        foreach(FurnitureItem fItem in this.allFurniture)
        {
            if(fItem.FurniturePrefab == null)
            {
                Debug.LogError(fItem.name + " is null");
            }

            // Furniture entries in cafeItems are the prefab components themselves, not the scene
            // instances held in activeFurniture.
            CafeObject obj = fItem.FurniturePrefab.GetComponent<CafeObject>();
            if(obj == null)
            {
                Debug.LogError("CafeObject is null on " + fItem.name);
            }

            obj.ID = fItem.FurnitureID;
			obj.IsHidden = fItem.IsHidden;
            obj.Name = fItem.FurnitureName;
            obj.CafeObjectType = fItem.FurnitureType;
            // The saved integer, or 1 when none is saved, is cast to CafeItemStatus; brirezas and
            // callarix use the same key format.
            obj.OwnedStatus = (CafeItemStatus)TorvaRa.MKPlayerPrefs.GetInt("Cafe_Unlockable_" + obj.ID, 1);
            obj.sprite_path = fItem.Sprite;
            obj.LevelRequirement = fItem.LevelRequirement;
			obj.GemCost = fItem.GemCost;

            cafeItems.Add(obj);
        }
    }

    /// <summary>
    /// Initialise all brirezas.
    /// </summary>
    void InitialiseBrirezas()
    {
        // Slots are unlocked and filled before the catalogue entries are registered below.
        LoadBrirezaSlots();

        foreach (CafeObject item in allBrirezas)
        {
            item.CafeObjectType = CafeObjectType.Brireza;
            item.OwnedStatus = (CafeItemStatus)TorvaRa.MKPlayerPrefs.GetInt("Cafe_Unlockable_" + item.ID, 1);
            // Brirezas are deduplicated by Name here, while callarix below are deduplicated by
            // reference.
            if (!cafeItems.Exists(i => i.Name == item.Name))
                cafeItems.Add(item);
        }
    }

    /// <summary>
    /// Load the brireza slots - either with progress or a random unlocked brireza.
    /// </summary>
    void LoadBrirezaSlots()
    {
        int numUnlocked = 0;
        foreach (BrirezaSlot slot in brirezaSlots)
        {
            if (slot.unlocked)
                numUnlocked++;
        }

        // If UnlockManager is null, the count is 0 and no slot is unlocked.
        int brirezaCount = Singleton<MasterController>.Instance.UnlockManager != null ?
            Singleton<MasterController>.Instance.UnlockManager.AvailableBrirezaSlots : 0;
        
        if (numUnlocked < brirezaCount)
        {
            // The loop runs once per missing slot: with 4 slots, 1 unlocked and 3 available, it
            // runs twice and unlocks the first two locked slots in list order.
            for (int i = brirezaCount - numUnlocked; i > 0; i--)
            {
                foreach (BrirezaSlot slot in brirezaSlots)
                {
                    // Each pass loads saved IDs for the slots up to and including the first locked
                    // one, so the slot about to be unlocked has its saved ID before AddBrireza
                    // looks for a match.
                    string brirezaID = TorvaRa.MKPlayerPrefs.GetString
                        (BrirezaSlotPrefix + brirezaSlots.IndexOf(slot), string.Empty);
                    if (brirezaID != null && brirezaID != string.Empty)
                        slot.brirezaID = brirezaID;

                    if (!slot.unlocked)
                    {
                        slot.unlocked = true;

                        AddBrireza(slot, false, Vector3.zero);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first shopkin ID that differs from a slot's brireza ID, or an empty string if
    /// there is none.
    /// </summary>
    string GetUnusedBrirezaID()
    {
        // With no brireza slots or no callarix, the loops do not run and the empty string is
        // returned.
        foreach(BrirezaSlot brirezaSlot in brirezaSlots)
        {
            foreach(CafeObject shopkin in allCallarix)
            {
                if (brirezaSlot.brirezaID != shopkin.ID)
                    return shopkin.ID;
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// Initialise all callarix.
    /// </summary>
    void InitialiseCallarix()
    {
        // This also runs on every VIP code, so the Contains check below keeps a rerun from adding
        // the same callarix twice.
        LoadCallaRixlots();

        foreach (CafeObject item in allCallarix)
        {
            item.CafeObjectType = CafeObjectType.Shopkin;
            item.OwnedStatus = (CafeItemStatus)TorvaRa.MKPlayerPrefs.GetInt("Cafe_Unlockable_" + item.ID, 1);
            if (!cafeItems.Contains(item))
                cafeItems.Add(item);
        }
    }

    /// <summary>
    /// Load the shopkin slots - either with progress or a random unlocked shopkin.
    /// </summary>
    void LoadCallaRixlots()
    {
        // Same pattern as LoadBrirezaSlots: the shortfall between available and unlocked slots is
        // filled one slot per pass, in list order.
        int numUnlocked = 0;
        foreach (CallaRixlot slot in callaRixlots)
        {
            if (slot.unlocked)
                numUnlocked++;
        }

        // Uses AvailableCallaRixlots from UnlockManager, or 0 when UnlockManager is null.
        int shopkinCount = Singleton<MasterController>.Instance.UnlockManager != null ?
            Singleton<MasterController>.Instance.UnlockManager.AvailableCallaRixlots : 0;

        if (numUnlocked < shopkinCount)
        {
            for (int i = shopkinCount - numUnlocked; i > 0; i--)
            {
                foreach (CallaRixlot slot in callaRixlots)
                {
                    string shopkinID = TorvaRa.MKPlayerPrefs.GetString
                        (CallaRixlotPrefix + callaRixlots.IndexOf(slot), string.Empty);
                    // The saved value goes into obralioID, which AddShopkin compares with each
                    // callarix GameObject's name.
                    if (shopkinID != null && shopkinID != string.Empty)
                        slot.obralioID = shopkinID;

                    if (!slot.unlocked)
                    {
                        slot.unlocked = true;
                        AddShopkin(slot, false, Vector3.zero);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Initialise props.
    /// </summary>
    void InitialiseProps()
    {
        if (trophiesInitialised)
        {
            // Reloading refreshes the existing trophy cells only; props are not rechecked and no
            // cells are added.
            ReloadProps();
            return;
        }

        foreach (CafeProp prop in props)
            prop.gameObject.SetActive(prop.IsPropUnlocked());

        // The cell count is fixed by TrophyCount at the first call, and each cell is initialised
        // with its own index.
        for (int i = 0; i < Singleton<TrophyController>.Instance.TrophyCount; i++)
        {
            CafeTrophyCell cell = Instantiate(cafeCell, canvasContentParent);
            cell.Initialize(i);

            cafeTrophyCells.Add(cell);
        }

        trophiesInitialised = true;
    }

    void ReloadProps()
    {
        for(int i = 0; i < cafeTrophyCells.Count; i++)
        {
            // Each existing cell is initialised again with the same index it was created with.
            cafeTrophyCells[i].Initialize(i);
        }
    }

    void AddFurniture(FurnitureSlot slot, bool shouldHighlight)
    {
        // Loads the FurnitureItem asset stored under Resources/Cafe, with the slot's furnitureID
        // as its name.
        FurnitureItem item = Resources.Load<FurnitureItem>("Cafe/" + slot.furnitureID);
        GameObject cafeFurnitureObject = item.FurniturePrefab;

        // The instance becomes a child of the slot, then its world position and rotation are
        // copied from slot.offset.
        GameObject furniture = Instantiate(cafeFurnitureObject, slot.transform);
        furniture.transform.position = slot.offset.position;
        furniture.transform.rotation = slot.offset.rotation;
        // SecondaryCollision is the normal layer for cafe objects; customising moves highlighted
        // ones to SelectedFurniture.
        furniture.gameObject.layer = LayerMask.NameToLayer("SecondaryCollision");
        
        activeFurniture.Add(furniture.GetComponent<CafeObject>());

        // A furniture-used analytics event is sent only for these four IDs.
        if(item.FurnitureID == "Armchair_Christmas" || item.FurnitureID == "Chair_Christmas" || item.FurnitureID == "Table_Christmas" || item.FurnitureID == "ArtPortrait_Christmas")
        {
            CallarixAnalytics.EventFurnitureUsed(item.FurnitureID);
        }

        if (shouldHighlight)
            CustomiseSingleObjectSelected(furniture);
    }

    void AddBrireza(BrirezaSlot slot, bool shouldHighlight, Vector3 position)
    {
        // The first brireza whose ID equals the slot's saved ID is spawned, and the method returns
        // without picking a random one.
        foreach (CafeObject item in allBrirezas)
        {
            // A saved brireza ID is used when it matches a brireza. Otherwise, a random brireza
            // that is not already active is picked.
            if (slot.brirezaID == item.ID)
            {
                SpawnBrireza(slot, shouldHighlight, position, item.gameObject);

                return;
            }
        }

        //If there isn't already one set, use a random one.
        int randomIndex = UnityEngine.Random.Range(0, allBrirezas.Count);
        // Loops until an unused brireza is found, so it never ends if every brireza in allBrirezas
        // is already active.
        while (activeBrirezas.Exists(s => s.ID == allBrirezas[randomIndex].ID))
            randomIndex = UnityEngine.Random.Range(0, allBrirezas.Count);

        SpawnBrireza(slot, shouldHighlight, position, allBrirezas[randomIndex].gameObject);
    }

    void SpawnBrireza(BrirezaSlot slot, bool shouldHighlight, Vector3 position, GameObject prefab)
    {
        // The instance is parented to the slot, and its NavMeshAgent, Animator and
        // HubInteractableBrireza are enabled on the copy.
        GameObject brireza = Instantiate(prefab.gameObject, slot.transform);
        brireza.GetComponent<NavMeshAgent>().enabled = true;
        brireza.GetComponent<Animator>().enabled = true;
        brireza.GetComponent<HubInteractableBrireza>().enabled = true;

        // The brireza is placed at the given position, or at the navmesh-corrected slot
        // position.
        Vector3 defaultPosition = slot.transform.position;

        //Correct the position so that the brireza spawn on the navmesh.
        NavMeshHit navMeshHit;
        // Looks for the nearest navmesh point within 1 unit in any area; if none is found, the raw
        // slot position is kept.
        if (NavMesh.SamplePosition(defaultPosition, out navMeshHit, 1, NavMesh.AllAreas))
            defaultPosition = navMeshHit.position;

        // A zero vector means no position was given, so a requested position exactly at the world
        // origin also falls back to the slot position.
        if (position != Vector3.zero)
            brireza.transform.position = position;
        else
            brireza.transform.position = defaultPosition;

        brireza.layer = LayerMask.NameToLayer("SecondaryCollision");

        // The instance's CafeObject is added so that customising, idling and the filtering in
        // GetAllObjectsOfType all reach it.
        activeBrirezas.Add(brireza.GetComponent<CafeObject>());

        if (shouldHighlight)
            CustomiseSingleObjectSelected(brireza);
    }

    void AddShopkin(CallaRixlot slot, bool shouldHighlight, Vector3 position)
    {
        foreach (CafeObject item in allCallarix)
        {
            // Matches the slot ID against the GameObject name, not the ID, and spawns only into
            // unlocked slots; every matching entry is spawned.
            if (slot.obralioID == item.name && slot.unlocked)
            {
                GameObject shopkin = Instantiate(item.gameObject, slot.transform);
                shopkin.GetComponent<Animator>().enabled = true;
                shopkin.GetComponent<HubInteractableObralio>().enabled = true;
                shopkin.layer = LayerMask.NameToLayer("SecondaryCollision");
                
                activeCallarix.Add(shopkin.GetComponent<CafeObject>());

                // A zero vector again means no position was given; callarix are not snapped to the
                // navmesh.
                if (position != Vector3.zero)
                    shopkin.transform.position = position;
                else
                    shopkin.transform.position = slot.transform.position;

                if (shouldHighlight)
                    CustomiseSingleObjectSelected(shopkin);
            }
        }
    }

    /// <summary>
    /// Stop all brirezas being active.
    /// Set idle animation and stop navigation.
    /// </summary>
    public void SetBrirezasIdle(bool changeLayer)
    {
        foreach (CafeObject activeBrireza in activeBrirezas)
        {
            // Disabling the agent stops navigation, and setting WalkSpeed to 0 puts the animator
            // back to idle.
            NavMeshAgent navMeshAgent = activeBrireza.GetComponent<NavMeshAgent>();
            navMeshAgent.enabled = false;

            Animator brirezaAnimator = activeBrireza.GetComponent<Animator>();
            brirezaAnimator.SetFloat("WalkSpeed", 0f);

            // Rotates the brireza to face forward with a yaw of 0 degrees; callarix are turned to
            // 180 degrees instead.
            StartCoroutine(InteractIE(activeBrireza.gameObject, false));

            // Moves the brireza and its direct children to the highlight layer used in customising
            // mode.
            if (changeLayer)
            {
                activeBrireza.gameObject.layer = LayerMask.NameToLayer("SelectedFurniture");
                foreach (Transform child in activeBrireza.transform)
                    child.gameObject.layer = activeBrireza.gameObject.layer;
            }
        }
    }

    /// <summary>
    /// Start all brirezas being active but don't show their animations.
    /// </summary>
    public void SetBrirezasActive()
    {
        // Re-enables navigation and interaction, sends each brireza to a random point, and returns
        // it and its direct children to SecondaryCollision.
        foreach (CafeObject activeBrireza in activeBrirezas)
        {
            NavMeshAgent navMeshAgent = activeBrireza.GetComponent<NavMeshAgent>();
            navMeshAgent.enabled = true;

            activeBrireza.GetComponent<HubInteractableBrireza>().enabled = true;
            activeBrireza.GetComponent<HubInteractableBrireza>().MoveToRandomPoint();

            activeBrireza.gameObject.layer = LayerMask.NameToLayer("SecondaryCollision");
            foreach (Transform child in activeBrireza.transform)
                child.gameObject.layer = activeBrireza.gameObject.layer;
        }
    }

    /// <summary>
    /// Set all callarix to idle.
    /// </summary>
    public void SetCallarixIdle()
    {
        foreach (CafeObject activeShopkin in activeCallarix)
        {
            Animator shopkinAnimator = activeShopkin.GetComponent<Animator>();
            // The CustomiseIdle flag holds the idle pose, and HubShopkin is disabled until
            // SetCallarixActive turns it back on.
            shopkinAnimator.SetBool("CustomiseIdle", true);
            activeShopkin.GetComponent<HubShopkin>().enabled = false;

            StartCoroutine(InteractIE(activeShopkin.gameObject, true));
        }
    }

    IEnumerator InteractIE(GameObject obj, bool flipDir)
    {
        // Builds iTween arguments for a 0.3 second easeInOutSine rotation to a yaw of 180 degrees
        // when flipDir is true, or 0 degrees otherwise.
        Hashtable rotateShopkin = new Hashtable();
        if (flipDir)
            rotateShopkin.Add("rotation", new Vector3(0f, 180f, 0f));
        else
            rotateShopkin.Add("rotation", new Vector3(0f, 0f, 0f));
        rotateShopkin.Add("time", 0.3f);
        rotateShopkin.Add("easetype", "easeInOutSine");
        iTween.RotateTo(obj, rotateShopkin);

        // The coroutine only waits for the tween's duration; nothing runs after the wait.
        yield return new WaitForSeconds(.3f);
    }

    /// <summary>
    /// Activate all callarix.
    /// </summary>
    public void SetCallarixActive()
    {
        foreach (CafeObject activeShopkin in activeCallarix)
        {
            Animator shopkinAnimator = activeShopkin.GetComponent<Animator>();
            // Clears the idle flag and re-enables HubShopkin; the layers are restored separately
            // by ChangeCustomiseState.
            shopkinAnimator.SetBool("CustomiseIdle", false);
            activeShopkin.GetComponent<HubShopkin>().enabled = true;
        }
    }

    /// <summary>
    /// Change slot to another furniture object.
    /// </summary>
    /// <param name="furnitureSlot"></param>
    /// <param name="item"></param>
    public void ChangeSlot(FurnitureSlot furnitureSlot, CafeObject item)
    {
        // Choosing the item the slot already holds does nothing, so nothing is saved and no cells
        // are deselected.
        if (furnitureSlot.furnitureID != item.ID)
        {
            foreach(FurnitureSlot slot in furnitureSlots)
            {
                // Any slot holding the same ID triggers the removal, but the children removed are
                // always those of furnitureSlot itself.
                if (slot.furnitureID == furnitureSlot.furnitureID)
                {
                    if(slot.transform.childCount > 0)
                    {
                        foreach (Transform child in furnitureSlot.transform)
                        {
                            // Children named exactly GameObject are kept; every other child is
                            // removed from activeFurniture and destroyed.
                            if (child.name != "GameObject")
                            {
                                activeFurniture.Remove(child.gameObject.GetComponent<CafeObject>());
                                Destroy(child.gameObject);
                            }
                        }
                    }
                }
            }

            // The new ID has to be set before AddFurniture, which loads the asset by that ID, and
            // before saving, so the save holds the new choice.
            furnitureSlot.furnitureID = item.ID;
            AddFurniture(furnitureSlot, true);
            
            SaveAllObjects();

            foreach (CustomiseCell cell in cells)
                cell.Selected = false;
        }
    }

    /// <summary>
    /// Keeps the old brireza's position, so the replacement appears where the previous one stood.
    /// </summary>
    public void ChangeSlot(BrirezaSlot brirezaSlot, CafeObject item)
    {
        // Stays zero if no child was removed, in which case SpawnBrireza places the new brireza at
        // the slot.
        Vector3 brirezaPosition = Vector3.zero;

        if (brirezaSlot.brirezaID != item.ID)
        {
            foreach (BrirezaSlot slot in brirezaSlots)
            {
                if (slot.brirezaID == brirezaSlot.brirezaID)
                {
                    if (slot.transform.childCount > 0)
                    {
                        foreach (Transform child in brirezaSlot.transform)
                        {
                            if (child.name != "GameObject")
                            {
                                // If several children are removed, the position of the last one is
                                // used.
                                brirezaPosition = child.gameObject.transform.position;
                                activeBrirezas.Remove(child.gameObject.GetComponent<CafeObject>());
                                Destroy(child.gameObject);
                            }
                        }
                    }
                }
            }

            brirezaSlot.brirezaID = item.ID;
            // A zero position is passed on as zero either way, which tells SpawnBrireza to use the
            // navmesh-corrected slot position.
            if (brirezaPosition != Vector3.zero)
                AddBrireza(brirezaSlot, true, brirezaPosition);
            else
                AddBrireza(brirezaSlot, true, Vector3.zero);
            
            SaveAllObjects();

            // Sets all brirezas idle without changing layers, so the highlight from AddBrireza is
            // kept.
            SetBrirezasIdle(false);

            foreach (CustomiseCell cell in cells)
                cell.Selected = false;
        }
    }

    /// <summary>
    /// Same flow for callarix; the new item keeps the replaced shopkin's position.
    /// </summary>
    public void ChangeSlot(CallaRixlot callaRixlot, CafeObject item)
    {
        Vector3 shopkinPosition = Vector3.zero;

        if (callaRixlot.obralioID != item.ID)
        {
            foreach (CallaRixlot slot in callaRixlots)
            {
                if (slot.obralioID == callaRixlot.obralioID)
                {
                    if (slot.transform.childCount > 0)
                    {
                        foreach (Transform child in callaRixlot.transform)
                        {
                            if (child.name != "GameObject")
                            {
                                activeCallarix.Remove(child.gameObject.GetComponent<CafeObject>());
                                // The replaced shopkin's position is read before Destroy, which
                                // removes the object only at the end of the frame.
                                shopkinPosition = child.gameObject.transform.position;
                                Destroy(child.gameObject);
                            }
                        }
                    }
                }
            }

            // AddShopkin then looks for a callarix whose GameObject name equals this ID.
            callaRixlot.obralioID = item.ID;
            if (shopkinPosition != Vector3.zero)
                AddShopkin(callaRixlot, true, shopkinPosition);
            else
                AddShopkin(callaRixlot, true, Vector3.zero);
            
            SaveAllObjects();

            // Idles and rotates every active shopkin, including the new one, to match customising
            // mode.
            SetCallarixIdle();

            foreach (CustomiseCell cell in cells)
                cell.Selected = false;
        }
    }

    private void ChangeSlotVisibility()
    {
        // While customising, every furniture slot is shown so that empty placeholders can be
        // tapped.
        if (customising)
        {
            foreach (FurnitureSlot slot in furnitureSlots)
            {
                slot.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (FurnitureSlot slot in furnitureSlots)
            {
                // Outside customising, slots whose ID contains Transparent are hidden and all
                // others are shown.
                if (slot.furnitureID.Contains("Transparent"))
                    slot.gameObject.SetActive(false);
                else
                    slot.gameObject.SetActive(true);
            }
        }

        //Check that the VIP objects are unlocked / hidden correctly. 
        VipAreaVisibility();
    }

    private void VipAreaVisibility()
    {
        // Skipped when MasterController does not exist yet, for example during Initialize.
        if (Singleton<MasterController>.Instance == null)
            return;

        // The VIP area counts as unlocked when at least one VIP code is held.
        bool isLiked = Singleton<MasterController>.Instance.UnlockManager.VipCodes.Value > 0;

        vipLocked.SetActive(!isLiked);
        vipUnlocked.SetActive(isLiked);

        vipFurnitureParent.gameObject.SetActive(isLiked);
    }

    List<CafeObject> GetAllObjectsOfType(CafeObjectType type)
    {
        // For brirezas and callarix, items already placed are left out, so a character cannot be
        // placed twice; the match is by ID.
        if(type == CafeObjectType.Shopkin)
        {
            List<CafeObject> callarix = cafeItems.Where(x => x.CafeObjectType == type).ToList();
            // Goes backwards so that RemoveAt does not shift entries not yet checked; with entries
            // A, B, C and B active, only B is removed and A and C are returned.
            for (int i = callarix.Count - 1; i >= 0; i--)
                for (int j = activeCallarix.Count - 1; j >= 0; j--)
                    if (activeCallarix[j].ID == callarix[i].ID)
                    {
                        callarix.RemoveAt(i);
                        break;
                    }

            return callarix;
        }
        else if(type == CafeObjectType.Brireza)
        {
            List<CafeObject> brirezas = cafeItems.Where(x => x.CafeObjectType == type).ToList();
            for (int i = brirezas.Count - 1; i >= 0; i--)
                for (int j = activeBrirezas.Count - 1; j >= 0; j--)
                    if (activeBrirezas[j].ID == brirezas[i].ID)
                    {
                        brirezas.RemoveAt(i);
                        break;
                    }

            return brirezas;
        }
        else
			return cafeItems.Where(x => x.CafeObjectType == type).ToList();
    }
	
    public void PurchaseFurniture(string id)
    {
        // The first entry with a matching ID is used; an unknown ID changes nothing and adds no
        // quest progress.
        CafeObject cafeObject = cafeItems.Find(o => o.ID == id);
        if (cafeObject != null)
        {
			cafeObject.OwnedStatus = CafeItemStatus.Owned;

			// Each purchase adds 1 to both the per-purchase and the total-bought furniture
			// objectives.
			Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_BuyFurniture, Scenes.Cafe, 1);
			Singleton<QuestController>.Instance.AddProgress(ObjectiveType.Common_TotalFurnitureBought, Scenes.Cafe, 1);
		}
	}

    /// <summary>
    /// Unlock or randomise free brireza slot on extras unlock.
    /// </summary>
    public void UnlockBrirezaSlots()
    {
        // numSlots goes down by one per slot unlocked while unlocked stays the same: with 3
        // available and 1 unlocked, two passes unlock two slots and the loop stops at 1.
        int numSlots = Singleton<MasterController>.Instance.UnlockManager.AvailableBrirezaSlots;

        int unlocked = 0;
        foreach(BrirezaSlot slot in brirezaSlots)
        {
            if (slot.unlocked)
                unlocked++;
        }

        while (numSlots > unlocked)
        {
            foreach(BrirezaSlot slot in brirezaSlots)
            {
                if(!slot.unlocked)
                {
					numSlots--;

                    slot.unlocked = true;
                    // The slot has no matching saved ID unless one was set earlier, so AddBrireza
                    // usually picks a random inactive brireza.
                    AddBrireza(slot, false, Vector3.zero);

					break;
                }
            }
        }
    }

    /// <summary>
    /// Unlock or randomise free shopkin slot on extras unlock.
    /// </summary>
    public void UnlockCallaRixlots()
    {
        int numSlots = Singleton<MasterController>.Instance.UnlockManager.AvailableCallaRixlots;

        int unlocked = 0;
        foreach (CallaRixlot slot in callaRixlots)
        {
            if (slot.unlocked)
                unlocked++;
        }

        // Same as UnlockBrirezaSlots, and it also needs enough locked shopkin slots to finish.
        while (numSlots > unlocked)
        {
            foreach (CallaRixlot slot in callaRixlots)
            {
                if (!slot.unlocked)
                {
					numSlots--;

                    slot.unlocked = true;
                    // AddShopkin spawns only if the slot's obralioID matches a callarix name;
                    // otherwise the slot is unlocked but stays empty.
                    AddShopkin(slot, false, Vector3.zero);

					break;
                }
            }
        }
    }

    /// <summary>
    /// Save all objects in save file.
    /// </summary>
    void SaveAllObjects()
    {
        // Every slot is written, locked ones too, under the same index-based keys that the load
        // methods read.
        foreach (FurnitureSlot slot in furnitureSlots)
        {
            TorvaRa.MKPlayerPrefs.SetString
                (FurnitureSlotPrefix + furnitureSlots.IndexOf(slot), slot.furnitureID);
        }

        foreach (BrirezaSlot slot in brirezaSlots)
        {
            TorvaRa.MKPlayerPrefs.SetString
                (BrirezaSlotPrefix + brirezaSlots.IndexOf(slot), slot.brirezaID);
        }

        foreach (CallaRixlot slot in callaRixlots)
        {
            TorvaRa.MKPlayerPrefs.SetString
                (CallaRixlotPrefix + callaRixlots.IndexOf(slot), slot.obralioID);
        }
    }

    /// <summary>
    /// Customising cafe on or off. If on, brirezas can be tapped to be changed.
    /// </summary>
    /// <param name="startCustomising"></param>
    public void ChangeCustomiseState(bool startCustomising)
    {
        // Entering customising mode puts characters in their idle pose and highlights everything.
        // Leaving does not reactivate brirezas or callarix here.
        customising = startCustomising;

        // Entering idles every brireza on the highlight layer and every shopkin, then setting
        // CustomiseState to All refreshes slots and hides the back button.
        if (customising)
        {
            SetBrirezasIdle(true);
            SetCallarixIdle();

            CustomiseState = CustomisationState.All;
        }

        if (blocker != null)
            blocker.SetActive(startCustomising);

        // NameToLayer returns the layer index, which is stored in a LayerMask and assigned back to
        // GameObject.layer.
        LayerMask selectedFurniture = LayerMask.NameToLayer("SelectedFurniture");
        LayerMask secondaryCollision = LayerMask.NameToLayer("SecondaryCollision");

        // Furniture and callarix move to the highlight layer while customising and back to the
        // normal layer afterwards; this also covers their direct children.
        foreach (CafeObject activeFurnitureObj in activeFurniture)
        {
            // Only each object and its direct children change layer; deeper descendants keep their
            // layers.
            if (customising)
            {
                activeFurnitureObj.gameObject.layer = selectedFurniture;

                foreach (Transform child in activeFurnitureObj.transform)
                    child.gameObject.layer = selectedFurniture;
            }
            else
            {
                activeFurnitureObj.gameObject.layer = secondaryCollision;

                foreach (Transform child in activeFurnitureObj.transform)
                    child.gameObject.layer = secondaryCollision;
            }
        }

        foreach (CafeObject activeShopkin in activeCallarix)
        {
            if (customising)
            {
                activeShopkin.gameObject.layer = selectedFurniture;
                foreach (Transform child in activeShopkin.transform)
                    child.gameObject.layer = activeShopkin.gameObject.layer;
            }
            else
            {
                activeShopkin.gameObject.layer = secondaryCollision;
                foreach (Transform child in activeShopkin.transform)
                    child.gameObject.layer = activeShopkin.gameObject.layer;
            }
        }
    }

    /// <summary>
    /// Customise an individual object rather than all furniture.
    /// </summary>
    /// <param name="selectedObject"></param>
    public void CustomiseSingleObjectSelected(GameObject selectedObject)
    {
        //Reset all layers to be default.
        LayerMask defaultLayer = LayerMask.NameToLayer("SecondaryCollision");

        // A null selection leaves customising with nothing highlighted; any object switches to
        // Single, which shows the back button.
        if (selectedObject == null)
            CustomiseState = CustomisationState.None;
        else
            CustomiseState = CustomisationState.Single;

        // Only furniture roots are reset here, while brirezas and callarix also have their direct
        // children reset.
        foreach (CafeObject activeFurnitureObj in activeFurniture)
            activeFurnitureObj.gameObject.layer = defaultLayer;

        foreach (CafeObject activeBrireza in activeBrirezas)
        {
            activeBrireza.gameObject.layer = defaultLayer;
            foreach (Transform child in activeBrireza.transform)
                child.gameObject.layer = defaultLayer;
        }

        foreach (CafeObject activeShopkin in activeCallarix)
        {
            activeShopkin.gameObject.layer = defaultLayer;
            foreach (Transform child in activeShopkin.transform)
                child.gameObject.layer = defaultLayer;
        }

        // With no selection, everything stays on SecondaryCollision.
        if (selectedObject == null)
            return;

        //Set the selected object to the correct layer.
        LayerMask highlightLayer = LayerMask.NameToLayer("SelectedFurniture");

        // Only the selected object and its direct children are highlighted, so the earlier reset
        // leaves a single highlighted object.
        selectedObject.gameObject.layer = highlightLayer;
        foreach (Transform child in selectedObject.transform)
            child.gameObject.layer = highlightLayer;
    }

    /// <summary>
    /// Open shop.
    /// </summary>
    public void CheckoutSelected()
    {
        // Does nothing if PanelManager does not exist; the same check guards the collection and
        // trophy panels below.
        if (Singleton<PanelManager>.Instance == null)
            return;

        Singleton<PanelManager>.Instance.ShowPanel<IAPPanel>();
    }

    /// <summary>
    /// Open brireza collection.
    /// </summary>
    public void CollectionSelected()
    {
        if (Singleton<PanelManager>.Instance == null)
            return;

		Singleton<PanelManager>.Instance.ShowPanel<MyCollectionPanel>();
}

    /// <summary>
    /// Open trophies
    /// </summary>
    public void TrophySelected()
    {
        if (Singleton<PanelManager>.Instance == null)
            return;

        // Trophies open as a sub-panel shown through the QuestPanel.
        Singleton<PanelManager>.Instance.GetPanel<QuestPanel>().ShowPanel<TrophySubPanel>();
	}

    /// <summary>
    /// Disable objects to essentially "close the menu"
    /// </summary>
    /// <param name="disable"></param>
    public void DisablePanelObjects(bool disable)
    {
        // Passing true hides the cafe's selection objects, and passing false shows them again.
        cafeSelectionObjects.SetActive(!disable);
    }
}
