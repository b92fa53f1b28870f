// Stands in for the Prime31 Google Play billing plug-in's API (GoogleIAB): a store that answers unpaid unless a test's own call pays.
using System;
using System.Collections.Generic;
using System.Text.Json;

public class GoogleIAB
{
	// the purchases the store holds for this player (owned, not consumed)
	private static List<GooglePurchase> inventory = new List<GooglePurchase>();
	private static string nextPaidOrderId = null;

	public static void init(string publicKey)
	{
		GoogleIABManager.billingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo(sku));
		}
		GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase>(inventory), skuInfos);
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (nextPaidOrderId == null)
		{
			GoogleIABManager.purchaseFailed("User canceled. (response: 1)");
			return;
		}
		GooglePurchase purchase = new GooglePurchase(nextPaidOrderId, sku);
		nextPaidOrderId = null;
		inventory.Add(purchase);
		// no key is made, so the purchase data comes unsigned
		string purchaseData = JsonSerializer.Serialize(new Dictionary<string, object> {
			{"orderId", purchase.orderId}, {"productId", sku}, {"developerPayload", developerPayload}, {"purchaseState", 0}});
		GoogleIABManager.purchaseCompleteAwaitingVerification(purchaseData, string.Empty);
		GoogleIABManager.purchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase purchase = inventory.Find(p => p.productId == sku);
		if (purchase == null)
		{
			GoogleIABManager.consumePurchaseFailed("Item not owned: " + sku);
			return;
		}
		inventory.Remove(purchase);
		GoogleIABManager.consumePurchaseSucceeded(purchase);
	}

	// test-only: the next purchaseProduct is paid, with this order ID (nothing in a start or setting calls it)
	public static void SetNextPurchasePaid(string iOrderId)
	{
		nextPaidOrderId = iOrderId;
	}

	// test-only: a purchase made before this run, held by the store
	public static void AddToInventory(string iOrderId, string iProductId)
	{
		inventory.Add(new GooglePurchase(iOrderId, iProductId));
	}

	// test-only: an empty store, unpaid, and no listeners
	public static void Reset()
	{
		inventory.Clear();
		nextPaidOrderId = null;
		GoogleIABManager.Reset();
	}
}
