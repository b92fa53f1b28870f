// Stands in for the Prime31 Amazon in-app purchasing plug-in's API (AmazonIAP): a store that answers unpaid unless a test's own call pays.
using System;
using System.Collections.Generic;

public class AmazonIAP
{
	// the user logged in to the store: none unless a test sets one
	private static string userId = null;
	private static string nextPaidToken = null;

	public static void initiateItemDataRequest(string[] items)
	{
		List<AmazonItem> availableItems = new List<AmazonItem>();
		foreach (string sku in items)
		{
			availableItems.Add(new AmazonItem(sku));
		}
		AmazonIAPManager.itemDataRequestFinished(new List<string>(), availableItems);
	}

	public static void initiatePurchaseRequest(string sku)
	{
		if (nextPaidToken == null)
		{
			AmazonIAPManager.purchaseFailed("FAILED");
			return;
		}
		AmazonReceipt receipt = new AmazonReceipt(nextPaidToken, sku, "CONSUMABLE");
		nextPaidToken = null;
		AmazonIAPManager.purchaseSuccessful(receipt);
	}

	// the first call to the store: it tells the SDK is available, then answers with the user ID only when a user is logged in
	public static void initiateGetUserIdRequest()
	{
		AmazonIAPManager.onSdkAvailable(true);
		if (userId != null)
		{
			AmazonIAPManager.onGetUserIdResponse(userId);
		}
	}

	// test-only: the user logged in to the store
	public static void SetUserId(string iUserId)
	{
		userId = iUserId;
	}

	// test-only: the next initiatePurchaseRequest is paid, with this receipt token (nothing in a start or setting calls it)
	public static void SetNextPurchasePaid(string iToken)
	{
		nextPaidToken = iToken;
	}

	// test-only: no user, unpaid, and no listeners
	public static void Reset()
	{
		userId = null;
		nextPaidToken = null;
		AmazonIAPManager.Reset();
	}
}
