using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo
{
	public Texture2D customBossFace;
	public string CUSTOM_FACE_PATH;
	public string customBossName;
	public BossID customBossCostume;
	public BossID lastSelectedBoss;
	public void SetCustomFace(Texture2D iTexture) { }
	public void SetCustomBossCostume(BossID iCostume) { }
	public void SetCustomBossName(string iName) { }
	public string GHID;
	public string deviceID;
	public string pushNotificationToken;
	public bool isJailBroken;
	public TimeSpan deviceTimeOffset;
	public bool needToUpdateInstalledDateTimeFromServer;
	public void SetGHID(string iGHID) { }
	public void SetDeviceID(string iDeviceID) { }
	public void SetPushNotificationToken(string iToken) { }
	public void setIsHacker(bool iIsHacker) { }
	public void UpdateDeviceTimeOffset(TimeSpan iOffset) { }
	public void SetLastConnectToGHServerTime(DateTime iTime) { }
	public void SetInstalledDateTime(DateTime iTime) { }
	public void SetLastStatsSubmissionTime(DateTime iTime) { }
	public float UpdateAndGetTotalGameTime() { return default; }
	public int level;
	public int totalKillCount;
	public int objectivesCompleted;
	public int stagesUnlocked;
	public int totalWeaponsBought;
	public int uniqueWeaponsBought;
	public int totalWeaponsUpgraded;
	public int uniqueWeaponsUpgraded;
	public float coinsSpentCoinWeaponUpgrade;
	public float coinsSpentUniqueWeaponUpgrade;
	public DateTime lastStatsSubmissionTime;
	public DateTime installedDateTime;
	public string installedVersion;
	public string lastSavedVersion;
	public DateTime lastSavedDateTime;
	public IAPItem[] purchasedIAPType;
	public float[] purchasedIAPPlayTime;
	public int[] purchasedIAPLevel;
	public int totalIAPBought;
	public float totalIAPSpending;
	public float totalIAPSpendingInUSD;
	public string backupIAPProductIdentifier;
	public string backupIAPBase64EncodedTransactionReceipt;
	public void IncrementIAPBought(IAPItem iIAPItem, float iPrice) { }
}
