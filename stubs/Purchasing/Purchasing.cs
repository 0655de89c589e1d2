// Stand-in for UnityEngine.Purchasing, the store's billing service. It answers unpaid: Initialize
// reports the store ready with the products it was given, and a purchase ends in
// OnPurchaseFailed unless a test's own call to StoreStandIn.ApprovePayment has approved payment.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id;
		public string storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// storeIDs is ignored and the store-specific ID is the product ID, whereas Unity IAP
			// takes it from the IDs entry for the store in use.
			products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreStandIn store = new StoreStandIn(listener);
			store.products.all.AddRange(builder.products);
			// OnInitialized is called before Initialize returns, with every product added; Unity
			// IAP reports initialization later, asynchronously.
			listener.OnInitialized(store, store);
		}
	}

	public class StoreStandIn : IStoreController, IExtensionProvider
	{
		static bool paymentApproved;
		readonly IStoreListener listener;
		readonly ProductCollection collection = new ProductCollection();

		/// <summary>Only a test calls this: the next purchases are paid.</summary>
		public static void ApprovePayment(bool approved) { paymentApproved = approved; }

		internal StoreStandIn(IStoreListener listener) { this.listener = listener; }
		public ProductCollection products { get { return collection; } }

		public void InitiatePurchase(Product product)
		{
			if (paymentApproved) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}
}
