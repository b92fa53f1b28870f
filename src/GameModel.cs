using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameModel
{
	public static GameModel instance;
	public delegate void ChangedLanguageDelegate(Language iLanguage);
	public static GameModel.ChangedLanguageDelegate changedLanguageDelegate;
	public static Language language;
	public static bool canShowQuitAlert;
	public static bool isAmazonAppStore;
	public static bool isRatedR;
	public static bool isTestMode;
	public static string appVersion;
	public static DeviceType deviceType;
	public static bool IsIPhone() { return default; }
	public static bool IsIPad() { return default; }
	public static bool IsAndroid() { return default; }
	public PlayerInfo playerInfo;
	public FontModel fontModel;
	public ServerVars serverVars;
	public ServerHandler serverHandler;
	public IAPHandler iAPHandler;
	public StatsHandler statsHandler;
	public AdsHandler adsHandler;
	public DateTime lastTimeElapsedUpdateTime;
	public BossInfo GetBossInfo(BossID iBossID) { return default; }
	public string GetAndroidPubKey() { return default; }
	public DateTime GetCurrentDateTime() { return default; }
	public void RewardIAP(IAPItem iIAPItem) { }
	public bool HasInternet() { return default; }
	public void UpdateTotalGameTime() { }
}
