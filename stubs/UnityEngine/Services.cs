// Stands in for Unity's services (Analytics, Advertisements, Purchasing): printed and kept, nothing sent, nothing ever paid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		// Every line sent, in order, as printed.
		public static readonly List<string> Sent = new List<string>();

		public static void CustomEvent(string name, IDictionary<string, object> data)
		{
			Record("analytics: " + name + string.Concat(data.Select(p => " " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		/// <summary>
		/// The receipt and signature are ignored and left out of the line.
		/// </summary>
		public static void Transaction(string productId, decimal amount, string currency, string receipt, string signature)
		{
			Record("analytics: transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);
		}

		private static void Record(string line)
		{
			Sent.Add(line);
			Console.WriteLine(line);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Always true here, whereas Unity reports whether an ad can be shown.
		/// </summary>
		public static bool IsReady()
		{
			return true;
		}

		/// <summary>
		/// The placement id is ignored, and the result is always Finished, while Unity can also
		/// report Skipped or Failed.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad: an ad plays");
			Engine.Later(() => options.resultCallback(ShowResult.Finished));
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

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

	public interface IPurchasingModule
	{
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }

		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class ProductMetadata
	{
		public string localizedPriceString { get; }

		public ProductMetadata(string localizedPriceString)
		{
			this.localizedPriceString = localizedPriceString;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		public bool availableToPurchase { get; }

		public Product(ProductDefinition definition, ProductMetadata metadata, bool availableToPurchase)
		{
			this.definition = definition;
			this.metadata = metadata;
			this.availableToPurchase = availableToPurchase;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public class ProductCollection
	{
		public Product[] all { get; }

		internal ProductCollection(Product[] all)
		{
			this.all = all;
		}

		public Product WithID(string id)
		{
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	// Store-specific ids of a product: { id, store, store... }.
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		private readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
			{
				byStore[store] = id;
			}
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return byStore.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// The stand-in store: it names itself GooglePlay and shows every product at PriceString.
	public class StandardPurchasingModule : IPurchasingModule
	{
		public const string StoreName = "GooglePlay";
		public static string PriceString = "$0.99";

		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public void AddProduct(string id, ProductType type, IDs ids)
		{
			string storeId = ids.Where(p => p.Key == StandardPurchasingModule.StoreName).Select(p => p.Value).FirstOrDefault() ?? id;
			products.Add(new Product(new ProductDefinition(id, storeId), new ProductMetadata(StandardPurchasingModule.PriceString), true));
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// OnInitialized is called at once and OnInitializeFailed never is, whereas Unity IAP
		/// answers asynchronously once the store replies. The module and product types are never
		/// checked.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new StoreController(listener, builder.products.ToArray()), new ExtensionProvider());
		}

		private class ExtensionProvider : IExtensionProvider
		{
		}

		// No payment can be made here: every purchase is declined.
		private class StoreController : IStoreController
		{
			private readonly IStoreListener listener;

			public ProductCollection products { get; }

			public StoreController(IStoreListener listener, Product[] all)
			{
				this.listener = listener;
				products = new ProductCollection(all);
			}

			public void InitiatePurchase(Product product)
			{
				Console.WriteLine("purchase: " + product.definition.id + " declined (no payment here)");
				Engine.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
			}
		}
	}
}
