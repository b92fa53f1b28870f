/*
 * Runs in-app purchases through either Google Play billing or the Amazon Appstore SDK, chosen by
 * GameModel.isAmazonAppStore. Start and OnEnable initialise and subscribe only the chosen store. A
 * purchase request comes back through a store event. The receipt is checked against
 * allStoredReceipts and optionally posted to the game server. IAPPurchaseApproved then grants the
 * item and records the receipt so it is not granted twice. Alongside this, it keeps cached prices,
 * a time-limited bonus promotion driven by server variables, and a one-second coroutine that
 * reports when that promotion turns on or off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IAPHandler : MonoBehaviour 
{

	/// <summary>
	/// Static listener for promotion state changes: IAPPromotionTimer calls it with true when the
	/// timer starts and false when the promotion ends.
	/// </summary>
	public delegate void IAPPromotionStateChangeDelegate(bool iIsOn);
	public static IAPPromotionStateChangeDelegate iAPPromotionStateChangeDelegate;
	
	public static int MAX_IAP_COUNT = 50;
	//prices
	public float[] savedIAPPrice = new float[GHConst.IAP_ITEM_COUNT];
	public string[] savedIAPFormattedPrice = new string[GHConst.IAP_ITEM_COUNT];
	public string savedIAPCurrencySymbol {get;set;}
	public string savedIAPCurrencyCode {get;set;}
	/// <summary>
	/// Remembered by PurchaseIAP so that IAPPurchaseApproved can pass it, with lastIAPConvertType,
	/// to the stats logger once the store answers.
	/// </summary>
	private string lastConvertNote = string.Empty;
	
	//promotion, first time purchase
	public int iapPromotionCountLeft {get; set;}
	/// <summary>
	/// Written only by IAPPromotionTimer, and still holds the last value it saw.
	/// CheckAndStartRunningIAPPromotionTimer treats a positive value as a timer already running.
	/// </summary>
	public System.TimeSpan iapPromotionTimeLeft {get; private set;}
	
	public bool canDoFirstTimeBonus;
	public bool isDoingFirstTimeBonus;
	
	public bool previousReceiptsStored;
	/// <summary>
	/// Used as a set of receipt keys (Google order ids, Amazon tokens); the value is always 1. Any
	/// key present means that purchase must not be rewarded again.
	/// </summary>
	private Dictionary<string, int> allStoredReceipts = new Dictionary<string, int>();
	
	/// <summary>
	/// Maps a receipt key to its product identifier, filled before each verification so a receipt
	/// alone can be turned back into a reward by RewardIfWWWTimeOut.
	/// </summary>
	private Dictionary<string, string> receiptToProductIdentifierTable = new Dictionary<string, string>();
	private IAPConvertType lastIAPConvertType;
	
	/// <summary>
	/// isVerifyingReceipt is true while a server check is in flight. forceRewarded is set when the
	/// 20-second timeout already rewarded, so the late server reply does not reward a second time.
	/// </summary>
	private bool isVerifyingReceipt = false;
	private bool forceRewarded = false;
	
	private bool connectedToStore = false;
	
	/// <summary>
	/// Store product names for every IAPItem value, filled in Start and sent as the Google
	/// inventory query.
	/// </summary>
	private string[] allIAPNames = new string[System.Enum.GetValues(typeof(IAPItem)).Length];
	private string[] allServerReceipts = null;
	private string[] allServerReceiptsIAPIdentifiers = null;
	private bool isProductListReceived = false;
	
	// amazon user identifier
	private const int AMZ_MAX_ATTEMPTS = 10;
	/// <summary>
	/// Amazon user id. It is null while a request is pending and empty before any request; both
	/// states block verification and purchase.
	/// </summary>
	private string amzUserIdentity = string.Empty;
	private int amzVerifyUserAttempts = 0;
	private bool amzSDKAvailable = false;
	private bool amzWaitingForUserIdResponse = false;
	/// <summary>
	/// First SKU returned by the Amazon item data request, bought by WaitThenPurchase after its
	/// short delay.
	/// </summary>
	private AmazonItem amzItemWaitingToPurchase = null;
	
	
	/// <summary>
	/// Builds the product name table before starting the store. On Google the inventory query in
	/// billingSupportedEvent depends on it.
	/// </summary>
	void Start () 
	{	
		for (int i = 0; i < allIAPNames.Length; i++)
		{
			allIAPNames[i] = GetIAPName((IAPItem) i);
		}
		
		// Google billing is initialised with the public key from GameModel. On Amazon the user id
		// is requested instead, because receipt verification and purchase both need it.
		if (!GameModel.isAmazonAppStore)
		{
			GoogleIAB.init(GameModel.instance.GetAndroidPubKey());
		}
		else
		{
			StartCoroutine(RefreshAmazonUserId());
		}
	}
	
	/// <summary>
	/// Subscribes to exactly one store's events. OnDisable removes the same set under the same
	/// condition, so the flag must not change while enabled.
	/// </summary>
	void OnEnable()
	{
		if (!GameModel.isAmazonAppStore)
		{
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		}
		else 
		{
			AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEventAmazon;
			AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEventAmazon;
			AmazonIAPManager.purchaseFailedEvent += purchaseFailedEventAmazon;
			AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEventAmazon;
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEventAmazon;
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEventAmazon;
			AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEventAmazon;
			AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEventAmazon;
		}
	}
	
	void OnDisable()
	{
		if (!GameModel.isAmazonAppStore)
		{
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}
		else
		{
			AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEventAmazon;
			AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEventAmazon;
			AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEventAmazon;
			AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEventAmazon;
			AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEventAmazon;
			AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEventAmazon;
			AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEventAmazon;
			AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEventAmazon;
		}
	  
	}

	void OnApplicationPause(bool pause) 
	{
	    if (pause) 
		{
	    }
	}
	
	
	/// <summary>
	/// Loads persisted purchase state. Each save-file price array must be no longer than
	/// GHConst.IAP_ITEM_COUNT, or the copy loop runs past the local arrays.
	/// </summary>
	public void InitScript(SaveFile iSaveFile)
	{
		if (!connectedToStore)
		{
			for (int i = 0; i < iSaveFile.savedIAPPrice.Length; i++)
			{
				savedIAPPrice[i] = iSaveFile.savedIAPPrice[i];
				savedIAPFormattedPrice[i] = iSaveFile.savedIAPFormattedPrice[i];
			}
			savedIAPCurrencySymbol = iSaveFile.savedIAPCurrencySymbol;
			savedIAPCurrencyCode = iSaveFile.savedIAPCurrencyCode;
		}
		
		canDoFirstTimeBonus = iSaveFile.canDoFirstTimeBonus;
		isDoingFirstTimeBonus = iSaveFile.isDoingFirstTimeBonus;
		
		// A promotion still running keeps the saved remaining count. Otherwise the count is reset
		// to the server maximum, ready for the next promotion.
		if (IsIAPPromotionOn())
		{
			iapPromotionCountLeft = iSaveFile.iapPromotionCountLeft;
		}
		else
		{
			iapPromotionCountLeft = GameModel.instance.serverVars.iapPromotionMaxCount; 
		}
	
		
		// Merges saved receipts into the set instead of replacing it, so receipts already recorded
		// this session are kept.
		if (iSaveFile.allStoredReceipts != null)
		{
			for (int i = 0; i < iSaveFile.allStoredReceipts.Length; i++)
			{
				allStoredReceipts[iSaveFile.allStoredReceipts[i]] = 1;
			}
		}
		previousReceiptsStored = iSaveFile.previousReceiptsStored;
	}
	
	public Dictionary<string, int> GetAllStoredReceipts()
	{
		return allStoredReceipts;
	}
	
	/// <summary>
	/// Starts a purchase and returns at once; the result arrives through store events. On Google
	/// the player's GHID goes along as the developer payload. On Amazon this only asks for item
	/// data, and the actual purchase is issued later by itemDataRequestFinishedEventAmazon and
	/// WaitThenPurchase.
	/// </summary>
	public string PurchaseIAP(IAPItem iIAPItem, IAPConvertType iIAPConvertType, string iConvertNote)
	{
		lastIAPConvertType = iIAPConvertType;
		lastConvertNote = iConvertNote;

		string returnMsg = string.Empty;
		if (!GameModel.isAmazonAppStore)
		{
			GoogleIAB.purchaseProduct(GetIAPName(iIAPItem), GameModel.instance.playerInfo.GHID);
		}
		else
		{
			AmazonIAP.initiateItemDataRequest(new string[] {GetIAPName(iIAPItem)});
		}
		Debug.Log("GH: purchasing:" + GetIAPName(iIAPItem));
		return  returnMsg;
	}
	
	/// <summary>
	/// Handles inventory after the first run. Each owned purchase whose order id is not in
	/// allStoredReceipts is granted through IAPPurchaseApproved, tagged as a Restore conversion.
	/// The order ids are copied in list order, so allServerReceipts[i] and purchases[i] refer to
	/// the same purchase.
	/// </summary>
	private void RestoreReceipts(List<GooglePurchase> purchases)
	{
		Debug.Log("GH: restoring receipts");
		
		int count = 0;
		allServerReceipts = new string[purchases.Count];
		foreach (GooglePurchase purchase in purchases) 
		{				
			Debug.Log("GH: purchase (" + count + "):" + purchase);
			allServerReceipts[count] = purchase.orderId;
			count++;
		}
		
		if (allServerReceipts != null)
		{
			for (int i = 0; i < allServerReceipts.Length; i++)
			{
				if (!allStoredReceipts.ContainsKey(allServerReceipts[i]))
				{
					lastIAPConvertType = IAPConvertType.Restore;
					Debug.Log("GH: restoring android iap:" + allServerReceipts[i]);
					Debug.Log("GH: restoring android id:" + purchases[i].productId);
					IAPPurchaseApproved(purchases[i].productId, allServerReceipts[i]);
				}
				else
				{
					Debug.Log("GH: don't restore iap:" + allServerReceipts[i] + ", already rewarded");
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Handles the very first inventory query: every purchase already owned is recorded as rewarded
	/// without granting anything, and previousReceiptsStored is set so later queries take the
	/// RestoreReceipts path.
	/// </summary>
	private void StorePreviousReceipts(List<GooglePurchase> purchases)
	{
		Debug.Log("GH: storing receipts");
		int count = 0;
		allServerReceipts = new string[purchases.Count];
		foreach (GooglePurchase purchase in purchases) 
		{				
			Debug.Log("GH: purchase (" + count + "):" + purchase);
			allServerReceipts[count] = purchase.orderId;
			count++;
		}
		
		if (allServerReceipts != null)
		{
			for (int i = 0; i < allServerReceipts.Length; i++)
			{
				allStoredReceipts[allServerReceipts[i]] = 1;
			}
		}
		
		previousReceiptsStored = true;
	}
	
	
	
	/// <summary>
	/// Starts the first-time bonus only once and only from the configured level. It reuses the
	/// general promotion by writing the current time and the first-time percentage into the shared
	/// server variables.
	/// </summary>
	public void StartFirstTimeIAPPromotion()
	{
		if (canDoFirstTimeBonus && GameModel.instance.playerInfo.level >= GHConst.LEVEL_TO_SHOW_FIRST_TIME_PURCHASE)
		{
			isDoingFirstTimeBonus = true;
			canDoFirstTimeBonus = false;
	
			GameModel.instance.serverVars.iapPromotionStartTime = GameModel.instance.GetCurrentDateTime();
			GameModel.instance.serverVars.iapPromotionPercentage = GameModel.instance.serverVars.firstTimeBonusPercentage;
			
			CheckAndStartRunningIAPPromotionTimer();
		}
	}
	
	/// <summary>
	/// Guards against starting a second timer coroutine while one is counting. If no time or no
	/// uses are left, the first-time flag is cleared instead.
	/// </summary>
	public void CheckAndStartRunningIAPPromotionTimer()
	{
		if (iapPromotionTimeLeft.TotalSeconds > 0)
		{
			//timer already on
			return;
		}
		
		// Both conditions are needed: for example, 5 hours left but a count of 0 means the
		// promotion is spent and no timer starts.
		if (GetIAPPromotionTimeLeft().TotalSeconds > 0 && iapPromotionCountLeft > 0)
		{
			StartCoroutine(IAPPromotionTimer());
		}
		else
		{
			isDoingFirstTimeBonus = false;
		}
	}
	
	public bool IsIAPPromotionOn()
	{
		bool returnValue = false;
		
		if (GetIAPPromotionTimeLeft().TotalSeconds > 0)
		{
			returnValue = true;
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// Returns 1 plus the promotion percentage while a bonus is due, for example 1 + 0.5 = 1.5;
	/// otherwise 1.
	/// </summary>
	public float GetIAPPromotionMultiplier()
	{
		float multiplier = 1f;
		if (NeedToRewardBonusIAP())
		{
			multiplier += GameModel.instance.serverVars.iapPromotionPercentage;
		}
		return multiplier;
	}
	
	/// <summary>
	/// Clamps at zero, so calling it with a count of 0 leaves 0 rather than -1.
	/// </summary>
	public void DecrementIapPromotionCountLeft()
	{
		iapPromotionCountLeft--;
		if (iapPromotionCountLeft < 0)
		{
			iapPromotionCountLeft = 0;
		}
		print ("iapPromotionCountLeft:" + iapPromotionCountLeft);
	}
	
	
	public bool NeedToRewardBonusIAP()
	{
		return (iapPromotionCountLeft > 0 && IsIAPPromotionOn());
	}
	
	
	/// <summary>
	/// Time left = start + duration - now, computed only when now is after the start. For example,
	/// a start at 10:00, a 24-hour duration and now 13:00 give -3h + 24h = 21 hours. A start in the
	/// future yields zero, and the result goes negative once the duration has passed.
	/// </summary>
	private System.TimeSpan GetIAPPromotionTimeLeft()
	{
		GameModel model = GameModel.instance;
		System.TimeSpan timeLeft = System.TimeSpan.FromSeconds(0);
		if (model.GetCurrentDateTime() > model.serverVars.iapPromotionStartTime)
		{
			timeLeft = (model.serverVars.iapPromotionStartTime - model.GetCurrentDateTime()) + System.TimeSpan.FromHours(GameModel.instance.serverVars.iapPromotionDurationInHours);
		}
		return timeLeft;
	}
	
	/// <summary>
	/// Broadcasts "on", then refreshes iapPromotionTimeLeft once per second. When time or uses run
	/// out it broadcasts "off", clears the first-time flag and exits after one last wait. The final
	/// stored time is then not positive, so a new timer can be started later.
	/// </summary>
	private IEnumerator IAPPromotionTimer() 
	{	
		bool timerOn = true;
		
		if (iAPPromotionStateChangeDelegate != null)
		{
			iAPPromotionStateChangeDelegate(true);
		}
		
		while(timerOn)
		{
			iapPromotionTimeLeft = GetIAPPromotionTimeLeft();
			
			if (iapPromotionTimeLeft.TotalSeconds <= 0 || iapPromotionCountLeft <= 0)
			{
				timerOn = false;
				isDoingFirstTimeBonus = false;
				if (iAPPromotionStateChangeDelegate != null)
				{
					iAPPromotionStateChangeDelegate(false);
				}
			}
			
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Builds the store product identifier from a fixed prefix plus the enum name. iOS uses
	/// separate prefixes for the rated-R build; Android lowercases the name and uses the rated-R
	/// prefix only on Amazon. Any other platform logs an error and returns an empty string.
	/// </summary>
	public string GetIAPName(IAPItem iIAPItem)
	{
		if (GameModel.IsIPhone() || GameModel.IsIPad())
		{
			if (GameModel.isRatedR)
			{
				return "com.evtazocorp.kicktheboss2R." + iIAPItem.ToString();
			}
			else
			{
				return "com.evtazocorp.kicktheboss2." + iIAPItem.ToString();
			}
		}
		else if (GameModel.IsAndroid())
		{
			if (GameModel.isRatedR && GameModel.isAmazonAppStore)
			{
				return "com.evtazocorp.kicktheboss2Randroid." + iIAPItem.ToString().ToLower();
			}
			else
			{
				return "com.evtazocorp.kicktheboss2android." + iIAPItem.ToString().ToLower();
			}
		}
		else
		{
			Debug.LogError("Invalid device type at IAPHandler");
			return string.Empty;
		}
	}
	
	public float GetIAPPrice(IAPItem iIAPItem)
	{
		return savedIAPPrice[(int)iIAPItem];
	}
	
	public string GetIAPFormattedPrice(IAPItem iIAPItem)
	{
		return savedIAPFormattedPrice[(int)iIAPItem];
	}
	
	/// <summary>
	/// Reward amounts come from server variables; any IAPItem not listed here gives 0.
	/// </summary>
	public int GetIAPRewardAmount(IAPItem iIAPItem)
	{
		int amount = 0;
		ServerVars sv = GameModel.instance.serverVars;
		if (iIAPItem == IAPItem.Coins1)
		{
			amount = sv.coins1Amount;	
		}
		else if (iIAPItem == IAPItem.Coins2)
		{
			amount = sv.coins2Amount;	
		}
		else if (iIAPItem == IAPItem.Coins3)
		{
			amount = sv.coins3Amount;	
		}
		else if (iIAPItem == IAPItem.Coins4)
		{
			amount = sv.coins4Amount;	
		}
		else if (iIAPItem == IAPItem.Coins5)
		{
			amount = sv.coins5Amount;	
		}
		else if (iIAPItem == IAPItem.Coins6)
		{
			amount = sv.coins6Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds1)
		{
			amount = sv.diamonds1Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds2)
		{
			amount = sv.diamonds2Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds3)
		{
			amount = sv.diamonds3Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds4)
		{
			amount = sv.diamonds4Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds5)
		{
			amount = sv.diamonds5Amount;	
		}
		else if (iIAPItem == IAPItem.Diamonds6)
		{
			amount = sv.diamonds6Amount;	
		}
		
		return amount;
	}
	
	/// <summary>
	/// Default USD costs from server variables, independent of the localized store prices; items
	/// not listed cost 0.
	/// </summary>
	public float GetIAPCostInUSD(IAPItem iIAPItem)
	{
		float cost = 0;
		switch (iIAPItem)
		{
		case IAPItem.Coins1:
			cost = GameModel.instance.serverVars.defaultCoins1Cost;
			break;
		case IAPItem.Coins2:
			cost = GameModel.instance.serverVars.defaultCoins2Cost;
			break;
		case IAPItem.Coins3:
			cost = GameModel.instance.serverVars.defaultCoins3Cost;
			break;
		case IAPItem.Coins4:
			cost = GameModel.instance.serverVars.defaultCoins4Cost;
			break;
		case IAPItem.Coins5:
			cost = GameModel.instance.serverVars.defaultCoins5Cost;
			break;
		case IAPItem.Coins6:
			cost = GameModel.instance.serverVars.defaultCoins6Cost;
			break;
		case IAPItem.Diamonds1:
			cost = GameModel.instance.serverVars.defaultDiamonds1Cost;
			break;
		case IAPItem.Diamonds2:
			cost = GameModel.instance.serverVars.defaultDiamonds2Cost;
			break;
		case IAPItem.Diamonds3:
			cost = GameModel.instance.serverVars.defaultDiamonds3Cost;
			break;
		case IAPItem.Diamonds4:
			cost = GameModel.instance.serverVars.defaultDiamonds4Cost;
			break;
		case IAPItem.Diamonds5:
			cost = GameModel.instance.serverVars.defaultDiamonds5Cost;
			break;
		case IAPItem.Diamonds6:
			cost = GameModel.instance.serverVars.defaultDiamonds6Cost;
			break;
		}
		return cost;
	}
	
	/// <summary>
	/// Grants a verified purchase. It consumes the product so it can be bought again, drops the
	/// backup receipt, ends the first-time bonus, then matches the identifier against every product
	/// name. A match logs the conversion, rewards the item and counts the spend at the cached
	/// price.
	/// </summary>
	private void IAPPurchaseApproved(string iProductIdentifier, string iIAPReceipt)
	{
		print("GH: test purchase approved");

		GoogleIAB.consumeProduct(iProductIdentifier);
		
		ClearBackupIAP();
		canDoFirstTimeBonus = false;
		isDoingFirstTimeBonus = false;
		bool productFound = false;
		for (int i = 0; i < GHConst.IAP_ITEM_COUNT; i++)
		{
			if (iProductIdentifier == GetIAPName((IAPItem) i))
			{
				GameModel.instance.statsHandler.LogIAPConvert(lastIAPConvertType, lastConvertNote);
				GameModel.instance.RewardIAP((IAPItem) i);
				GameModel.instance.playerInfo.IncrementIAPBought((IAPItem) i, GetIAPPrice((IAPItem) i));
				productFound = true;
				break;
			}
		}
		if (!productFound)
		{
			Debug.LogError ("GH: " + iProductIdentifier + "is not a valid iap");
		}
		
		// The receipt is recorded even when no product matched, so it is never processed again.
		SaveIAPReceipt(iIAPReceipt);
	}
	
	private void SaveIAPReceipt(string iIAPReceipt)
	{
		allStoredReceipts[iIAPReceipt] = 1;
	}
	

	
	/// <summary>
	/// Matches a bank item to an IAPItem by enum name. When GHTool.GetEnum returns null it falls
	/// back to Coins1.
	/// </summary>
	public IAPItem ConvertBankMenuItemToIAPItem(BankItemID iBankItemID)
	{
		IAPItem iapItem = IAPItem.Coins1;
		object enumValue = GHTool.GetEnum(typeof(IAPItem), iBankItemID.ToString());
		if (enumValue != null)
		{
			iapItem = (IAPItem)((int)enumValue);
		}
		return iapItem; 
	}
	
	/// <summary>
	/// Writes the pending receipt onto playerInfo so it is kept with the player's data until
	/// ClearBackupIAP runs after verification.
	/// </summary>
	private void SaveBackupIAP(string iProductIdentifier, string iBase64EncodedTransactionReceipt)
	{
		GameModel.instance.playerInfo.backupIAPProductIdentifier = iProductIdentifier;
		GameModel.instance.playerInfo.backupIAPBase64EncodedTransactionReceipt = iBase64EncodedTransactionReceipt;
	}
	
	private void ClearBackupIAP()
	{
		GameModel.instance.playerInfo.backupIAPProductIdentifier = string.Empty;
		GameModel.instance.playerInfo.backupIAPBase64EncodedTransactionReceipt = string.Empty;
	}
	
	
	
	public void VerifyBackupIAP()
	{
		Debug.Log ("GH: tofix - if restoring works then take out verify backupIAP altogether");
	}
	
	
	/// <summary>
	/// Timeout fallback: after 20 seconds, if verification is still pending, it rewards at once and
	/// sets forceRewarded. The pending server reply then skips its own reward. It needs
	/// receiptToProductIdentifierTable to already hold the receipt.
	/// </summary>
	private IEnumerator RewardIfWWWTimeOut(object iIAPReceipt)
	{
		yield return new WaitForSeconds(20);
		//if not verified
		if (isVerifyingReceipt)
		{
			forceRewarded = true;
			isVerifyingReceipt = false;
	
			IAPPurchaseApproved(receiptToProductIdentifierTable[(string)iIAPReceipt], (string) iIAPReceipt);
			print ("GH: forced to reward iap by 20-sec force rewarding");
		}				
	}
	
	
	
	/// <summary>
	/// Entry point for a Google purchase awaiting verification. The raw purchase JSON and its
	/// signature are saved as the backup first. Then orderId and productId are read from the JSON
	/// before the server check starts.
	/// </summary>
	private void VerifyIAPReceipt(string iData,  string iSignature)
	{
		Debug.Log("GH: iData:" + iData);
		Debug.Log("GH: isignature:" + iSignature);
	
		//save the data and signature as the backup in case the process fails.
		
		SaveBackupIAP(iData, iSignature);
		//take the product identifier and transaction receipt from the original data.
		
		Hashtable ordersHasTable = MiniJSON.jsonDecode(iData) as Hashtable;
		
		Debug.Log ("GH:====Printing ordersHasTable====");
		foreach (string key in ordersHasTable.Keys)
		{
			Debug.Log ("GH:" + key + ":" + ordersHasTable[key].ToString());
		}
		Debug.Log ("GH:===========");
		
		string orderID = ordersHasTable["orderId"].ToString();
		string productID = ordersHasTable["productId"].ToString();
		
		Debug.Log ("GH: verifying:" + productID + "\n order id:" + orderID);
		
		//verify the receipt online
		StartCoroutine(CheckIAPReceiptEnumAndroid(iData, iSignature, productID, orderID));
	}
	
	/// <summary>
	/// Verifies one Google order. The mapping is recorded first, and an already stored order id
	/// ends the check with no reward. With no server URL or connection the purchase is rewarded
	/// directly. Otherwise the receipt is posted to the server, and the purchase is refused only
	/// when verificationResult is "0" or the timeout already rewarded it. With null purchase data
	/// nothing is posted and nothing is rewarded.
	/// </summary>
	private IEnumerator CheckIAPReceiptEnumAndroid(string iData,  string iSignature, string iProductID, string iOrderID)
	{	
		receiptToProductIdentifierTable[iOrderID] = iProductID;
		
		if (allStoredReceipts.ContainsKey(iOrderID))
		{
			Debug.Log("GH: Receipt has been redeemed before:" + iOrderID);
		}
		else
		{
			bool needToReward = false;
			//if ghserver is not available
			if (GameModel.instance.serverHandler.baseGHServerURL == string.Empty || 
				!GameModel.instance.serverHandler.isConnectedToGHServer)
			{
				needToReward = true;
			}	
			else
			{
				isVerifyingReceipt = true;
				forceRewarded = false;
					
				string url = GameModel.instance.serverHandler.baseGHServerURL + "android_verify_iap_prime31.php";
				print ("GH: url:" + url);
				WWWForm form = new WWWForm();
				if (iData == null)
				{
					print ("GH: missing IAP data");
				}
				else
				{
					form.AddField("GHID",GameModel.instance.playerInfo.GHID);
					form.AddField("receiptData",iData);
					form.AddField("productID",iProductID);
					form.AddField("orderID",iOrderID);
					form.AddField("receiptSignature",iSignature);
					form.AddField("isRatedR", GameModel.isRatedR.ToString());
					WWW www = new WWW(url, form);
					yield return www; 
					
						
		
					// Defaults to completing, so an empty reply, an unparsable reply or a
					// connection error still rewards the player; only an explicit "0" result
					// refuses.
					bool completeIAP = true;
					isVerifyingReceipt = false;
					if (www.error == null)
					{
						print ("error == null");
						if(www.text == string.Empty)
						{
							print ("GH: No result on iap check is returned. Still approving...");
						}
						//Revised the below as 'Parse error' would occur than a clean null return
						else if(MiniJSON.jsonDecode(www.text) == null)
						{
							print ("GH: error in parsing the www.text, Probably page missing:" + url);
						}
						else
						{
							print ("GH: getting hashtable:" + www.text);
							Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
							print ("GH: Verifying IAP:" + responseData["iapProduct"].ToString());
							print ("GH: Verify Log:" + responseData["iapLog"].ToString());
							print ("GH Log:" + responseData["ghLog"].ToString());
							
							
							if (responseData != null)
							{
								if (responseData["verificationResult"].ToString() == "0")
								{
									print ("GH: Purchase is done through IAP hack!");	
									completeIAP = false;
								}
								else
								{
									print ("GH: passed IAP verification!");
								}
							}
							else
							{
								print ("GH: IAP verification page not reacting");
							}
						}
		
					}
					else
					{
						print ("GH: Can't connect to gh webAPI server. Error:" + www.error);		
					}
					if (completeIAP && !forceRewarded)
					{
						needToReward = true;
					}
				}
			}
			
			// The backup is cleared whether or not the purchase is rewarded.
			ClearBackupIAP();
			if (needToReward)
			{
				IAPPurchaseApproved(iProductID, (string) iOrderID);
			}	
		}
	}
	
	
	//----------------------------
	// Google IAP listeners
	//----------------------------
	void billingSupportedEvent()
	{
		Debug.Log( "GH:billingSupportedEvent" );
		// Runs once billing is confirmed. Querying every product name returns owned purchases to
		// queryInventorySucceededEvent, which stores or restores them. Automatic signature
		// checking is turned off here.
		GoogleIAB.queryInventory(allIAPNames);
		
		GoogleIAB.setAutoVerifySignatures(false);
	}


	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "GH:billingNotSupportedEvent: " + error );	
	}


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "GH:queryInventorySucceededEvent" );
		
		// The first successful query only records existing purchases; every later one restores any
		// not yet rewarded.
		if (!previousReceiptsStored)
		{
			StorePreviousReceipts(purchases);
		}
		else
		{
			RestoreReceipts(purchases);
		}	
	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "GH:queryInventoryFailedEvent: " + error );
	}


	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "GH:purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		// Sends every purchase on the Google path through the server check.
		VerifyIAPReceipt(purchaseData, signature);
	}


	void purchaseSucceededEvent( GooglePurchase purchase )
	{	
		Debug.Log( "GH:purchaseSucceededEvent: " + purchase );
	}


	void purchaseFailedEvent( string error )
	{
		Debug.Log( "GH:purchaseFailedEvent: " + error );
	}


	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "GH:=========consumePurchaseSucceededEvent: " + purchase );
	}

	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "GH:=========consumePurchaseFailedEvent: " + error );
	}
	
	//----------------------------
	// Amazon IAP listeners
	//----------------------------
	private IEnumerator RefreshAmazonUserId()
	{
		amzUserIdentity = null;
		amzWaitingForUserIdResponse = true;
		AmazonIAP.initiateGetUserIdRequest();
		
		while(amzWaitingForUserIdResponse && amzVerifyUserAttempts < AMZ_MAX_ATTEMPTS)
		{
			Debug.Log("GH: Amazon User ID: Waiting for response from Amazon (" + (amzVerifyUserAttempts + 1) + ")");
			amzVerifyUserAttempts++;
			yield return new WaitForSeconds (0.2f);
		}
		amzVerifyUserAttempts = 0;
	}

	private void VerifyAmazonIAP(AmazonReceipt receipt)
	{
		Debug.Log("GH: Verifying Amazon IAP Receipt...");
		StartCoroutine(CheckIAPReceiptEnumAmazon(receipt));
	}
	
	/// <summary>
	/// Verifies one Amazon receipt, keyed by its token. Outside test mode a token already stored is
	/// skipped. Without a server connection it rewards directly. A missing token or user id sends
	/// nothing and rewards nothing. Otherwise the reply is handled like the Google path: only a "0"
	/// result, or a completed timeout reward, withholds the grant.
	/// </summary>
	private IEnumerator CheckIAPReceiptEnumAmazon(AmazonReceipt receipt)
	{	
		receiptToProductIdentifierTable[receipt.token] = receipt.sku;
		
		if (!GameModel.isTestMode && allStoredReceipts.ContainsKey(receipt.token))
		{
			Debug.Log("GH: Amazon verify: Attempting to use already consumed receipt");
			yield break;
		}
		
		bool needToReward = false;
		//if ghserver is not available
		if (GameModel.instance.serverHandler.baseGHServerURL == string.Empty || 
		    !GameModel.instance.serverHandler.isConnectedToGHServer)
		{
			needToReward = true;
		}	
		else
		{
			isVerifyingReceipt = true;
			forceRewarded = false;
			
			string url = GameModel.instance.serverHandler.baseGHServerURL + "amazon_verify_iap_rvs.php";
			print ("GH: Amazon verify url: " + url);
			WWWForm form = new WWWForm();
			
			if (receipt.token == null)
			{
				Debug.Log("GH: Amazon verify: Missing token from receipt");
			}
			else if (amzUserIdentity == null || amzUserIdentity.Equals(string.Empty))
			{
				Debug.Log("GH: Amazon verify: Missing Amazon user identity");
			}
			else
			{
				// Newlines are stripped from the token, and the "+" that URL escaping produces for
				// spaces is rewritten as "%20" for both values before posting.
				string encodedToken = WWW.EscapeURL(receipt.token.Replace("\n", string.Empty)).Replace("+", "%20");
				string encodedUserId = WWW.EscapeURL(amzUserIdentity).Replace("+", "%20");
				form.AddField("GHID", GameModel.instance.playerInfo.GHID);
				form.AddField("sku", receipt.sku);
				form.AddField("token", encodedToken);
				form.AddField("type", receipt.type);
				form.AddField("userId", encodedUserId);
				form.AddField("isRatedR", GameModel.isRatedR.ToString());
				
				WWW www = new WWW(url, form);
				yield return www; 

				bool completeIAP = true;
				isVerifyingReceipt = false;
				if (www.error == null)
				{
					if (www.text == string.Empty)
					{
						Debug.Log("GH: Amazon verify: No result from verification");
					}
					else
					{
						Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
						
						if (responseData != null)
						{
							Debug.Log("GH:==========AMAZON: response: " + www.text);
							
							if (responseData["verificationResult"].ToString() == "0")
							{
								Debug.Log("GH: Amazon verify: Hack in IAP!");	
								completeIAP = false;
							}
							else
							{
								Debug.Log("GH: Amazon verify: Verification passed! Rewarding player");
							}
						}
					}
				}
				else
				{
					Debug.Log("GH: Amazon verify: Cannot connect to GH server. Error: " + www.error);		
				}
				
				if (completeIAP && !forceRewarded)
				{
					needToReward = true;
				}
			}
		}
		
		ClearBackupIAP();
		if (needToReward)
		{
			IAPPurchaseApproved(receipt.sku, receipt.token);
		}
	}
	
	/// <summary>
	/// Shows a localized alert when the Amazon item data request fails.
	/// </summary>
	private void itemDataRequestFailedEventAmazon()
	{
		Debug.Log("GH:==========itemDataRequestFailedEvent");
		
		string title = Localization.GetLocalizedString(103);
		string message = Localization.GetLocalizedString(144);
		GHTool.CreateAlertPanel(null, null, title, message);
	}
	
	/// <summary>
	/// Only the first available SKU is bought; PurchaseIAP asks for one SKU at a time. When none is
	/// available nothing happens.
	/// </summary>
	private void itemDataRequestFinishedEventAmazon(List<string> unavailableSKUs, List<AmazonItem> availableSKUs)
	{
		Debug.Log("GH:==========itemDataRequestFinishedEventAmazon");
		Debug.Log("GH: available SKU count: " + availableSKUs.Count);
		
		if (availableSKUs.Count > 0)
		{
			AmazonItem firstSKU = availableSKUs[0];
			amzItemWaitingToPurchase = firstSKU;
			StartCoroutine(WaitThenPurchase());
		}
	}
	
	private void purchaseFailedEventAmazon(string reason)
	{
		Debug.Log("GH:==========purchaseFailedEventAmazon: " + reason);
	}
	
	private void purchaseSuccessfulEventAmazon(AmazonReceipt receipt)
	{
		Debug.Log("GH:==========purchaseSuccessfulEventAmazon: " + receipt);
		
		VerifyAmazonIAP(receipt);
	}
	
	private void purchaseUpdatesRequestFailedEventAmazon()
	{
		Debug.Log("GH:==========purchaseUpdatesRequestFailedEventAmazon");
	}
	
	private void purchaseUpdatesRequestSuccessfulEventAmazon(List<string> revokedSKUs, List<AmazonReceipt> receipts)
	{
		Debug.Log("GH:==========purchaseUpdatesRequestSuccessfulEventAmazon: Receipts available - " + receipts.Count);
	}
	
	/// <summary>
	/// Records SDK availability and marks the app as waiting whenever no user id is known yet.
	/// WaitThenPurchase refuses to buy while waiting.
	/// </summary>
	private void onSdkAvailableEventAmazon(bool available)
	{
		Debug.Log("GH:==========onSdkAvailableEventAmazon: " + available);
		amzSDKAvailable = available;
		
		if (amzUserIdentity == null || amzUserIdentity.Equals(string.Empty))
		{
			Debug.Log("GH: Missing User ID...Tell the app to wait for it");
			amzWaitingForUserIdResponse = true;
		}
		else 
		{
			amzWaitingForUserIdResponse = false;
		}
	}
	
	private void onGetUserIdResponseEventAmazon(string userId)
	{
		Debug.Log("GH:==========onGetUserIdResponseEventAmazon: " + userId);
		amzUserIdentity = userId;
		amzWaitingForUserIdResponse = false;
	}
	
	/// <summary>
	/// Delays 0.2 seconds, then buys the pending SKU only if the SDK is available and a user id has
	/// arrived. If the SDK is available but the id is missing or pending, it shows the same alert
	/// as a failed item request. If the SDK is unavailable it does nothing.
	/// </summary>
	private IEnumerator WaitThenPurchase()
	{
		yield return new WaitForSeconds(0.2f);
		
		Debug.Log("GH: amzUserIdentity = " + amzUserIdentity);
		Debug.Log("GH: amzWaitingForUserIdResponse = " + amzWaitingForUserIdResponse);
		if (amzSDKAvailable)
		{
			if (!amzWaitingForUserIdResponse && amzUserIdentity != null && !amzUserIdentity.Equals(string.Empty))
			{
				Debug.Log("GH: Amazon IAP: Purchasing " + amzItemWaitingToPurchase.sku + " for " + amzUserIdentity);
				AmazonIAP.initiatePurchaseRequest(amzItemWaitingToPurchase.sku);
			}
			else
			{
				string title = Localization.GetLocalizedString(103);
				string message = Localization.GetLocalizedString(144);
				GHTool.CreateAlertPanel(null, null, title, message);
			}
		}
	}
}
