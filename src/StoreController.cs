/*
 * Keeps the player's store inventory as a map from item name to unlock state, persisted in
 * PlayerPrefs as a comma-separated list of unlocked names. Awake creates an IAPManager and starts
 * loading products a second later; the manager then calls LoadInventoryOffline with saved data
 * and, once the store is ready, LoadInventory, which rebuilds the map from store products plus
 * saved names. Purchases go from PurchaseItem through a parental gate to IAPManager and come back
 * through UnlockItemWithIAP, which unlocks, applies bundle rules in CheckAdditionalUnlocks, saves
 * and raises ITEM_PURCHASED_EVENT.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using TMPro;
using Callarix;

public class StoreController : MonoBehaviour {
    private const string INVENTORY_STORE_KEY = "inventory_store"; // Stored on disk
    /// <summary>
    /// Raised with the item name only for unlocks that came from a purchase.
    /// </summary>
    public static readonly FastAction<string> ITEM_PURCHASED_EVENT = new FastAction<string>();
    private static StoreController _instance;
    public static StoreController Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<StoreController>();
            }
            return _instance;
        }
    }
    private IAPManager _iapManager;

    private Dictionary<string, InventoryItem> _inventoryMap;
    /// <summary>
    /// Set once an online load found store products; it stops LoadInventoryOffline from adding
    /// saved items to the store-built map.
    /// </summary>
    bool loadedOnline;
    
    void Awake() {
        _iapManager = new IAPManager();
        _inventoryMap = new Dictionary<string, InventoryItem>();
        // Product loading is deferred by one second through LeanTween.
        LeanTween.delayedCall(1f, () => {
            _iapManager.LoadDefaultPurchases();
        });
    }

    internal void LoadInventory() {
        _inventoryMap.Clear();

        // With nothing saved the split yields a single empty string, which matches no product
        // name.
        string inventoryString = PlayerPrefs.GetString(INVENTORY_STORE_KEY, string.Empty);
        string[] split = inventoryString.Split(new[] { ',' });

        var itemNames = _iapManager.GetAllItemNames();
        foreach (var name in itemNames) {
            // An item counts as owned if its name is in the saved list or the store holds a
            // receipt; e.g. saved "creative_01,mystery_store" marks product creative_01 unlocked
            // and purchased.
            var receiptAvailable = split.Contains(name) ||  _iapManager.HasReceiptFor(name); // Items that were purchased, but not unlocked yet
            InventoryItem item;
            item._itemName = name;
            item._iapName = name;
            item._unlocked = receiptAvailable;
            item._purchased = receiptAvailable;
            item._consumable = _iapManager.IsItemConsumable(name);
            _inventoryMap.Add(name, item);
        }

        // An empty product list, as returned before initialization, leaves loadedOnline false so a
        // later offline load can still run.
        if (itemNames.Count != 0) {
            loadedOnline = true;
        }
        CheckAdditionalUnlocks();
    }

    internal void LoadInventoryOffline() {
        if (loadedOnline) {
            return;
        }
        string inventoryString = PlayerPrefs.GetString(INVENTORY_STORE_KEY, string.Empty);
        if (string.IsNullOrEmpty(inventoryString)) {
            return;
        }
        var split = inventoryString.Split(new[] { ',' });
        Debug.Log(split.Length + " items loaded from disk offline");
        // Saved entries aren't checked against store products and are treated as owned,
        // non-consumable items.
        foreach (var v in split) {
            Debug.Log("Load inventory offline " + v);
            var item = new InventoryItem();
            item._itemName = v;
            item._iapName = v;
            item._unlocked = true;
            item._purchased = true;
            item._consumable = false;
            _inventoryMap.Add(v, item);
        }
        CheckAdditionalUnlocks();
    }

    public void SaveInventory() {
        PlayerPrefs.SetString(INVENTORY_STORE_KEY, GetInventoryString());
    }

    /// <summary>
    /// Names missing from the map are ignored and nothing is saved.
    /// </summary>
    public void UnlockItem(string itemName, bool wasPurchased = false) {
        if (!_inventoryMap.ContainsKey(itemName)) {
            Debug.Log("Already purchased " + itemName);
            return;
        }

        UnlockInternal(itemName, wasPurchased);

        // Some of the collectables include other collectibles
        if (itemName.StartsWith("creative_")) {
            CheckAdditionalUnlocks();
        }

        Debug.Log("Unlocked item " + itemName + " purchased: " + wasPurchased);
        // Saving after every unlock keeps PlayerPrefs in step with the map, including bundle
        // unlocks made by CheckAdditionalUnlocks.
        SaveInventory();
        if (wasPurchased) {
            ITEM_PURCHASED_EVENT.Call(itemName);
        }
    }


    public void UnlockItemWithIAP(string id) {
        var itemName = ItemNameForIAP(id);
        UnlockItem(itemName, true);
    }

    /// <summary>
    /// Bundle rules: creative_all unlocks creative_01 to creative_06, owning creative_01 to
    /// creative_05 unlocks creative_all, and mystery_store turns on PlayerController's boutique
    /// flag and saves its preferences; items absent from the map are skipped by UnlockInternal.
    /// </summary>
    private void CheckAdditionalUnlocks() {
        if (ItemIsUnlocked("creative_all")) {
            UnlockInternal("creative_01");
            UnlockInternal("creative_02");
            UnlockInternal("creative_03");
            UnlockInternal("creative_04");
            UnlockInternal("creative_05");
            UnlockInternal("creative_06");
        }
        if (ItemIsUnlocked("creative_01") && ItemIsUnlocked("creative_02") && ItemIsUnlocked("creative_03") && ItemIsUnlocked("creative_04") && ItemIsUnlocked("creative_05")) {
            UnlockInternal("creative_all");
        }

        if (ItemIsUnlocked("mystery_store")) {
            PlayerController.Instance.GameUnlockFasionBoutique = true;
            PlayerController.Instance.SavePreferences();
        }
    }

    private bool ItemIsUnlocked(string itemName) {
        return _inventoryMap.ContainsKey(itemName) && _inventoryMap[itemName]._unlocked;
    }

    /// <summary>
    /// InventoryItem is a struct, so the dictionary value is a copy and must be written back;
    /// consumables are never marked purchased, which keeps PurchaseItem from treating them as
    /// already bought.
    /// </summary>
    private void UnlockInternal(string itemName, bool wasPurchased = false) {
        if (!_inventoryMap.ContainsKey(itemName)) {
            return;
        }
        var foundItem = _inventoryMap[itemName];
        foundItem._unlocked = true;
        foundItem._purchased = foundItem._consumable ? false : wasPurchased;
        _inventoryMap[itemName] = foundItem;
    }

    /// <summary>
    /// Consumables never report as unlocked here, unlike ItemUnlockedCount, which counts every
    /// unlocked entry.
    /// </summary>
    public bool IsItemUnlocked(string itemName) {
        return _inventoryMap.ContainsKey(itemName) && !_inventoryMap[itemName]._consumable && _inventoryMap[itemName]._unlocked;
    }

    public int ItemUnlockedCount() {
        return _inventoryMap.Count(y => y.Value._unlocked == true);
    }

    /// <summary>
    /// Owned non-consumables return at once and unknown names log an error; otherwise the store
    /// purchase starts only when the parental gate's callback runs.
    /// </summary>
    public void PurchaseItem(string itemName) {
        if (_inventoryMap.ContainsKey(itemName) && _inventoryMap[itemName]._purchased && !_inventoryMap[itemName]._consumable) {
            // Already purchased
            return;
        }
        if (!_inventoryMap.ContainsKey(itemName)) {
            Debug.LogError("Purcase " + itemName + " does not exists");
            return;
        }

        MasterUIController.Instance.ShowParentalGateway(null, null, true, () => {
            _iapManager.PurchaseItem(IapNameForItem(itemName));
        });
    }

    public void DoRestorePurchases() {
        _iapManager.RestorePurchases();
    }

    public string GetPriceForItem(string s) {
        return _iapManager.GetPriceForItem(IapNameForItem(s));
    }

    /// <summary>
    /// Every loader here sets _iapName equal to _itemName, so this and ItemNameForIAP return the
    /// same string in practice; unknown names pass through unchanged.
    /// </summary>
    private string IapNameForItem(string itemName) {
        return _inventoryMap.ContainsKey(itemName) ? _inventoryMap[itemName]._iapName : itemName;
    }
        
    /// <summary>
    /// Returns the first item whose store id matches, or the id itself when none does.
    /// </summary>
    private string ItemNameForIAP(string id) {
        foreach (var v in _inventoryMap.Values.Where( v => v._iapName == id)) {
            return v._itemName;
        }
        return id;
    }

    private struct InventoryItem {
        public string _itemName;
        public string _iapName;
        public bool _unlocked;
        public bool _purchased;
        public bool _consumable;
    }

    /// <summary>
    /// Joins the names of unlocked items with commas, e.g. creative_01 and creative_all give
    /// "creative_01,creative_all"; with none unlocked it returns an empty string. The component is
    /// found with FindObjectOfType rather than Instance.
    /// </summary>
    public static string GetInventoryString() {
        StoreController instance = FindObjectOfType<StoreController>();

        var itemNames = instance._inventoryMap.Values
            .Where(item => item._unlocked)
            .Select(item => item._itemName)
            .ToList();

        StringBuilder builder = new StringBuilder();
        if(itemNames.Count > 0){
            builder.Append(itemNames.First());
        }
        foreach (var itemName in itemNames.Skip(1)) {
            builder.Append(',').Append(itemName);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Only names already in the map are unlocked; nothing is saved, purchased flags are left as
    /// they are and bundle rules aren't applied.
    /// </summary>
    public static void SetInventoryString(string inventory) {
        if (inventory == null) { return; }
        StoreController instance = FindObjectOfType<StoreController>();
        string[] itemNames = inventory.Split(new[] { ',' });
        foreach (var itemName in itemNames) {
            if (instance._inventoryMap.ContainsKey(itemName)) {
                InventoryItem item = instance._inventoryMap[itemName];
                item._unlocked = true;
                instance._inventoryMap[itemName] = item;
            }
        }
    }

    public static void RestorePurchases() {
        StoreController instance = FindObjectOfType<StoreController>();
        instance.DoRestorePurchases();
    }
}
