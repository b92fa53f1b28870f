/*
 * Checks the purchase handler that GameModel builds (model.iAPHandler). It covers the catalogue
 * read from server vars and a SaveFile, purchases through GoogleIAB and AmazonIAP that reward only
 * paid receipts not seen before, receipt restore at start, the promotion timer and multiplier, and
 * the product name for each store. The store flags and the promotion delegate are static, so
 * Dispose clears them as well as resetting Host and both stores; otherwise one test's settings
 * would reach the next. Tests that need no verification run ServerFixture with iIsRunning false, a
 * closed port. The two refusal tests run a live server and wait for its log line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// IAPHandler as GameModel joins it, against the billing stand-ins (unpaid unless a test pays).
public class IAPTests : IDisposable
{
	/// <summary>
	/// Product id of Coins1 in the Android, non-rated-R, Google store. It seeds the store inventory
	/// and is also the expected GetIAPName result.
	/// </summary>
	const string COINS1 = "com.evtazocorp.kicktheboss2android.coins1";

	// Every test starts from an empty scene and store.
	public IAPTests()
	{
		Host.Reset();
		GoogleIAB.Reset();
		AmazonIAP.Reset();
	}

	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards. Clearing the statics
	/// here as well as in the constructor keeps a failed test's flags out of test classes that
	/// never reset them.
	/// </summary>
	public void Dispose()
	{
		Host.Reset();
		GameModel.isAmazonAppStore = false;
		GameModel.isRatedR = false;
		IAPHandler.iAPPromotionStateChangeDelegate = null;
		GoogleIAB.Reset();
		AmazonIAP.Reset();
	}

	/// <summary>
	/// The first frame is where the new model reads the store's inventory; the restore test relies
	/// on this.
	/// </summary>
	static GameModel Build()
	{
		GameModel model = Scene.BuildGameModel();
		Host.Frame();
		return model;
	}

	/// <summary>
	/// A null iPaidId leaves the purchase unpaid. The static isAmazonAppStore flag decides which
	/// store is armed, so a test must set it before calling. The Bank type and "bank" note later
	/// show up as "Bank:bank" in statsHandler. Half a second of frames lets the purchase callback
	/// complete.
	/// </summary>
	static void Buy(GameModel iModel, IAPItem iItem, string iPaidId)
	{
		if (iPaidId != null && GameModel.isAmazonAppStore) AmazonIAP.SetNextPurchasePaid(iPaidId);
		else if (iPaidId != null) GoogleIAB.SetNextPurchasePaid(iPaidId);
		iModel.iAPHandler.PurchaseIAP(iItem, IAPConvertType.Bank, "bank");
		Host.Run(0.5f);
	}

	[Fact]
	public void CatalogueFromServerVarsAndSaveData()
	{
		GameModel model = Build();
		IAPHandler iap = model.iAPHandler;
		Assert.Equal(model.serverVars.diamonds2Amount, iap.GetIAPRewardAmount(IAPItem.Diamonds2));
		Assert.Equal(model.serverVars.defaultCoins4Cost, iap.GetIAPCostInUSD(IAPItem.Coins4));

		// The save's fields disagree with the defaults (first-time bonus off but running, one
		// promotion left), so each assertion below shows that InitScript copied that field.
		SaveFile save = new SaveFile { savedIAPCurrencyCode = "EUR", canDoFirstTimeBonus = false, isDoingFirstTimeBonus = true,
			iapPromotionCountLeft = 1, allStoredReceipts = new[] {"GPA.9"}, previousReceiptsStored = true };
		save.savedIAPPrice[(int)IAPItem.Diamonds2] = 4.99f;
		save.savedIAPFormattedPrice[(int)IAPItem.Diamonds2] = "4,99 €";
		iap.InitScript(save);
		Assert.Equal(4.99f, iap.GetIAPPrice(IAPItem.Diamonds2));
		Assert.Equal("4,99 €", iap.GetIAPFormattedPrice(IAPItem.Diamonds2));
		Assert.Equal("EUR", iap.savedIAPCurrencyCode);
		Assert.False(iap.canDoFirstTimeBonus);
		Assert.True(iap.isDoingFirstTimeBonus);
		Assert.True(iap.previousReceiptsStored);
		Assert.True(iap.GetAllStoredReceipts().ContainsKey("GPA.9"));
		// No promotion runs: the count is the server's max; while one runs, the saved count.
		Assert.Equal(model.serverVars.iapPromotionMaxCount, iap.iapPromotionCountLeft);
		// Moving the server's promotion start an hour back makes a promotion run. InitScript must
		// be called again, because the count is chosen when it runs.
		model.serverVars.iapPromotionStartTime = model.GetCurrentDateTime().AddHours(-1);
		iap.InitScript(save);
		Assert.Equal(1, iap.iapPromotionCountLeft);
	}

	[Fact]
	public void GooglePurchaseUnpaidGivesNothingPaidWithoutServerRewardedOnce()
	{
		using (new ServerFixture(iIsRunning: false))
		{
			GameModel model = Build();
			PlayerInfo player = model.playerInfo;
			// Unpaid, so no coins are given.
			Buy(model, IAPItem.Coins2, null);
			Assert.Equal(0, player.coins);

			// The server port is closed, yet the paid receipt is still rewarded and stored.
			Buy(model, IAPItem.Coins2, "GPA.1");
			Assert.Equal(model.serverVars.coins2Amount, player.coins);
			Assert.Equal(1, player.totalIAPBought);
			Assert.Equal("Coins2", player.purchasedIAPType[0]);
			// Spending is counted in the catalogue's USD cost (defaultCoins2Cost), not the local
			// price.
			Assert.Equal(model.serverVars.defaultCoins2Cost, player.totalIAPSpendingInUSD);
			Assert.Equal("Bank:bank", model.statsHandler.iapConvertTypeAndNote[0]);
			Assert.True(model.iAPHandler.GetAllStoredReceipts().ContainsKey("GPA.1"));

			// The same receipt id a second time is a duplicate, so coins and totalIAPBought stay
			// unchanged.
			Buy(model, IAPItem.Coins2, "GPA.1");
			Assert.Equal(model.serverVars.coins2Amount, player.coins);
			Assert.Equal(1, player.totalIAPBought);
		}
	}

	[Fact]
	public void GooglePurchaseRefusedByServerGivesNothing()
	{
		using (ServerFixture server = new ServerFixture())
		{
			GameModel model = Build();
			// The test waits for the connection first so the purchase is sent for verification,
			// which the android_verify_iap_prime31.php count then checks.
			Assert.True(Host.RunUntil(() => model.serverHandler.isConnectedToGHServer));
			int diamonds = model.playerInfo.diamonds;
			Buy(model, IAPItem.Diamonds1, "GPA.2");
			// The test asserts on RunUntil's result so that a missing log line fails it rather
			// than hanging.
			Assert.True(Host.RunUntil(() => server.Log.Contains("GH: Purchase is done through IAP hack!")));
			Assert.Equal(1, server.Count("android_verify_iap_prime31.php"));
			Assert.Equal(diamonds, model.playerInfo.diamonds);
			Assert.Equal(0, model.playerInfo.totalIAPBought);
			Assert.False(model.iAPHandler.GetAllStoredReceipts().ContainsKey("GPA.2"));
		}
	}

	[Fact]
	public void EarlierReceiptsStoredFirstTimeRestoredLater()
	{
		using (new ServerFixture(iIsRunning: false))
		{
			// An unconsumed purchase is already in the inventory before the model exists. At first
			// start it is only recorded as an earlier receipt and pays no coins.
			GoogleIAB.AddToInventory("GPA.old", COINS1);
			GameModel model = Build();
			Assert.True(model.iAPHandler.previousReceiptsStored);
			Assert.True(model.iAPHandler.GetAllStoredReceipts().ContainsKey("GPA.old"));
			Assert.Equal(0, model.playerInfo.coins);

			// A later start with that save, and one more unconsumed purchase in the store.
			SaveFile save = new SaveFile { allStoredReceipts = new List<string>(model.iAPHandler.GetAllStoredReceipts().Keys).ToArray(), previousReceiptsStored = true };
			// Host.Reset clears the scene but not GoogleIAB, so GPA.old stays in the inventory
			// next to GPA.new.
			Host.Reset();
			GoogleIAB.AddToInventory("GPA.new", "com.evtazocorp.kicktheboss2android.diamonds3");
			model = Scene.BuildGameModel();
			// InitScript must come before the first frame so the saved receipts are known when the
			// inventory is read. Then GPA.old is skipped and only GPA.new is restored, with the
			// note "Restore:" and no text after it.
			model.iAPHandler.InitScript(save);
			Host.Frame();
			Assert.Equal(0, model.playerInfo.coins);
			Assert.Equal(model.serverVars.diamonds3Amount, model.playerInfo.diamonds);
			Assert.Equal("Restore:", model.statsHandler.iapConvertTypeAndNote[0]);
		}
	}

	[Fact]
	public void FirstTimePromotionTimerOnThenOffWhenTimeRunsOut()
	{
		GameModel model = Build();
		IAPHandler iap = model.iAPHandler;
		List<bool> states = new List<bool>();
		IAPHandler.iAPPromotionStateChangeDelegate = s => states.Add(s);
		// The player is below the required level, so no state change is reported.
		iap.StartFirstTimeIAPPromotion();
		Host.Run(2f);
		Assert.Empty(states);

		model.playerInfo.level = GHConst.LEVEL_TO_SHOW_FIRST_TIME_PURCHASE;
		iap.StartFirstTimeIAPPromotion();
		Host.Run(2f);
		Assert.Equal(new[] {true}, states);
		// For example, a firstTimeBonusPercentage of 0.5 gives a multiplier of 1.5.
		Assert.Equal(1f + model.serverVars.firstTimeBonusPercentage, iap.GetIAPPromotionMultiplier());

		// Shifting the device clock one hour past the promotion's duration ends it at the timer's
		// next check within the 2 s run.
		model.playerInfo.deviceTimeOffset = TimeSpan.FromHours(model.serverVars.iapPromotionDurationInHours + 1);
		Host.Run(2f);
		Assert.Equal(new[] {true, false}, states);
		Assert.False(iap.isDoingFirstTimeBonus);
		Assert.Equal(1f, iap.GetIAPPromotionMultiplier());
	}

	[Fact]
	public void PromotionBonusUntilCountRunsOutNeverBelowZero()
	{
		using (new ServerFixture(iIsRunning: false))
		{
			GameModel model = Build();
			IAPHandler iap = model.iAPHandler;
			List<bool> states = new List<bool>();
			IAPHandler.iAPPromotionStateChangeDelegate = s => states.Add(s);
			model.serverVars.iapPromotionStartTime = model.GetCurrentDateTime().AddHours(-1);
			iap.iapPromotionCountLeft = 1;
			// The timer has to be started explicitly to notice the running promotion.
			iap.CheckAndStartRunningIAPPromotionTimer();

			Buy(model, IAPItem.Coins1, "GPA.3");
			// The bonus is truncated to an int. For example, 1000 coins with a 0.2 percentage give
			// 1200.
			Assert.Equal((int)(model.serverVars.coins1Amount * (1f + model.serverVars.iapPromotionPercentage)), model.playerInfo.coins);
			Host.Run(2f);
			// The one purchase used the last count, so the promotion ends: true, then false.
			Assert.Equal(new[] {true, false}, states);
			Assert.Equal(1f, iap.GetIAPPromotionMultiplier());
			// Decrementing an already-zero count leaves it at 0.
			iap.DecrementIapPromotionCountLeft();
			Assert.Equal(0, iap.iapPromotionCountLeft);
		}
	}

	[Fact]
	public void AmazonWithoutUserIdShowsAlert()
	{
		// The flag is set before Build so the model starts on the Amazon path. No user id is set,
		// so the purchase raises an AlertPanel and pays nothing.
		GameModel.isAmazonAppStore = true;
		GameModel model = Build();
		Host.Run(3f);
		Buy(model, IAPItem.Coins1, "amzn-token");
		Assert.NotNull(GameObject.Find("AlertPanel"));
		Assert.Equal(0, model.playerInfo.coins);
	}

	[Fact]
	public void AmazonWithUserIdPaidReceiptRewardedOnce()
	{
		using (new ServerFixture(iIsRunning: false))
		{
			GameModel.isAmazonAppStore = true;
			// The user id must exist before Build. The first Buy is unpaid; the same token twice
			// is rewarded once, with no alert.
			AmazonIAP.SetUserId("amzn1.account.TEST");
			GameModel model = Build();
			Buy(model, IAPItem.Diamonds2, null);
			Assert.Equal(0, model.playerInfo.diamonds);

			Buy(model, IAPItem.Diamonds2, "amzn-token");
			Buy(model, IAPItem.Diamonds2, "amzn-token");
			Assert.Null(GameObject.Find("AlertPanel"));
			Assert.Equal(model.serverVars.diamonds2Amount, model.playerInfo.diamonds);
			Assert.Equal(1, model.playerInfo.totalIAPBought);
		}
	}

	[Fact]
	public void AmazonReceiptRefusedByServerGivesNothing()
	{
		using (ServerFixture server = new ServerFixture())
		{
			GameModel.isAmazonAppStore = true;
			AmazonIAP.SetUserId("amzn1.account.TEST");
			GameModel model = Build();
			Assert.True(Host.RunUntil(() => model.serverHandler.isConnectedToGHServer));
			int diamonds = model.playerInfo.diamonds;
			Buy(model, IAPItem.Diamonds2, "amzn-token");
			Assert.True(Host.RunUntil(() => server.Log.Contains("GH: Amazon verify: Hack in IAP!")));
			Assert.Equal(1, server.Count("amazon_verify_iap_rvs.php"));
			// The single verification request carries the user id.
			Assert.Equal(1, server.Count("userId=amzn1.account.TEST"));
			Assert.Equal(diamonds, model.playerInfo.diamonds);
		}
	}

	[Fact]
	public void NamesByPlatformRatingAndStore()
	{
		IAPHandler iap = Build().iAPHandler;
		// The default is Android, Google store, not rated R. Each following line changes one
		// setting: rating, store, then platform.
		Assert.Equal("com.evtazocorp.kicktheboss2android.diamonds6", iap.GetIAPName(IAPItem.Diamonds6));
		GameModel.isRatedR = true;
		Assert.Equal(COINS1, iap.GetIAPName(IAPItem.Coins1));
		GameModel.isAmazonAppStore = true;
		Assert.Equal("com.evtazocorp.kicktheboss2Randroid.coins1", iap.GetIAPName(IAPItem.Coins1));
		Application.platform = RuntimePlatform.IPhonePlayer;
		// iPhone ids capitalise the item ("Coins1"); Android ids do not.
		Assert.Equal("com.evtazocorp.kicktheboss2R.Coins1", iap.GetIAPName(IAPItem.Coins1));
		GameModel.isRatedR = false;
		Assert.Equal("com.evtazocorp.kicktheboss2.Coins1", iap.GetIAPName(IAPItem.Coins1));
		Application.platform = RuntimePlatform.WindowsPlayer;
		// A platform that is neither Android nor iPhone gets an empty name.
		Assert.Equal("", iap.GetIAPName(IAPItem.Coins1));
		GameModel.isAmazonAppStore = false;
	}

	[Fact]
	public void BankItemByNameUnknownIsCoins1()
	{
		IAPHandler iap = Build().iAPHandler;
		Assert.Equal(IAPItem.Diamonds3, iap.ConvertBankMenuItemToIAPItem(BankItemID.Diamonds3));
		// A bank item with no purchase behind it falls back to Coins1.
		Assert.Equal(IAPItem.Coins1, iap.ConvertBankMenuItemToIAPItem(BankItemID.FreeDiamonds));
	}
}
