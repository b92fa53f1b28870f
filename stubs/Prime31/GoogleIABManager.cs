// Stands in for the Prime31 Google Play billing plug-in's event manager (GoogleIABManager): the static events its answers come by.
using System;
using System.Collections.Generic;

public class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	/// <summary>
	/// Nothing here raises this or queryInventoryFailedEvent, unlike the plug-in, which raises them
	/// when billing is unsupported or a query fails.
	/// </summary>
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	// the stand-in's GoogleIAB answers through these, as the plug-in's native side does (at once, not on a later frame)
	internal static void billingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void queryInventorySucceeded(List<GooglePurchase> iPurchases, List<GoogleSkuInfo> iSkus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(iPurchases, iSkus);
	}

	/// <summary>
	/// This stub's GoogleIAB passes an empty signature, where the plug-in passes Google Play's.
	/// </summary>
	internal static void purchaseCompleteAwaitingVerification(string iPurchaseData, string iSignature)
	{
		if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(iPurchaseData, iSignature);
	}

	internal static void purchaseSucceeded(GooglePurchase iPurchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(iPurchase);
	}

	internal static void purchaseFailed(string iError)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(iError);
	}

	internal static void consumePurchaseSucceeded(GooglePurchase iPurchase)
	{
		if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(iPurchase);
	}

	internal static void consumePurchaseFailed(string iError)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(iError);
	}

	internal static void Reset()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}
