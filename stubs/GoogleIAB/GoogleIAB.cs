// Stand-in for the Google Play billing plug-in's GoogleIAB: nothing is paid unless a test completes a purchase.
using System.Collections.Generic;

public static class GoogleIAB
{
	// The purchases owned and not yet consumed.
	private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> found = new List<GooglePurchase>();
		foreach (GooglePurchase purchase in owned)
		{
			if (System.Array.IndexOf(skus, purchase.productId) >= 0)
			{
				found.Add(purchase);
			}
		}
		GoogleIABManager.InventoryFound(found, new List<GoogleSkuInfo>());
	}

	// Nobody pays here: the purchase answers as cancelled by the user (response 1).
	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.PurchaseFailed("Purchase of " + sku + " not completed", 1);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = owned.Find(p => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
			return;
		}
		owned.Remove(purchase);
		GoogleIABManager.ConsumeSucceeded(purchase);
	}

	// Called by a test: the product is paid for and owned until consumed.
	public static void CompletePurchase(string sku)
	{
		GooglePurchase purchase = new GooglePurchase(sku);
		owned.Add(purchase);
		GoogleIABManager.PurchaseSucceeded(purchase);
	}
}
