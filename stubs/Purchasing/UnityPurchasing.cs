// Stand-in for Unity IAP's store: it knows no prices, owns nothing to restore and answers every purchase as
// unpaid (the listener's OnPurchaseFailed). Only a test's own call (internal, see StandInStore) can change that.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IPurchasingModule { }
	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class ProductMetadata
	{
		public string localizedPriceString = "";
		public decimal localizedPrice;
		public string isoCurrencyCode = "";
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition { id = id, type = type }); return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore { listener = listener };
			store.products = new ProductCollection
			{
				all = builder.products.Select(d => new Product { definition = d, metadata = new ProductMetadata { localizedPriceString = StandInStore.price } }).ToArray()
			};
			// OnInitialized runs before Initialize returns, so IAPManager gets its controller
			// inside Awake; Unity IAP reports it later and asynchronously, once the store has
			// answered.
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>The store. approvePurchases and price are for tests alone.</summary>
	internal class StandInStore : IStoreController, IExtensionProvider
	{
		internal static bool approvePurchases;
		internal static string price = "";
		internal IStoreListener listener;
		public ProductCollection products { get; internal set; }

		public void InitiatePurchase(string productId)
		{
			Product product = products.WithID(productId);
			Debug.Log("store: purchase of " + productId + (approvePurchases ? " approved" : " not paid"));
			if (product != null && approvePurchases)
			{
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
			else
			{
				listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
