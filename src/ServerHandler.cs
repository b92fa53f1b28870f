/*
 * Keeps the game in touch with its web server through Unity WWW coroutines and MiniJSON responses.
 * CheckGHServer starts a time probe and, when internet is present and server vars are not loaded,
 * a server-vars download, then reschedules itself so the check repeats for the component's
 * lifetime. The time probe stores a server-minus-device offset on PlayerInfo. A successful vars
 * load can trigger a one-time player login that uploads stats and reads back rewards and the
 * player ID. Every request URL is prefixed by baseGHServerURL, which SetBaseServerURL picks by
 * platform and rating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net.NetworkInformation;

public class ServerHandler : MonoBehaviour
{
	
	/// <summary>
	/// Signature of the callback fired after server vars are parsed successfully.
	/// </summary>
	public delegate void DoneLoadingServerVarsDelegate();

	/// <summary>
	/// Set true after a successful vars load; CheckGHServerAgainSoon clears it so each cycle
	/// downloads the vars again.
	/// </summary>
	public bool serverVarsLoaded = false;
	/// <summary>
	/// Filled from the server's "needToDoPlayerLogin" value; bool.TryParse writes false when the
	/// key is missing or unparsable.
	/// </summary>
	public bool needToDoPlayerLogin = false;
	/// <summary>
	/// Once true it is never cleared, so LoadServerVarsEnum triggers UpdatePlayerInfo at most once
	/// per component instance.
	/// </summary>
	private bool playerInfoUpdated = false;

	/// <summary>
	/// Invoked only on a successful vars load, not on empty, unparsable or failed responses.
	/// </summary>
	public DoneLoadingServerVarsDelegate doneLoadingServerVarsDelegate = null;

	/// <summary>
	/// Written at the end of each time probe, so a failed probe turns it back to false.
	/// </summary>
	public bool isConnectedToGHServer{get; private set;}
	public string baseGHServerURL{get; private set;}

	// Use this for initialization
	void Start () {}

	// Update is called once per frame
	void Update () {}

	/// <summary>
	/// The probe and the vars download run as independent coroutines; the download does not wait
	/// for the probe's result.
	/// </summary>
	public void CheckGHServer()
	{
		CheckConnectionToGHServer();
		if(GameModel.instance.HasInternet() && !this.serverVarsLoaded) LoadServerVarsFromServer();
		// Each call starts its own rescheduling coroutine, so calling this from outside while a
		// loop is running adds a second loop.
		StartCoroutine(CheckGHServerAgainSoon());
	}

	private IEnumerator CheckGHServerAgainSoon()
	{
		// serverVarsCheckWait is treated as minutes: a value of 5 waits 300 seconds. It is read
		// when the wait starts.
		yield return new WaitForSeconds(60f*GameModel.instance.serverVars.serverVarsCheckWait);
		// Clearing the flag lets the next CheckGHServer download the vars again.
		this.serverVarsLoaded = false;
		CheckGHServer();
	}


	public void CheckConnectionToGHServer()
	{
		StartCoroutine( CheckConnectionToGHServerEnum() );
	}
	
	/// <summary>
	/// Posts a form to the time endpoint; a parsed JSON table counts as connected even if its
	/// ServerTime value can't be parsed.
	/// </summary>
	private IEnumerator CheckConnectionToGHServerEnum()
	{
		string url = this.baseGHServerURL + "GetServerUTCTime.php";
		bool tempIsConnected = false;
		DateTime serverTime = DateTime.MinValue;
		WWWForm form = new WWWForm();
		form.AddField("notEmpty","notEmpty");
		WWW www = new WWW(url,form);
		yield return www;
		
		if (www.error == null)
		{
			if(www.text == string.Empty)
			{
				print("No result returned. Don't do anything...(CheckConnectionToGHServerEnum)");
			}
			else if(MiniJSON.jsonDecode(www.text) == null)
			{
				print("error in parsing the www.text, Probably page missing:" + url);
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				if(responseData != null)
				{
					// A missing key gives an empty string; TryParse then fails and leaves
					// serverTime at DateTime.MinValue, which skips the time update below.
					DateTime.TryParse(TryGettingResponseData(responseData,"ServerTime"),out serverTime);
					tempIsConnected = true;
				}
				else print("GH var page not reacting.");
			}
		}
		else
		{
			Debug.LogError("WWW error:" + www.error);
		}
		isConnectedToGHServer = tempIsConnected;
		
		// If the ServerTime parse failed, serverTime stays DateTime.MinValue and no time is set from it.
		if(isConnectedToGHServer && serverTime != DateTime.MinValue)
		{
			// Offset is server minus device, so adding it to device UTC gives server time; a
			// device clock 5 minutes fast yields -5 minutes.
			SetDeviceTimeOffset(serverTime-DateTime.UtcNow);
			// The server time itself, not the device clock, is recorded as the last connection
			// time.
			PlayerInfo playerInfo = GameModel.instance.playerInfo;
			playerInfo.SetLastConnectToGHServerTime(serverTime);
			// The install time is corrected only once, using GetCurrentDateTime after the new
			// offset has been stored.
			if(playerInfo.needToUpdateInstalledDateTimeFromServer)
			{
				playerInfo.needToUpdateInstalledDateTimeFromServer = false;
				playerInfo.SetInstalledDateTime(GameModel.instance.GetCurrentDateTime());
			}

			// The daily reward check runs only after a successful time sync.
			GameModel.instance.adsHandler.CheckDailyReward();
		}
		else
		{
			print ("player not conencted to gh server!");
		}	
	}

	public void LoadServerVarsFromServer()
	{
		StartCoroutine(LoadServerVarsEnum());
	}


	/// <summary>
	/// Chooses the vars file by platform: a versioned file on iOS, one shared file on Android, and
	/// the test file in test mode overriding both.
	/// </summary>
	private IEnumerator LoadServerVarsEnum()
	{
		string url = string.Empty;
		if(GameModel.IsIPhone() || GameModel.IsIPad())
		{
			url = this.baseGHServerURL + "ServerVars/KTB2_Vars_" + GameModel.appVersion + ".php";
			print ("url:" + url);
		}
		else if(GameModel.IsAndroid())
		{
			url = this.baseGHServerURL + "ServerVars/KTB2_Vars.php";
		}

		if(GameModel.isTestMode) 
		{
			url = this.baseGHServerURL + "ServerVars/KTB2_Vars_Test.php";
		}

		// To ensure the server always returns the latest file.
		DateTime timeNow = DateTime.Now;
		// The local time to the second makes each query string differ, so requests made within the
		// same second share a URL.
		url = url + "?dummyVar=" + timeNow.Year + "_" + timeNow.Month + "_" + timeNow.Day + "_" + timeNow.Hour + "_" + timeNow.Minute + "_" + timeNow.Second;
		print ("url:" + url);

		WWW www = new WWW(url);
		yield return www;
		
		if (www.error == null)
		{
			if(www.text == string.Empty)
			{
				print("No result returned. Don't do anything...(LoadServerVarsEnum)");
			}
			else if(MiniJSON.jsonDecode(www.text) == null)
			{
				print("GH: error in parsing the www.text, Probably page missing:" + url);
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				if(responseData != null)
				{
					bool.TryParse(TryGettingResponseData(responseData,"needToDoPlayerLogin"),out this.needToDoPlayerLogin);
					// The whole decoded table is passed on for ServerVars to read its own keys.
					GameModel.instance.serverVars.LoadServerVarsFromServer(responseData);
					print("Server vars loaded, latest version:" + GameModel.instance.serverVars.latestVersion);
					this.serverVarsLoaded = true;

					if(this.doneLoadingServerVarsDelegate != null)
					{
						doneLoadingServerVarsDelegate();
					}
				}
				else print("GH var page not reacting.");
			}
		}
		else
		{
			Debug.LogError("WWW error:" + www.error);
		}

		// Runs after every attempt, even a failed one, using whatever needToDoPlayerLogin last
		// held.
		if(this.needToDoPlayerLogin && !this.playerInfoUpdated)
		{
			this.playerInfoUpdated = true;
			UpdatePlayerInfo();
		}

		// The promotion timer check runs whether or not the load succeeded.
		GameModel.instance.iAPHandler.CheckAndStartRunningIAPPromotionTimer();
	}

	/// <summary>
	/// Four URLs by rating and platform; on a platform that is neither Android nor iOS the value is
	/// left unchanged.
	/// </summary>
	public void SetBaseServerURL()
	{
		if(GameModel.isRatedR)
		{
			if(GameModel.IsAndroid()) this.baseGHServerURL = "https://www.game-server.example/KTB2R/Android/";
			else if(GameModel.IsIPhone() || GameModel.IsIPad()) this.baseGHServerURL = "https://www.game-server.example/KTB2R/IOS/";
		}
		else
		{
			if(GameModel.IsAndroid()) this.baseGHServerURL = "https://www.game-server.example/KTB2/Android/";
			else if(GameModel.IsIPhone() || GameModel.IsIPad()) this.baseGHServerURL = "https://www.game-server.example/KTB2/IOS/";
		}
	}

	/// <summary>
	/// Shows at most the first 8 characters of GHID: a 12-character ID shows 8, a 5-character ID
	/// shows all 5.
	/// </summary>
	public void PromptGHID()
	{
		if(this.baseGHServerURL == string.Empty) return;

		int length = 8;
		string lGHID = GameModel.instance.playerInfo.GHID;
		if(length > lGHID.Length) length = lGHID.Length;
		GHTool.CreateAlertPanel(null,null,"Player ID",lGHID.Substring(0,length));
		
		string requestUrl = this.baseGHServerURL + "LogCustomerService.php";
		WWWForm form = new WWWForm();
		form.AddField("GHID",lGHID);
		// The full GHID is posted; the response is never read.
		WWW www = new WWW(requestUrl,form);
	}

	/// <summary>
	/// Returns the value's ToString() or an empty string when the table is null or the key is
	/// absent. A null table always logs an error; a missing key logs only when iNeedToLogError is
	/// true.
	/// </summary>
	public static string TryGettingResponseData(Hashtable iResponse,string iKey,bool iNeedToLogError)
	{
		string result = string.Empty;
		if(iResponse == null)
		{
			Debug.LogError("Hashtable is null!");
		}
		else
		{
			object value = iResponse[iKey];

			if(value == null)
			{
				if(iNeedToLogError) Debug.LogError("Failed to parse the json object:" + iKey);
			}
			else
			{
				result = value.ToString();
			}
		}
		return result;
	}

	/// <summary>
	/// The quiet overload used throughout this class, so missing keys are not logged.
	/// </summary>
	public static string TryGettingResponseData(Hashtable iResponse,string iKey)
	{
		return TryGettingResponseData(iResponse,iKey,false);
	}


	/// <summary>
	/// On iOS the ID is taken from the hardware address of the interface named "en0" (any case),
	/// only if none is stored yet; if no such interface exists it stays empty. On Android it is
	/// overwritten on every call.
	/// </summary>
	public void SetDeviceID()
	{
		PlayerInfo playerInfo = GameModel.instance.playerInfo;
		if(GameModel.IsIPhone() || GameModel.IsIPad())
		{
			if(playerInfo.deviceID == string.Empty) 
			{
				foreach (NetworkInterface iFace in NetworkInterface.GetAllNetworkInterfaces()) 
				{
		           	if(iFace.Name.ToLower() == "en0")
		           	{
		           		playerInfo.SetDeviceID(iFace.GetPhysicalAddress().ToString());
		           		break;
		           	}
		       	}
			}
		}
		else if(GameModel.IsAndroid())
		{
			if(SystemInfo.deviceUniqueIdentifier != null && SystemInfo.deviceUniqueIdentifier != string.Empty)
			{
				playerInfo.SetDeviceID(SystemInfo.deviceUniqueIdentifier);
			}
			else
			{
				// Fixed placeholder sent when Android reports no identifier.
				playerInfo.SetDeviceID("NULL_ANDROID_ID");
			}
		}
	}
	
	public void UpdatePlayerInfo()
	{
		if(this.baseGHServerURL == string.Empty) return;
		StartCoroutine(UpdatePlayerInfoEnum());
	}
	
	/// <summary>
	/// Field names are what the server receives, so renaming any of them changes the request.
	/// </summary>
	private IEnumerator UpdatePlayerInfoEnum()
	{
		string requestUrl = this.baseGHServerURL + "PlayerLogin.php";
		if(GameModel.isTestMode) requestUrl = this.baseGHServerURL + "PlayerLoginTest.php";
		
		WWWForm form = new WWWForm();
		PlayerInfo playerInfo = GameModel.instance.playerInfo;
		StatsHandler statsHandler = GameModel.instance.statsHandler;
		
		form.AddField("lastStatsSubmissionTime",playerInfo.lastStatsSubmissionTime.ToString());
		form.AddField("GHID",playerInfo.GHID);
		form.AddField("deviceID",playerInfo.deviceID);
		
		form.AddField("deviceType",GameModel.deviceType.ToString());
		form.AddField("isRatedR",GameModel.isRatedR.ToString());
		
		form.AddField("totalGameTime",playerInfo.UpdateAndGetTotalGameTime().ToString());
		
		form.AddField("level",playerInfo.level);
		form.AddField("totalKillCount",playerInfo.totalKillCount);
		form.AddField("objectivesCompleted",playerInfo.objectivesCompleted);
		form.AddField("stagesUnlocked",playerInfo.stagesUnlocked);
		
		form.AddField("totalWeaponsBought",playerInfo.totalWeaponsBought);
		form.AddField("uniqueWeaponsBought",playerInfo.uniqueWeaponsBought);
		form.AddField("totalWeaponsUpgraded",playerInfo.totalWeaponsUpgraded);
		form.AddField("uniqueWeaponsUpgraded",playerInfo.uniqueWeaponsUpgraded);
		form.AddField("coinsSpentCoinWeaponUpgrade",playerInfo.coinsSpentCoinWeaponUpgrade.ToString());
		form.AddField("coinsSpentUniqueWeaponUpgrade",playerInfo.coinsSpentUniqueWeaponUpgrade.ToString());

		form.AddField("installedDateTime",playerInfo.installedDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
		form.AddField("installedVersion",playerInfo.installedVersion);
		form.AddField("appVersion",GameModel.appVersion);
		form.AddField("lastSavedVersion",playerInfo.lastSavedVersion);
		form.AddField("lastSavedDateTime",playerInfo.lastSavedDateTime.ToString("yyyy-MM-dd HH:mm:ss"));

		// Sends three fields per purchase slot, e.g. IAP0, IAP0_PlayTime and IAP0_Level for slot
		// 0.
		for(int i = 0;i < PlayerInfo.PURCHASE_SLOT_COUNT;i++)
		{
			form.AddField("IAP" + i,playerInfo.purchasedIAPType[i].ToString());
			form.AddField("IAP" + i + "_PlayTime",playerInfo.purchasedIAPPlayTime[i].ToString());
			form.AddField("IAP" + i + "_Level",playerInfo.purchasedIAPLevel[i]);
		
		}
		form.AddField("totalIAPBought",playerInfo.totalIAPBought);
		form.AddField("totalIAPSpending",playerInfo.totalIAPSpending.ToString());
		form.AddField("totalIAPSpendingInUSD",playerInfo.totalIAPSpendingInUSD.ToString());

		form.AddField("isTestUser",GameModel.isTestMode.ToString());
		form.AddField("isJailBroken",playerInfo.isJailBroken.ToString());
		
		//Chest Game
		for(int i = 0;i < ChestGame.TEMPLATE_COUNT;i++)
		{
			form.AddField("chestGameTemplateDiamondSpent_" + i,statsHandler.chestGameTemplateDiamondSpent[i]);
			form.AddField("chestGameTemplatePlayCount_" + i,statsHandler.chestGameTemplatePlayCount[i]);
		}
		
		// If these stats are floating-point values, the int cast truncates toward zero, so 12.9 is
		// sent as 12.
		form.AddField("diamondsSpentTotal",(int)statsHandler.diamondsSpentTotal);
		form.AddField("diamondsSpentWeaponPartsCommon",(int)statsHandler.diamondsSpentWeaponPartsCommon);
		form.AddField("diamondsSpentWeaponPartsUnique",(int)statsHandler.diamondsSpentWeaponPartsUnique);
		form.AddField("diamondsSpentWeaponAssembleSpeedUp",(int)statsHandler.diamondsSpentWeaponAssembleSpeedUp);
		form.AddField("diamondsSpentStageBuy",(int)statsHandler.diamondsSpentStageBuy);
		form.AddField("diamondsSpentStageSpeedUp",(int)statsHandler.diamondsSpentStageSpeedUp);
		form.AddField("diamondsSpentRevive",(int)statsHandler.diamondsSpentRevive);
		form.AddField("diamondsSpentChestGamePlay",(int)statsHandler.diamondsSpentChestGamePlay);
		form.AddField("diamondsSpentBossBuy",(int)statsHandler.diamondsSpentBossBuy);
		for(int i = 0;i < ChestGame.CONTINUE_COUNT;i++)
		{
			form.AddField("diamondsSpentChestGameContinue_" + i,(int)statsHandler.diamondsSpentChestGameContinue[i]);
		}
		form.AddField("totalIAPConvert",statsHandler.totalIAPConvert);
		
		for(int i = 0;i < StatsHandler.IAP_CONVERT_LOG_COUNT;i++)
		{
			form.AddField("iapConvertTypeAndNote_" + i,statsHandler.iapConvertTypeAndNote[i]);
		}
		
		form.AddField("totalCoinsEarnt",(int)statsHandler.totalCoinsEarnt);
		form.AddField("totalDiamondsEarnt",(int)statsHandler.totalDiamondsEarnt);
		form.AddField("totalHeartsEarnt",(int)statsHandler.totalHeartsEarnt);
		
		//Income
		for(int i = 0;i < StatsHandler.INCOME_TYPE_COUNT;i++)
		{
			// The key uses the IncomeType name for index i, or the bare number if i has no enum
			// member.
			form.AddField("incomeDiamond_" + (IncomeType)i,((int)statsHandler.diamondsEarntType[i]).ToString());
		}	
		for(int i = 0;i < StatsHandler.INCOME_TYPE_COUNT;i++)
		{
			form.AddField("incomeCoin_" + (IncomeType)i,((int)statsHandler.coinsEarntType[i]).ToString());
		}
		
		WWW www = new WWW(requestUrl,form);
		yield return www;

		print (www.text);
		
		if (www.error == null)
		{
			if(www.text == string.Empty)
			{
				print("No result returned. Don't do anything...(UpdatePlayerInfoEnum)");
			}
			else if(MiniJSON.jsonDecode(www.text) == null)
			{
				print("GH:error in parsing the www.text, Probably page missing:" + requestUrl);
				print("GH: original txt:" + www.text);
			}
			else
			{
				Hashtable responseData = MiniJSON.jsonDecode(www.text) as Hashtable;
				if(responseData != null)
				{
					// The submission time advances only when the response parses as a JSON table.
					playerInfo.SetLastStatsSubmissionTime(GameModel.instance.GetCurrentDateTime());
					float pushDiamondReward = 0.0f;
					float pushCoinReward = 0.0f;
					// Missing or unparsable reward amounts stay 0.
					float.TryParse(TryGettingResponseData(responseData,"DiamondRewardAmount"),out pushDiamondReward);
					float.TryParse(TryGettingResponseData(responseData,"CoinRewardAmount"),out pushCoinReward);

					int isHackerInt = 0;
					int.TryParse(TryGettingResponseData(responseData,"isHacker"),out isHackerInt);
					// Any nonzero integer counts as true: "2" gives true, and a missing key gives
					// 0 and false.
					bool isHacker = System.Convert.ToBoolean(isHackerInt);
					GameModel.instance.playerInfo.setIsHacker(isHacker);

					// GHID is overwritten with the server's value; an absent key passes an empty
					// string.
					playerInfo.SetGHID(TryGettingResponseData(responseData,"GHID"));
					
					// Diamonds need at least 1 but coins need more than 1, so a coin-only reward
					// of exactly 1 does nothing. Rewards are applied only when a boss is active.
					if(pushDiamondReward >= 1.0f || pushCoinReward > 1.0f)
					{
						if(PlayScene.instance.GetCurrentBoss() != null)
						{
							PlayScene.instance.GetCurrentBoss().AddCrownToBoss(pushCoinReward,pushDiamondReward);
						}
					}
					
					print("GH: Done updating player info");
				}
				else print("GH var page not reacting.");
			}
		}



	}
	
	/// <summary>
	/// Posts the current app version as the last rated version; the response is not read.
	/// </summary>
	public void UpdatePlayerLastRatedVersion()
	{
		if(this.baseGHServerURL == string.Empty) return;
		string requestUrl = this.baseGHServerURL + "UpdateLastRatedVersion.php";	
		WWWForm form = new WWWForm();
		PlayerInfo playerInfo = GameModel.instance.playerInfo;
		form.AddField("GHID",playerInfo.GHID);
		form.AddField("appVersion",GameModel.appVersion);
		WWW www = new WWW(requestUrl,form);
	}
	
	/// <summary>
	/// The token is stored locally before the URL check, so it is kept even when no request is
	/// sent.
	/// </summary>
	public void UpdatePlayerPushNotificationToken(string iPushNotificationToekn)
	{
		PlayerInfo playerInfo = GameModel.instance.playerInfo;
		print("GH: Done updating push notification token:" + playerInfo.pushNotificationToken + "->" + iPushNotificationToekn);
		playerInfo.SetPushNotificationToken(iPushNotificationToekn);
		if(this.baseGHServerURL == string.Empty) return;
		string requestUrl = this.baseGHServerURL + "UpdateToken.php";	
		WWWForm form = new WWWForm();
		form.AddField("GHID",playerInfo.GHID);
		form.AddField("deviceToken",iPushNotificationToekn);
		WWW www = new WWW(requestUrl,form);
	}

	/// <summary>
	/// Returns TimeSpan.Zero when there is no PlayerInfo.
	/// </summary>
	public TimeSpan GetDeviceTimeOffset()//timeOnServer-timeOnDevice
	{
		PlayerInfo p = GameModel.instance.playerInfo;
		if(p == null) return TimeSpan.Zero;
		return p.deviceTimeOffset;
	}

	/// <summary>
	/// Total game time is updated before the offset changes, and the elapsed-time mark is reset
	/// afterwards from GetCurrentDateTime.
	/// </summary>
	private void SetDeviceTimeOffset(TimeSpan iTimeSpan)
	{
		GameModel.instance.UpdateTotalGameTime();
		GameModel.instance.playerInfo.UpdateDeviceTimeOffset(iTimeSpan);
		GameModel.instance.lastTimeElapsedUpdateTime = GameModel.instance.GetCurrentDateTime();
	}
}
