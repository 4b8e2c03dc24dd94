// Stand-in for Unity IAP (UnityEngine.Purchasing, the classic IStoreListener API that IapControl uses).
// No store can be reached here: Initialize answers OnInitialized with the products added, all available
// but without store prices (localizedPriceString is null), and every purchase answers OnPurchaseFailed
// (unpaid). Only a test's own call to UnityPurchasing.PayForTests(true) lets purchases reach ProcessPurchase.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { } // initialisation never fails here
    public enum PurchaseFailureReason { PurchasingUnavailable }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }

    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(id));
            return this;
        }
    }

    public class ProductDefinition
    {
        public readonly string id, storeSpecificId;
        internal ProductDefinition(string id) { this.id = storeSpecificId = id; }
    }

    public class ProductMetadata
    {
        public readonly string localizedPriceString; // no store, so no price
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        public readonly ProductMetadata metadata = new ProductMetadata();
        public readonly bool availableToPurchase = true;
        internal Product(string id) { definition = new ProductDefinition(id); }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(List<Product> all) { this.all = all; }
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public static class UnityPurchasing
    {
        static bool paid;

        // For tests only: makes the following purchases paid (true) or unpaid again (false).
        internal static void PayForTests(bool pay) { paid = pay; }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store(listener, new ProductCollection(builder.products));
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }
            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                if (paid)
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
            }

            public T GetExtension<T>() { return (T)(object)this; }

            // Nothing was bought from a store here, so nothing is restored.
            public void RestoreTransactions(Action<bool> callback) { callback(false); }
        }
    }
}
