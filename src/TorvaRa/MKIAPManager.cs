/*
 * In-app purchases over Unity Purchasing. The store is started on first use with the products
 * listed in the Resources text "IapCollectionJson". Listeners hear of purchases, failures and
 * restores. A purchase counts only when the store reports it paid: a non-consumable is then saved
 * as owned, and only saved ones count as purchased. Paid purchases that arrive before the game
 * says it is ready (ReadyAndProcessPendingPurchases) are held pending and handed out then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace TorvaRa
{
    public static class MKIAPManager
    {
        /// <summary>
        /// Returned by GetPriceForItem when the store is not ready or does not know the item.
        /// </summary>
        public const string PriceUnavailable = "Unavailable";

        private const string CatalogResource = "IapCollectionJson";
        private const string OwnedKeyPrefix = "MKIAPManager_Owned_";

        private static StoreListener storeListener;
        private static IStoreController controller;
        private static IExtensionProvider extensions;

        private static bool initializing = false;
        private static bool readyForPurchases = false;
        private static bool restoring = false;
        private static int restoredCount = 0;

        private static List<Product> pendingProducts = new List<Product>();
        private static List<IPurchaseListener> purchaseListeners = new List<IPurchaseListener>();
        private static List<IPurchaseEventsListener> eventsListeners = new List<IPurchaseEventsListener>();

        private static bool Initialized
        {
            get { return controller != null; }
        }

        public static void RegisterListener (IPurchaseListener listener)
        {
            if (listener != null && !purchaseListeners.Contains(listener))
                purchaseListeners.Add(listener);
            StartStore();
        }

        public static void RegisterListener (IPurchaseEventsListener listener)
        {
            bool storeWasReady = Initialized;
            if (listener != null && !eventsListeners.Contains(listener))
                eventsListeners.Add(listener);
            StartStore();
            // A listener registered after the store came up still hears that it is ready.
            if (storeWasReady && listener != null)
                listener.OnPurchasesInitialized();
        }

        public static void UnregisterListener (IPurchaseListener listener)
        {
            purchaseListeners.Remove(listener);
        }

        /// <summary>
        /// True for a non-consumable the store has reported paid on this device (saved). Consumables
        /// are used up when bought, so they never count.
        /// </summary>
        public static bool HasPurchasedItem (string itemId)
        {
            return MKPlayerPrefs.GetBool(OwnedKeyPrefix + itemId, false);
        }

        /// <summary>
        /// The store's price text for the item, e.g. "$0.99"; numberOnly drops the currency sign,
        /// giving "0.99". "Unavailable" when the store is not ready or lacks the item.
        /// </summary>
        public static string GetPriceForItem (string itemId, bool numberOnly)
        {
            StartStore();
            Product product = FindProduct(itemId);
            if (product == null || product.metadata == null || !product.availableToPurchase)
                return PriceUnavailable;

            string price = product.metadata.localizedPriceString;
            if (numberOnly)
                price = product.metadata.localizedPrice.ToString(System.Globalization.CultureInfo.CurrentCulture);
            return price;
        }

        public static void PurchaseItem (string itemId)
        {
            StartStore();
            if (!Initialized)
            {
                MKLog.LogError("Store not ready, cannot buy " + itemId);
                NotifyFailure(itemId, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }
            if (FindProduct(itemId) == null)
            {
                MKLog.LogError("Unknown product " + itemId);
                NotifyFailure(itemId, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            MKLog.Log("Buying " + itemId);
            foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnPurchaseStart(itemId);
            }
            controller.InitiatePurchase(itemId);
        }

        /// <summary>
        /// Asks the store to hand back earlier non-consumable purchases. Only the Apple store needs
        /// asking; on other stores they came back when the store started, and the count of owned
        /// ones is reported.
        /// </summary>
        public static void RestorePurchases ()
        {
            StartStore();
            foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnRestoreStart();
            }

            if (!Initialized)
            {
                NotifyRestored(false, 0);
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                restoring = true;
                restoredCount = 0;
                extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
                {
                    restoring = false;
                    NotifyRestored(result, restoredCount);
                });
                return;
            }

            int owned = 0;
            foreach (Product product in controller.products.all)
            {
                if (product.definition.type != ProductType.Consumable && HasPurchasedItem(product.definition.id))
                    owned++;
            }
            NotifyRestored(true, owned);
        }

        /// <summary>
        /// Called once the game can show purchase rewards: purchases held until now are handed out
        /// and confirmed to the store, and later ones are handed out as they arrive.
        /// </summary>
        public static void ReadyAndProcessPendingPurchases ()
        {
            StartStore();
            readyForPurchases = true;

            List<Product> pending = pendingProducts;
            pendingProducts = new List<Product>();
            foreach (Product product in pending)
            {
                Deliver(product);
                controller.ConfirmPendingPurchase(product);
            }
        }

        /// <summary>
        /// Starts the store once, with the products of the catalog.
        /// </summary>
        private static void StartStore ()
        {
            if (Initialized || initializing)
                return;
            initializing = true;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            int count = 0;
            foreach (CatalogItem iap in LoadCatalog())
            {
                if (string.IsNullOrEmpty(iap.storeSpecificId))
                {
                    builder.AddProduct(iap.id, iap.productType);
                }
                else
                {
                    IDs ids = new IDs { { iap.storeSpecificId, AppleAppStore.Name, GooglePlay.Name } };
                    builder.AddProduct(iap.id, iap.productType, ids);
                }
                count++;
            }

            MKLog.Log("Starting store with " + count + " products");
            storeListener = new StoreListener();
            UnityPurchasing.Initialize(storeListener, builder);
        }

        /// <summary>
        /// The products of the catalog text: {"allIaps":[{"id":…,"productType":…,"storeSpecificId":…}]}.
        /// </summary>
        private static List<CatalogItem> LoadCatalog ()
        {
            TextAsset json = Resources.Load<TextAsset>(CatalogResource);
            if (json == null || string.IsNullOrEmpty(json.text))
            {
                MKLog.LogError("No product list in Resources/" + CatalogResource);
                return new List<CatalogItem>();
            }

            Catalog catalog = JsonUtility.FromJson<Catalog>(json.text);
            if (catalog == null || catalog.allIaps == null)
                return new List<CatalogItem>();
            return catalog.allIaps;
        }

        private static Product FindProduct (string itemId)
        {
            if (!Initialized || controller.products == null || string.IsNullOrEmpty(itemId))
                return null;
            return controller.products.WithID(itemId);
        }

        /// <summary>
        /// Records a paid purchase and tells the listeners. A non-consumable is saved as owned first,
        /// so listeners that check HasPurchasedItem see it.
        /// </summary>
        private static void Deliver (Product product)
        {
            string itemId = product.definition.id;
            if (product.definition.type != ProductType.Consumable)
            {
                MKPlayerPrefs.SetBool(OwnedKeyPrefix + itemId, true);
                MKPlayerPrefs.Save(true);
            }
            if (restoring)
                restoredCount++;

            MKLog.Log("Purchase paid: " + itemId);
            foreach (IPurchaseListener listener in purchaseListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnPurchaseSuccess(itemId);
            }
            foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnPurchaseSuccess(itemId);
            }
        }

        private static void NotifyFailure (string itemId, PurchaseFailureReason reason)
        {
            foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnPurchaseFailure(itemId, reason);
            }
        }

        private static void NotifyRestored (bool success, int count)
        {
            MKLog.Log("Restore finished: " + (success ? "success" : "failed") + ", " + count + " items");
            foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
            {
                if (IsAlive(listener))
                    listener.OnPurchasesRestored(success, count);
            }
        }

        /// <summary>
        /// A listener that is a destroyed Unity object is skipped.
        /// </summary>
        private static bool IsAlive (object listener)
        {
            UnityEngine.Object unityObject = listener as UnityEngine.Object;
            return !(listener is UnityEngine.Object) || unityObject != null;
        }

        [Serializable]
        private class Catalog
        {
            public List<CatalogItem> allIaps;
        }

        [Serializable]
        private class CatalogItem
        {
            public string id;
            public ProductType productType;
            public string storeSpecificId;
        }

        /// <summary>
        /// Receives the store's answers; a static class cannot take the listener role itself.
        /// </summary>
        private class StoreListener : IStoreListener
        {
            public void OnInitialized (IStoreController storeController, IExtensionProvider storeExtensions)
            {
                controller = storeController;
                extensions = storeExtensions;
                initializing = false;

                // Non-consumables with a receipt were paid for on this account, on this device or
                // another, so they count as owned.
                foreach (Product product in controller.products.all)
                {
                    if (product.definition.type != ProductType.Consumable && product.hasReceipt)
                        MKPlayerPrefs.SetBool(OwnedKeyPrefix + product.definition.id, true);
                }
                MKPlayerPrefs.Save();

                MKLog.Log("Store ready");
                foreach (IPurchaseEventsListener listener in eventsListeners.ToArray())
                {
                    if (IsAlive(listener))
                        listener.OnPurchasesInitialized();
                }
            }

            public void OnInitializeFailed (InitializationFailureReason error)
            {
                // Cleared so that a later call tries to start the store again.
                initializing = false;
                MKLog.LogError("Store failed to start: " + error);
            }

            public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
            {
                Product product = e.purchasedProduct;
                if (!readyForPurchases)
                {
                    // Held until the game is ready; the store keeps it until it is confirmed.
                    MKLog.Log("Purchase paid, held until ready: " + product.definition.id);
                    pendingProducts.Add(product);
                    return PurchaseProcessingResult.Pending;
                }

                Deliver(product);
                return PurchaseProcessingResult.Complete;
            }

            public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
            {
                string itemId = product == null ? string.Empty : product.definition.id;
                MKLog.Log("Purchase of " + itemId + " failed: " + reason);
                NotifyFailure(itemId, reason);
            }
        }
    }
}
