/*
 * Bridges Unity IAP and the game's store: a product list read from a JSON resource is registered
 * with Unity Purchasing, and the store's asynchronous callbacks become StoreController inventory
 * updates and MasterUIController messages. Loading has two phases: LoadPurchases asks
 * StoreController for an offline inventory right after starting initialization, and OnInitialized
 * later keeps the controller and extensions and asks for the online inventory. Purchase, price and
 * lookup calls depend on that stored controller, and _waitingForRestorePurchases is shared between
 * a restore request and ProcessPurchase to tell whether anything was restored.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class IAPManager : IStoreListener {
    /// <summary>
    /// Null until OnInitialized runs; PurchaseItem, GetPriceForItem and GetAllItemNames check for
    /// that, while IsItemConsumable and HasReceiptFor expect it to be set.
    /// </summary>
    private IStoreController _controller;
    private IExtensionProvider _extensions;

    /// <summary>
    /// Set when an Apple restore starts and cleared by ProcessPurchase, so a restore that replays
    /// at least one transaction leaves it false by the time the restore callback runs.
    /// </summary>
    private bool _waitingForRestorePurchases = false;

    public void LoadDefaultPurchases() {
        LoadPurchasesFromJson("IapCollectionJson");
    }

    public void LoadPurchasesFromJson(string collectionFilename) {
        TextAsset purchasesJson = Resources.Load<TextAsset>(collectionFilename);
        // Resources.Load returns null when the asset is missing, so a missing file fails at the
        // .text access here.
        IAPCollection collection = JsonUtility.FromJson<IAPCollection>(purchasesJson.text);
        LoadPurchases(collection);
    }

    public void LoadPurchases(IAPCollection iapCollection) {
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (IAPCollection.IAP iap in iapCollection.allIaps) {
            
            // Without a store-specific id the product is registered under its own id; otherwise
            // that one store id is mapped to both the Apple App Store and Google Play names.
            if (string.IsNullOrEmpty(iap.storeSpecificId)) {
                builder.AddProduct(iap.id, iap.productType);
            } else {
                var ids = new IDs {{ iap.storeSpecificId, AppleAppStore.Name, GooglePlay.Name }};
                builder.AddProduct(iap.id, iap.productType, ids);
            }
        }
        // Initialization is asynchronous and ends in OnInitialized or OnInitializeFailed, so the
        // offline load below can fill the inventory from saved data while store products are still
        // unknown.
        UnityPurchasing.Initialize(this, builder);

        StoreController.Instance.LoadInventoryOffline();
    }

    /// <summary>
    /// Shape of the JSON resource: allIaps lists each product's id, its ProductType and an optional
    /// id used on the app stores.
    /// </summary>
    public class IAPCollection {
        [System.Serializable]
        public struct IAP {
            public string id;
            public ProductType productType;
            public string storeSpecificId;
        }
        public List<IAP> allIaps;
    }

    /// <summary>
    /// Storing the controller enables purchases and price lookups; LoadInventory then rebuilds
    /// StoreController's inventory from the store's product list.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        _controller = controller;
        _extensions = extensions;
        StoreController.Instance.LoadInventory();
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.LogFormat("Failed to initialize store controller\nReason: {0}", error.ToString());
    }

    /// <summary>
    /// Every delivered purchase, including ones replayed by a restore, unlocks the item mapped from
    /// its product id and clears the restore flag; returning Complete tells Unity IAP the purchase
    /// needs no further delivery.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        _waitingForRestorePurchases = false;

        Debug.LogFormat("Purchasing {0} completed", e.purchasedProduct.definition.id);
        StoreController.Instance.UnlockItemWithIAP(e.purchasedProduct.definition.id);
        MasterUIController.Instance.HideActivitySpinner();
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
        Debug.LogFormat("Purchasing {0} failed\nReason: {1}", i.definition.id, p.ToString());
        MasterUIController.Instance.HideActivitySpinner();
        // Display message that product wasn't purchased
        switch (p) {
            case PurchaseFailureReason.PaymentDeclined:
                MasterUIController.Instance.ShowGeneralMessageTerm("IAP/PurchaseFailed");
                break;
            case PurchaseFailureReason.PurchasingUnavailable:
                MasterUIController.Instance.ShowGeneralMessageTerm("IAP/PurchaseFailed");
                break;
            case PurchaseFailureReason.UserCancelled:
                MasterUIController.Instance.ShowGeneralMessageTerm("IAP/PurchaseCancelled");
                break;
            // Pending and invalid-signature failures share the generic failure message with every
            // unlisted reason.
            case PurchaseFailureReason.ExistingPurchasePending:
            case PurchaseFailureReason.SignatureInvalid:
            default:
                MasterUIController.Instance.ShowGeneralMessageTerm("IAP/PurchaseFailed");
                break;
        }
    }

    /// <summary>
    /// Before initialization this returns without showing a spinner; otherwise the spinner stays up
    /// until ProcessPurchase or OnPurchaseFailed hides it.
    /// </summary>
    public void PurchaseItem(string id) {
        if (_controller == null) {
            return;
        }
        Debug.LogFormat("Initiating purchase of item: {0}", id);
        MasterUIController.Instance.ShowActivitySpinner("IAP/ContactingStore");
        _controller.InitiatePurchase(id);
    }
    /// <summary>
    /// Gives the store's localized price text, or "Unavailable" before initialization or for an id
    /// the store doesn't know.
    /// </summary>
    public string GetPriceForItem(string id) {
        if (_controller is null || _controller.products is null) {
            return "Unavailable";
        }
        var product = _controller.products.WithID(id);
        if (product is null) {
            return "Unavailable";
        } else {
            return product.metadata.localizedPriceString;
        }
    }

    internal void RestorePurchases() {
        // Runs only on iOS after initialization; on other platforms nothing happens and no message
        // is shown.
        if (_extensions != null && Application.platform == RuntimePlatform.IPhonePlayer) {
            _waitingForRestorePurchases = true;
            MasterUIController.Instance.ShowActivitySpinner("IAP/ContactingStore");
            var extension = _extensions.GetExtension<IAppleExtensions>();
            extension.RestoreTransactions((bool result) => {
                MasterUIController.Instance.HideActivitySpinner();
                // A successful restore with the flag still set means no ProcessPurchase ran in
                // between, so nothing was restored.
                if (result) {
                    if (_waitingForRestorePurchases) {
                        MasterUIController.Instance.ShowGeneralMessageTerm("IAP/RestoreNothingToRestore");
                    } else {
                        MasterUIController.Instance.ShowGeneralMessageTerm("IAP/RestoreSuccess");
                    }
                } else {
                    // On failure the message depends on whether the device currently has any
                    // network connection.
                    if (Application.internetReachability != NetworkReachability.NotReachable) {
                        MasterUIController.Instance.ShowGeneralMessageTerm("IAP/RestoreFailure");
                    } else {
                        MasterUIController.Instance.ShowGeneralMessageTerm("IAP/CheckConnection");
                    }
                }
                _waitingForRestorePurchases = false;
            });
        }
    }

    /// <summary>
    /// Before initialization this logs and returns an empty list, which leaves LoadInventory's
    /// online flag unset.
    /// </summary>
    internal List<string> GetAllItemNames() {
        var list = new List<string>();
        if (_controller is null || _controller.products is null) {
            Debug.LogError("Controller or products null!");
            return list;
        }
        foreach (var product in _controller.products.all) {
            if (product.availableToPurchase) {
                list.Add(product.definition.id);
            }
        }
        return list;
    }

    /// <summary>
    /// Called from LoadInventory after initialization; an id the store doesn't know counts as not
    /// consumable.
    /// </summary>
    internal bool IsItemConsumable(string itemName) {
        var item = _controller.products.WithID(itemName);
        return item != null && item.definition.type == ProductType.Consumable;
    }

    /// <summary>
    /// True only when the store holds a receipt for a known product, which lets LoadInventory
    /// unlock purchases missing from the saved list.
    /// </summary>
    internal bool HasReceiptFor(string itemName) {
        var product = _controller.products.WithID(itemName);
        return product != null && product.hasReceipt;
    }
}
