// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): a store that lists the products of
// catalogue.txt (id;title;price) with no receipt, and answers every purchase unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public class ProductDefinition { public string id; public ProductType type; }
	public class ProductMetadata { public string localizedTitle, localizedPriceString; }
	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		/// <summary>
		/// Always true here, and hasReceipt is always false, whereas in Unity IAP both reflect what
		/// the store reports.
		/// </summary>
		public bool availableToPurchase => true;
		public bool hasReceipt => false;
	}
	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		public PurchaseEventArgs(Product p) { purchasedProduct = p; }
	}

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(System.Action<bool> callback); }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition { id = id, type = type }); return this; }
	}

	public static class UnityPurchasing
	{
		/// Answers on the next frame with the catalogue's products that were asked for.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			string file = Path.Combine(AppContext.BaseDirectory, "catalogue.txt");
			var rows = File.ReadAllLines(file).Where(l => l.Contains(';')).Select(l => l.Split(';')).ToList();
			foreach (var d in builder.products)
			{
				var row = rows.FirstOrDefault(r => r[0] == d.id);
				if (row != null) store.products.all.Add(new Product { definition = d, metadata = new ProductMetadata { localizedTitle = row[1], localizedPriceString = row[2] } });
			}
			// OnInitialized is called even when no asked-for product is in the catalogue; Unity
			// IAP instead reports NoProductsAvailable through OnInitializeFailed.
			Engine.Later(() => listener.OnInitialized(store, store));
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public Store(IStoreListener l) { listener = l; }
			public ProductCollection products { get; } = new ProductCollection();
			public void InitiatePurchase(Product p)
			{
				Console.WriteLine("Store: " + p.definition.id + " not paid");
				// Every purchase fails as PaymentDeclined one second later and ProcessPurchase is
				// never called, unlike a real store, which can complete it.
				Engine.Later(() => listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined), 1);
			}
			public T GetExtension<T>() where T : IStoreExtension => default;
		}
	}
}
