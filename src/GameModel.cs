using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's global model: creates and joins the player's data and the handler components on its
/// own object. Everything reaches it through GameModel.instance, so it must wake before the others.
/// </summary>
public class GameModel : MonoBehaviour
{
	public static GameModel instance;

	public delegate void ChangedLanguageDelegate(Language iLanguage);
	public static ChangedLanguageDelegate changedLanguageDelegate;
	public static Language language = Language.English;
	// Cleared while a screen must not be left by the back button's quit alert.
	public static bool canShowQuitAlert = true;

	// Build flags.
	public static bool isAmazonAppStore = false;
	public static bool isRatedR = false;
	public static bool isTestMode = false;
	public static string appVersion = "1.0";
	public static DeviceType deviceType = DeviceType.Other;
	// The Google Play key the build is given; none ships with the code.
	public static string androidPubKey = string.Empty;

	public PlayerInfo playerInfo;
	public FontModel fontModel;
	public ServerVars serverVars;
	public StatsHandler statsHandler;
	public ServerHandler serverHandler;
	public IAPHandler iAPHandler;
	public AdsHandler adsHandler;

	// Corrected time up to which the total game time has been counted.
	public DateTime lastTimeElapsedUpdateTime;

	private Dictionary<BossID, BossInfo> allBossInfo = new Dictionary<BossID, BossInfo>();

	void Awake()
	{
		instance = this;
		deviceType = GetDeviceTypeFromPlatform();

		playerInfo = new PlayerInfo();
		serverVars = new ServerVars();
		statsHandler = new StatsHandler();
		fontModel = new FontModel();
		InitBossInfo();

		serverHandler = gameObject.AddComponent<ServerHandler>();
		iAPHandler = gameObject.AddComponent<IAPHandler>();
		adsHandler = gameObject.AddComponent<AdsHandler>();
		lastTimeElapsedUpdateTime = GetCurrentDateTime();

		serverHandler.SetDeviceID();
		serverHandler.SetBaseServerURL();
		// Before IAPHandler.Start queries the store, so stored receipts are known.
		iAPHandler.InitScript(new SaveFile());
	}

	void Start()
	{
		serverHandler.CheckGHServer();
	}

	void Update()
	{
		// Android's back button asks before quitting, unless a screen has blocked the alert.
		if(Input.GetKeyDown(KeyCode.Escape) && canShowQuitAlert)
		{
			GHTool.CreateAlertPanel(null, null, "Quit", "Do you want to quit the game?");
		}
	}

	private static DeviceType GetDeviceTypeFromPlatform()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer) return DeviceType.IPhone;
		if(Application.platform == RuntimePlatform.Android) return DeviceType.Android;
		return DeviceType.Other;
	}

	// Read the platform each time; an iPad is told apart only by deviceType.
	public static bool IsIPhone()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer && deviceType != DeviceType.IPad;
	}

	public static bool IsIPad()
	{
		return deviceType == DeviceType.IPad;
	}

	public static bool IsAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static void SetLanguage(Language iLanguage)
	{
		language = iLanguage;
		if(changedLanguageDelegate != null) changedLanguageDelegate(iLanguage);
	}

	public string GetAndroidPubKey()
	{
		return androidPubKey;
	}

	public bool HasInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary>
	/// Device UTC corrected by the server offset, so checks are not fooled by the device clock.
	/// </summary>
	public DateTime GetCurrentDateTime()
	{
		return DateTime.UtcNow + serverHandler.GetDeviceTimeOffset();
	}

	public void UpdateTotalGameTime()
	{
		DateTime now = GetCurrentDateTime();
		playerInfo.totalGameTime += (float)(now - lastTimeElapsedUpdateTime).TotalSeconds;
		lastTimeElapsedUpdateTime = now;
	}

	/// <summary>
	/// Gives a verified purchase's goods, with the promotion bonus while one runs.
	/// </summary>
	public void RewardIAP(IAPItem iIAPItem)
	{
		float amount = iAPHandler.GetIAPRewardAmount(iIAPItem) * iAPHandler.GetIAPPromotionMultiplier();
		if(iAPHandler.NeedToRewardBonusIAP()) iAPHandler.DecrementIapPromotionCountLeft();

		if(iIAPItem.ToString().StartsWith("Diamonds")) RewardPlayer(0f, amount, IncomeType.IAP);
		else RewardPlayer(amount, 0f, IncomeType.IAP);
	}

	/// <summary>
	/// Gives the player coins and diamonds and counts them as income of the given type.
	/// </summary>
	public void RewardPlayer(float iCoins, float iDiamonds, IncomeType iIncomeType)
	{
		int coins = (int)Math.Round(iCoins);
		int diamonds = (int)Math.Round(iDiamonds);
		playerInfo.coins += coins;
		playerInfo.diamonds += diamonds;

		statsHandler.totalCoinsEarnt += coins;
		statsHandler.totalDiamondsEarnt += diamonds;
		statsHandler.coinsEarntType[(int)iIncomeType] += coins;
		statsHandler.diamondsEarntType[(int)iIncomeType] += diamonds;
	}

	public BossInfo GetBossInfo(BossID iBossID)
	{
		BossInfo bossInfo = null;
		allBossInfo.TryGetValue(iBossID, out bossInfo);
		return bossInfo;
	}

	// Titles and descriptions are given in Language order.
	private void InitBossInfo()
	{
		AddBossInfo(new BossInfo(BossID.BossJoeTeacher, 0f, 0f, 1, StageID.Stage1, BossPurchaseState.Unlocked, new string[] {"Joe the Teacher", "Joe el Profesor"}),
			new string[] {"He gives homework every weekend.", "Pone deberes todos los fines de semana."});
		AddBossInfo(new BossInfo(BossID.BossJack, 2000f, 10f, 2, StageID.Stage1, BossPurchaseState.Locked, new string[] {"Jack", "Jack"}),
			new string[] {"He takes the credit for your work.", "Se lleva el mérito de tu trabajo."});
		AddBossInfo(new BossInfo(BossID.BossCustom, 0f, 0f, 1, StageID.Stage1, BossPurchaseState.Unlocked, new string[] {"Custom Boss", "Jefe Personalizado"}),
			new string[] {"Your own boss, made from a photo.", "Tu propio jefe, hecho con una foto."});
	}

	// BossInfo's constructor leaves the descriptions empty; they are filled here.
	private void AddBossInfo(BossInfo iBossInfo, string[] iDescription)
	{
		iDescription.CopyTo(iBossInfo.description, 0);
		allBossInfo[iBossInfo.bossID] = iBossInfo;
	}
}
