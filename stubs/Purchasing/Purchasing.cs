// Stand-in for Unity IAP (UnityEngine.Purchasing, the billing service), in a smaller shape: the
// store answers unpaid. Every purchase fails, unless the host approved the next one
// (Host.ApproveNextPurchase, tests only). Answers come at once, inside InitiatePurchase.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    /// <summary>What the game implements to hear from the store.</summary>
    public interface IStoreListener
    {
        void OnInitialized(StoreController controller);
        void ProcessPurchase(string productId);
        void OnPurchaseFailed(string productId, string reason);
    }

    public static class UnityPurchasing
    {
        /// <summary>Opens the store for these products and hands the listener its controller.</summary>
        public static void Initialize(IStoreListener listener, params string[] productIds)
        {
            listener.OnInitialized(new StoreController(listener, productIds));
        }
    }

    public class StoreController
    {
        readonly IStoreListener listener;
        readonly HashSet<string> products;

        internal StoreController(IStoreListener listener, string[] productIds)
        {
            this.listener = listener;
            products = new HashSet<string>(productIds);
        }

        /// <summary>Buys a product: ProcessPurchase when paid, else OnPurchaseFailed with the reason.</summary>
        public void InitiatePurchase(string productId)
        {
            if (!products.Contains(productId))
            {
                listener.OnPurchaseFailed(productId, "ProductUnavailable");
                return;
            }
            if (!Store.TakeApproval())
            {
                Debug.Log("Store: purchase of " + productId + " not paid");
                listener.OnPurchaseFailed(productId, "PaymentDeclined");
                return;
            }
            Debug.Log("Store: purchase of " + productId + " paid");
            listener.ProcessPurchase(productId);
        }
    }

    /// <summary>The store's state: whether the next purchase is approved.</summary>
    internal static class Store
    {
        static bool approved;

        static Store()
        {
            Host.AddReset(() => approved = false);
        }

        internal static void Approve()
        {
            approved = true;
        }

        internal static bool TakeApproval()
        {
            bool a = approved;
            approved = false;
            return a;
        }
    }
}
