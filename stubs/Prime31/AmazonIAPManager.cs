// Stands in for the Prime31 Amazon in-app purchasing plug-in's event manager (AmazonIAPManager): the static events its answers come by.
using System;
using System.Collections.Generic;

public class AmazonIAPManager
{
	public static event Action itemDataRequestFailedEvent;
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action purchaseUpdatesRequestFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;
	public static event Action<bool> onSdkAvailableEvent;
	public static event Action<string> onGetUserIdResponseEvent;

	// the stand-in's AmazonIAP answers through these, as the plug-in's native side does (at once, not on a later frame)
	internal static void itemDataRequestFinished(List<string> iUnavailableSkus, List<AmazonItem> iAvailableItems)
	{
		if (itemDataRequestFinishedEvent != null) itemDataRequestFinishedEvent(iUnavailableSkus, iAvailableItems);
	}

	internal static void purchaseFailed(string iReason)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(iReason);
	}

	internal static void purchaseSuccessful(AmazonReceipt iReceipt)
	{
		if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(iReceipt);
	}

	internal static void onSdkAvailable(bool iIsAvailable)
	{
		if (onSdkAvailableEvent != null) onSdkAvailableEvent(iIsAvailable);
	}

	internal static void onGetUserIdResponse(string iUserId)
	{
		if (onGetUserIdResponseEvent != null) onGetUserIdResponseEvent(iUserId);
	}

	internal static void Reset()
	{
		itemDataRequestFailedEvent = null;
		itemDataRequestFinishedEvent = null;
		purchaseFailedEvent = null;
		purchaseSuccessfulEvent = null;
		purchaseUpdatesRequestFailedEvent = null;
		purchaseUpdatesRequestSuccessfulEvent = null;
		onSdkAvailableEvent = null;
		onGetUserIdResponseEvent = null;
	}
}
