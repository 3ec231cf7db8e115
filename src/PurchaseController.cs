/*
 * Sells a single non-consumable remove-ads product through Unity IAP. Start initializes the store
 * only once, because the store controller and extension provider are static and outlive any one
 * instance. OnInitialized stores them and writes the localized price into the dialog text. Yes
 * hides the dialog and starts a purchase, and ProcessPurchase sets the shared no-ads flag when the
 * matching product comes back.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PurchaseController : MonoBehaviour, IStoreListener {

	private static string productID = "rocket_pants_remove_ads";

	public GameObject _backdrop;
	public Text _description;
	
	/// <summary>
	/// Static, so a later instance finds the store already initialized and skips a second
	/// Initialize in Start.
	/// </summary>
	private static IStoreController storeController;
	private static IExtensionProvider storeExtensionProvider;

	public void Yes()
	{
		_backdrop.SetActive(false);
		BuyProductID(productID);

		// Recorded when the purchase is requested, before ProcessPurchase or OnPurchaseFailed
		// reports the outcome.
		Analytics.Transaction(productID, 0.99m, "USD", null, null);
	}

	public void No()
	{
		_backdrop.SetActive(false);
	}
	
	// Use this for initialization
	void Start () 
	{
		if (storeController == null)
		{
			InitializePurchasing(); 
		}
	}

	public void InitializePurchasing()
	{
		if (IsInitialized()) {
			return;
		}
		
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// The store-specific ID for GooglePlay is the same string as the product ID.
		builder.AddProduct(productID, ProductType.NonConsumable, new IDs {
			{ productID, "GooglePlay" }
		});

		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return storeController != null && storeExtensionProvider != null;
	}

	private void BuyProductID(string productId)
	{
		try
		{
			if (IsInitialized())
			{
				Product product = storeController.products.WithID(productId);
				if (product != null && product.availableToPurchase)
				{
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
					storeController.InitiatePurchase(product);
				} else {
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			else {
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		} catch (System.Exception e) {
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}



	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Only one product is registered, so the first entry is the remove-ads product whose price
		// is shown.
		Product product = controller.products.all[0];
		string priceString = product.metadata.localizedPriceString;

		storeController = controller;
		storeExtensionProvider = extensions;

		Debug.Log("OnInitialized: PASS");
		_description.text = "Remove all ads for only " + priceString + "!";
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		if (string.Equals(args.purchasedProduct.definition.id, productID, System.StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			AppModel._data._noAdsPurchased = true;
		}
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		
		// Complete is returned for both recognized and unrecognized products, so the store holds
		// neither as pending.
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
