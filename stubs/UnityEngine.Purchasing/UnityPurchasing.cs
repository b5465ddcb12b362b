// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing) and the store behind it: lists the products asked for and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>The store answers on a later frame with a controller listing the products asked for.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.Definitions.Select(d => new Product(d, StandIn.Billing.MetadataFor(d.id))).ToList();
            var store = new StandIn.Billing.Store(listener, new ProductCollection(products));
            StandIn.ServiceLog.Log("[Billing] Initialize: " + products.Count + " products");
            StandIn.Billing.Later(() => listener.OnInitialized(store, store));
        }
    }
}

namespace StandIn
{
    using UnityEngine;
    using UnityEngine.Purchasing;

    /// <summary>Settings of the billing stand-in.</summary>
    public static class Billing
    {
        /// <summary>
        /// False (the default): every purchase fails as declined. Only a test may set it true: then a purchase
        /// goes through ProcessPurchase. Reset it after the test.
        /// </summary>
        public static bool Paid { get; set; }

        /// <summary>How an unpaid purchase fails.</summary>
        public static PurchaseFailureReason UnpaidReason = PurchaseFailureReason.PaymentDeclined;

        /// <summary>Price by product id (in US dollars); unlisted products cost DefaultPrice.</summary>
        public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();

        public static decimal DefaultPrice = 0.99m;

        /// <summary>Store whose product ids are used (Unity IAP picks the running platform's store).</summary>
        public static string StoreName
        {
            get
            {
                RuntimePlatform platform = Application.platform;
                bool apple = platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.OSXPlayer;
                return apple ? AppleAppStore.Name : GooglePlay.Name;
            }
        }

        internal static ProductMetadata MetadataFor(string id)
        {
            decimal price;
            if (!Prices.TryGetValue(id, out price))
                price = DefaultPrice;
            return new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture), id, id, "USD", price);
        }

        /// <summary>Runs an answer of the store on a later frame.</summary>
        internal static void Later(Action answer)
        {
            NextFrame.Run(answer);
        }

        internal class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product, string payload)
            {
                if (product == null)
                {
                    ServiceLog.Log("[Billing] Trying to purchase null Product");
                    return;
                }
                if (!product.availableToPurchase)
                {
                    Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                    return;
                }
                if (Paid)
                {
                    ServiceLog.Log("[Billing] Purchase of " + product.definition.id + ": paid (test setting)");
                    Later(() =>
                    {
                        product.transactionID = "standin-" + Guid.NewGuid().ToString("N");
                        product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\"}";
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    });
                    return;
                }
                ServiceLog.Log("[Billing] Purchase of " + product.definition.id + ": not paid (" + UnpaidReason + ")");
                PurchaseFailureReason reason = UnpaidReason;
                Later(() => listener.OnPurchaseFailed(product, reason));
            }

            public void InitiatePurchase(string productId, string payload)
            {
                Product product = products.WithID(productId);
                if (product == null)
                    ServiceLog.Log("[Billing] Unable to purchase unknown product with id: " + productId);
                InitiatePurchase(product, payload);
            }

            public void InitiatePurchase(Product product)
            {
                InitiatePurchase(product, string.Empty);
            }

            public void InitiatePurchase(string productId)
            {
                InitiatePurchase(productId, string.Empty);
            }

            public void ConfirmPendingPurchase(Product product)
            {
                ServiceLog.Log("[Billing] ConfirmPendingPurchase " + (product == null ? "null" : product.definition.id));
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T ? (T)(object)this : default(T);
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                ServiceLog.Log("[Billing] RestoreTransactions: nothing to restore");
                Later(() => callback(true));
            }
        }
    }
}
