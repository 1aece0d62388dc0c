// Stand-in for Unity IAP (UnityEngine.Purchasing, .Security): a store that refuses every purchase unless a test pays.
using System;

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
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

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreController controller = new StoreController(listener, new ProductCollection(builder.products));
            StandInStore.controller = controller;
            // The listener is called back at once, inside Initialize, unlike Unity IAP, which
            // reports after reaching the store.
            listener.OnInitialized(controller, controller);
        }
    }

    // For tests only: nothing in the game or the start program pays.
    public static class StandInStore
    {
        internal static StoreController controller;

        public static PurchaseProcessingResult Pay(string productId)
        {
            Product product = controller == null ? null : controller.products.WithID(productId);
            if (product == null)
            {
                throw new InvalidOperationException("The stand-in store is not initialised or has no product " + productId);
            }
            return controller.listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }

    internal class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        internal readonly IStoreListener listener;

        internal StoreController(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(Product product)
        {
            // Every purchase fails at once as declined. Only StandInStore.Pay reaches
            // ProcessPurchase.
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public T GetExtension<T>()
        {
            // The controller answers for IAppleExtensions itself on every platform.
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // A restore always reports false at once.
            callback(false);
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    internal static class ReceiptValidationAbsent
    {
    }
}
