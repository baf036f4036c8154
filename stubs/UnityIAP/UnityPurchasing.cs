// Stand-in for Unity IAP's store (UnityEngine.Purchasing): purchases are declined unless a test approves them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        private static bool approved;

        // Only a test's own call may switch approval on; nothing in the game or host calls this.
        public static void ApproveForTest(bool approve)
        {
            approved = approve;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener, builder.products);
            Engine.Later(() =>
            {
                Console.WriteLine("Store: initialized");
                listener.OnInitialized(store, store);
            });
        }

        private class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            private readonly IStoreListener listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, List<Product> all)
            {
                this.listener = listener;
                products = new ProductCollection(new List<Product>(all));
            }

            // The store answers on a later frame, as a real payment does.
            public void InitiatePurchase(Product product)
            {
                bool approve = approved;
                Engine.Later(() =>
                {
                    Console.WriteLine("Store: purchase " + product.definition.id + (approve ? " approved" : " declined"));
                    if (approve)
                        listener.ProcessPurchase(new PurchaseEventArgs(product));
                    else
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                });
            }

            public T GetExtension<T>() where T : IStoreExtension
            {
                return this is T extension ? extension : default;
            }

            public void RestoreTransactions(Action<bool> callback)
            {
                Console.WriteLine("Store: restore");
                callback(true);
            }
        }
    }
}
