// Stand-in for Unity IAP (the app store's billing): the store itself. It initializes with the products
// asked for and answers every purchase as failed, unpaid (FailureReason); only a test's own call
// (PayNextPurchase) makes a purchase pay. A paid purchase stays pending until the app confirms it, and
// pending purchases are re-delivered at the next initialization, as the store does at start-up
// (AddPendingPurchase queues one). Answers come on later frames, from a small runner object ("IAPUtil").
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public static class StandInStore
    {
        /// <summary>A paid purchase as the store keeps it.</summary>
        public sealed class Purchase
        {
            public string ProductId { get; internal set; }
            public string TransactionId { get; internal set; }
            public string Receipt { get; internal set; }
        }

        static readonly List<Purchase> pending = new List<Purchase>();
        static readonly List<Purchase> confirmed = new List<Purchase>();
        static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
        static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();
        static StandInStoreRunner runner;
        static int paidToCome;
        static int serial;

        /// <summary>How every unpaid purchase fails.</summary>
        public static PurchaseFailureReason FailureReason { get; set; } = PurchaseFailureReason.PaymentDeclined;

        /// <summary>The localized price the store lists for a product no price was set for.</summary>
        public static string DefaultPrice { get; set; } = "¥120";

        /// <summary>Paid purchases the app has not confirmed yet (re-delivered at each initialization).</summary>
        public static IReadOnlyList<Purchase> PendingPurchases { get { return pending.ToArray(); } }

        /// <summary>Purchases the app has confirmed (consumed).</summary>
        public static IReadOnlyList<Purchase> ConfirmedPurchases { get { return confirmed.ToArray(); } }

        /// <summary>The test's switch: the next purchase the app starts is paid.</summary>
        public static void PayNextPurchase() { paidToCome++; }

        /// <summary>The localized price the store lists for <paramref name="productId"/>.</summary>
        public static void SetPrice(string productId, string localizedPrice) { prices[productId] = localizedPrice; }

        /// <summary>A paid purchase the app never confirmed: the store re-delivers it at the next initialization.</summary>
        public static Purchase AddPendingPurchase(string productId, string developerPayload = null)
        {
            var p = NewPurchase(productId, developerPayload);
            pending.Add(p);
            return p;
        }

        /// <summary>Forgets every purchase, price and switch, and any answer not given yet.</summary>
        public static void Reset()
        {
            pending.Clear();
            confirmed.Clear();
            prices.Clear();
            queue.Clear();
            paidToCome = 0;
            FailureReason = PurchaseFailureReason.PaymentDeclined;
            DefaultPrice = "¥120";
        }

        static void Log(string line) { EngineHost.Log("[Store] " + line); }

        /// <summary>Runs <paramref name="action"/> on a later frame.</summary>
        static void Later(Action action)
        {
            if (runner == null)
            {
                // A new runner means a new engine (the old one went with its world): answers meant for it are dropped.
                queue.Clear();
                var go = new GameObject("IAPUtil");
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<StandInStoreRunner>();
            }
            queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }

        internal static void RunDue()
        {
            foreach (var item in queue.ToArray())
            {
                if (item.Key >= Time.frameCount) { continue; }
                queue.Remove(item);
                try { item.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static Product NewProduct(ProductDefinition d)
        {
            return new Product(d, new ProductMetadata(prices.TryGetValue(d.id, out var price) ? price : DefaultPrice));
        }

        static Purchase NewPurchase(string productId, string developerPayload)
        {
            serial++;
            var token = "standin-token-" + Guid.NewGuid().ToString("N");
            var json = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "orderId", "GPA.0000-0000-0000-" + serial.ToString("00000") },
                { "productId", productId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "purchaseState", 0 },
                { "developerPayload", developerPayload ?? "" },
                { "purchaseToken", token },
            });
            var payload = JsonConvert.SerializeObject(new Dictionary<string, object> { { "json", json }, { "signature", "stand-in (unsigned)" } });
            var receipt = JsonConvert.SerializeObject(new Dictionary<string, object> { { "Store", "GooglePlay" }, { "TransactionID", token }, { "Payload", payload } });
            return new Purchase { ProductId = productId, TransactionId = token, Receipt = receipt };
        }

        internal static void Initialize(IStoreListener listener, List<ProductDefinition> definitions)
        {
            Log("Initialize " + string.Join(", ", definitions.Select(d => d.id)));
            var ids = definitions.ToArray();
            Later(() =>
            {
                if (ids.Length == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                var controller = new Controller(listener);
                foreach (var d in ids) { controller.collection.Add(NewProduct(d)); }
                listener.OnInitialized(controller, controller);
                foreach (var p in pending.ToArray()) { controller.Deliver(p); }
            });
        }

        sealed class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            internal readonly ProductCollection collection = new ProductCollection();

            internal Controller(IStoreListener listener) { this.listener = listener; }

            public ProductCollection products { get { return collection; } }

            public void FetchAdditionalProducts(HashSet<ProductDefinition> definitions, Action successCallback, Action<InitializationFailureReason> failCallback)
            {
                var ids = definitions.ToArray();
                Later(() =>
                {
                    foreach (var d in ids)
                    {
                        if (collection.WithID(d.id) == null) { collection.Add(NewProduct(d)); }
                    }
                    successCallback?.Invoke();
                });
            }

            public void InitiatePurchase(Product product, string payload)
            {
                var id = product?.definition.id;
                Log("InitiatePurchase " + id + " payload=" + payload);
                Later(() =>
                {
                    if (product == null || collection.WithID(id) != product)
                    {
                        listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    }
                    else if (paidToCome > 0)
                    {
                        paidToCome--;
                        var p = NewPurchase(id, payload);
                        pending.Add(p);
                        Log("paid " + id + " transaction=" + p.TransactionId);
                        Deliver(p);
                    }
                    else
                    {
                        Log("unpaid " + id + ": " + FailureReason);
                        listener.OnPurchaseFailed(product, FailureReason);
                    }
                });
            }

            /// <summary>Hands a paid purchase to the app; Complete confirms it at once, Pending waits for ConfirmPendingPurchase.</summary>
            internal void Deliver(Purchase p)
            {
                var product = collection.WithID(p.ProductId);
                if (product == null)
                {
                    Log("pending purchase of unknown product " + p.ProductId + " kept");
                    return;
                }
                product.transactionID = p.TransactionId;
                product.receipt = p.Receipt;
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) { Confirm(p); }
            }

            public void ConfirmPendingPurchase(Product product)
            {
                if (product == null) { return; }
                var p = pending.FirstOrDefault(x => x.TransactionId == product.transactionID)
                    ?? pending.FirstOrDefault(x => x.ProductId == product.definition.id);
                if (p != null) { Confirm(p); }
            }

            static void Confirm(Purchase p)
            {
                pending.Remove(p);
                confirmed.Add(p);
                Log("confirmed " + p.ProductId + " transaction=" + p.TransactionId);
            }
        }
    }

    /// <summary>The store's object in the scene: gives the store's answers on later frames.</summary>
    internal sealed class StandInStoreRunner : MonoBehaviour
    {
        void Update() { StandInStore.RunDue(); }
    }
}
