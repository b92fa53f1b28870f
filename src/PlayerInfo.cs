/*
 * Holds one player's state as public fields that GameModel and the handlers read and write
 * directly; the setters only assign. The constructor stamps the install and save times with the
 * device's UTC clock and the current app version, and fixes the custom face file path. Purchase
 * history keeps per-slot detail only for the first PURCHASE_SLOT_COUNT purchases, while the totals
 * keep counting past it. Game time is not measured here; it is pulled forward through GameModel
 * each time it is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's record: IDs, server times, progress, purchases and the custom boss.
/// </summary>
public class PlayerInfo
{
	/// <summary>
	/// Sizes the parallel purchase arrays; purchasedIAPType's literal initializer has to keep the
	/// same length, or filling a slot overruns it.
	/// </summary>
	public const int PURCHASE_SLOT_COUNT = 3;

	// Server and device
	public string GHID = string.Empty;
	public string deviceID = string.Empty;
	public string pushNotificationToken = string.Empty;
	public bool isJailBroken = false;
	public bool isHacker = false;
	public TimeSpan deviceTimeOffset = TimeSpan.Zero;
	public DateTime lastConnectToGHServerTime;
	public DateTime lastStatsSubmissionTime;
	// The first successful server check replaces the device's install time with corrected time.
	public bool needToUpdateInstalledDateTimeFromServer = true;
	public DateTime installedDateTime;
	public string installedVersion;
	public string lastSavedVersion;
	public DateTime lastSavedDateTime;
	public DateTime lastDailyRewardDate;

	// Progress, in seconds of play for the game time
	public float totalGameTime = 0f;
	public int level = 1;
	public int coins = 0;
	public int diamonds = 0;
	public int totalKillCount = 0;
	public int objectivesCompleted = 0;
	public int stagesUnlocked = 1;
	public int totalWeaponsBought = 0;
	public int uniqueWeaponsBought = 0;
	public int totalWeaponsUpgraded = 0;
	public int uniqueWeaponsUpgraded = 0;
	public float coinsSpentCoinWeaponUpgrade = 0f;
	public float coinsSpentUniqueWeaponUpgrade = 0f;

	// Purchases: the first three are kept slot by slot; an empty slot's type is "".
	public string[] purchasedIAPType = new string[] {"", "", ""};
	public float[] purchasedIAPPlayTime = new float[PURCHASE_SLOT_COUNT];
	public int[] purchasedIAPLevel = new int[PURCHASE_SLOT_COUNT];
	public int totalIAPBought = 0;
	public float totalIAPSpending = 0f;
	public float totalIAPSpendingInUSD = 0f;
	public string backupIAPProductIdentifier = string.Empty;
	public string backupIAPBase64EncodedTransactionReceipt = string.Empty;

	// Boss
	public BossID lastSelectedBoss = BossID.BossJoeTeacher;
	public string customBossName = string.Empty;
	public BossID customBossCostume = BossID.BossJoeTeacher;
	public Texture2D customBossFace = null;
	public string CUSTOM_FACE_PATH;

	public PlayerInfo()
	{
		// The file sits in Unity's per-app writable folder, and the path is built once per record.
		CUSTOM_FACE_PATH = Path.Combine(Application.persistentDataPath, "customBossFace.png");
		// GameModel builds this record before its ServerHandler exists, so no server-corrected
		// time is available yet; needToUpdateInstalledDateTimeFromServer marks this value for
		// replacement.
		installedDateTime = DateTime.UtcNow;
		lastSavedDateTime = installedDateTime;
		installedVersion = GameModel.appVersion;
		lastSavedVersion = GameModel.appVersion;
	}

	public void SetGHID(string iGHID)
	{
		GHID = iGHID;
	}

	public void SetDeviceID(string iDeviceID)
	{
		deviceID = iDeviceID;
	}

	public void SetPushNotificationToken(string iToken)
	{
		pushNotificationToken = iToken;
	}

	public void setIsHacker(bool iIsHacker)
	{
		isHacker = iIsHacker;
	}

	public void UpdateDeviceTimeOffset(TimeSpan iOffset)
	{
		deviceTimeOffset = iOffset;
	}

	public void SetLastConnectToGHServerTime(DateTime iTime)
	{
		lastConnectToGHServerTime = iTime;
	}

	public void SetInstalledDateTime(DateTime iTime)
	{
		installedDateTime = iTime;
	}

	public void SetLastStatsSubmissionTime(DateTime iTime)
	{
		lastStatsSubmissionTime = iTime;
	}

	public float UpdateAndGetTotalGameTime()
	{
		// First folds the corrected time elapsed since the last update into totalGameTime, so
		// GameModel.instance must already be set.
		GameModel.instance.UpdateTotalGameTime();
		return totalGameTime;
	}

	public void IncrementIAPBought(IAPItem iIAPItem, float iPrice)
	{
		// Example: the fourth purchase (totalIAPBought is 3) fills no slot but still raises the
		// count and both spending totals.
		if(totalIAPBought < PURCHASE_SLOT_COUNT)
		{
			purchasedIAPType[totalIAPBought] = iIAPItem.ToString();
			purchasedIAPPlayTime[totalIAPBought] = UpdateAndGetTotalGameTime();
			purchasedIAPLevel[totalIAPBought] = level;
		}
		totalIAPBought++;
		totalIAPSpending += iPrice;
		// iPrice is added as given, while the USD total is looked up per item from IAPHandler.
		totalIAPSpendingInUSD += GameModel.instance.iAPHandler.GetIAPCostInUSD(iIAPItem);
	}

	public void SetCustomFace(Texture2D iTexture)
	{
		customBossFace = iTexture;
	}

	public void SetCustomBossCostume(BossID iCostume)
	{
		customBossCostume = iCostume;
	}

	public void SetCustomBossName(string iName)
	{
		customBossName = iName;
	}
}
