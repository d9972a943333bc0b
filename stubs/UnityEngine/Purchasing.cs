// Stand-in for Unity's store (UnityEngine.Purchasing) and the phone's billing behind it. The store
// answers unpaid: a purchase fails, unless a test's own call to PayNextPurchase lets the next one through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Initialize makes one product per added id, priced and available only if the catalogue holds
    /// that id, and fails when none is available; purchases then go through the private Store.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable,
        PaymentDeclined,
        UserCancelled,
        Unknown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController _controller, IExtensionProvider _extensions);
        void OnInitializeFailed(InitializationFailureReason _error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _e);
        void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product _product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> _callback);
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string _id) => all.FirstOrDefault(p => p.definition.id == _id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule _module) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is ignored; every product is handled alike.
        /// </summary>
        public ConfigurationBuilder AddProduct(string _id, ProductType _type)
        {
            ids.Add(_id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // Filled by the host: the store's product ids and their prices as the store shows them.
        public static readonly Dictionary<string, string> catalogue = new Dictionary<string, string>();

        private static bool payNext;

        public static void PayNextPurchase() => payNext = true;

        internal static void Reset()
        {
            catalogue.Clear();
            payNext = false;
        }

        /// <summary>
        /// The listener is called back before Initialize returns, whereas Unity's store answers
        /// later.
        /// </summary>
        public static void Initialize(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            Product[] products = _builder.ids.Select(id => new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = id },
                metadata = new ProductMetadata { localizedPriceString = catalogue.GetValueOrDefault(id, "") },
                availableToPurchase = catalogue.ContainsKey(id)
            }).ToArray();
            if (!products.Any(p => p.availableToPurchase))
            {
                _listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Store store = new Store { listener = _listener, products = new ProductCollection { all = products } };
            _listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;

            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product _product)
            {
                if (!payNext)
                {
                    Console.WriteLine("[store] " + _product.definition.id + ": payment declined");
                    listener.OnPurchaseFailed(_product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                payNext = false;
                Console.WriteLine("[store] " + _product.definition.id + ": paid");
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = _product });
            }

            public T GetExtension<T>() => default;
        }
    }
}
