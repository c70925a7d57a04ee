// Stand-in for Unity IAP (the app store's billing): the types src/ names. The store behind them is
// StandInStore (StandInStore.cs): it initializes with the products asked for and answers every purchase as
// failed, unpaid, unless a test's own call makes it pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown,
    }

    public partial class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) : this(id, id, type) { }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public override bool Equals(object obj) { return obj is ProductDefinition d && d.id == id; }
        public override int GetHashCode() { return (id ?? "").GetHashCode(); }
    }

    public partial class ProductMetadata
    {
        public ProductMetadata(string priceString) { localizedPriceString = priceString; }
        public string localizedPriceString { get; private set; }
    }

    public partial class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>The unified receipt (JSON: Store, TransactionID, Payload) of the last purchase; null before one.</summary>
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public partial class ProductCollection
    {
        readonly List<Product> products = new List<Product>();

        internal void Add(Product p) { products.Add(p); }

        public HashSet<Product> set { get { return new HashSet<Product>(products); } }
        public Product[] all { get { return products.ToArray(); } }
        public Product WithID(string id) { return products.FirstOrDefault(p => p.definition.id == id); }
    }

    public partial class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
        void ConfirmPendingPurchase(Product product);
        void FetchAdditionalProducts(HashSet<ProductDefinition> products, Action successCallback, Action<InitializationFailureReason> failCallback);
    }

    /// <summary>
    /// Unity IAP's provider offers GetExtension&lt;T&gt;(); this one has no members.
    /// </summary>
    public interface IExtensionProvider { }

    public interface IPurchasingModule { }

    public partial class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public partial class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        /// <summary>
        /// The modules are ignored in this stub; in Unity IAP they supply the store that the
        /// builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            var d = new ProductDefinition(id, type);
            if (!products.Contains(d)) { products.Add(d); }
            return this;
        }
    }

    public static partial class UnityPurchasing
    {
        /// <summary>Answers on a later frame: OnInitialized with the products asked for, then re-delivers unconfirmed purchases.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) { StandInStore.Initialize(listener, builder.products); }
    }
}
